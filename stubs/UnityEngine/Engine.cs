// Stand-in for the Unity player loop: scenes, frames, engine messages, deferred destroys,
// Instantiate, coroutines and box-collider contacts. It is not Unity; the start and the tests drive
// it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float resumeAt;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		static List<GameObject> _doomed = new List<GameObject>();
		static List<Routine> _routines = new List<Routine>();
		static List<Action> _later = new List<Action>();
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string levelToLoad;
		internal static string loadedLevel;
		internal static int frameCount;

		/// <summary>
		/// Seconds a frame takes, 0.02 unless a test sets it. Physics steps stay 0.02 s apart, so a
		/// frame runs as many FixedUpdate steps as are due: none, one or several, as in Unity.
		/// </summary>
		internal static float frameTime;
		internal static double time;
		static double _stepped;
		internal static bool stepping;

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool quit { get; internal set; }

		/// <summary>
		/// The active objects of the scene, in the order they were made.
		/// </summary>
		public static List<GameObject> sceneObjects {
			get { return objects.FindAll(o => o.live); }
		}

		/// <summary>
		/// Destroys everything and empties the world, the stand-ins' state included.
		/// </summary>
		public static void Reset() {
			foreach (GameObject gameObject in objects.ToArray()) {
				Kill(gameObject);
			}
			objects.Clear();
			_scenes.Clear();
			_doomed.Clear();
			_routines.Clear();
			_later.Clear();
			_touching.Clear();
			keys.Clear();
			levelToLoad = null;
			loadedLevel = null;
			frameCount = 0;
			frameTime = Time.fixedDeltaTime;
			time = 0.0;
			_stepped = 0.0;
			quit = false;
			Random.Seed(1);
			PlayerPrefs.values.Clear();
			InControl.InputManager.Reset();
			Holoville.HOTween.HOTween.Reset();
			PoolManager.Pools.Clear();
			OuyaSDK.Reset();
			PlayJamUnity.PlayJamServices.Reset();
		}

		public static void RegisterScene(string name, Action build) {
			_scenes[name] = build;
		}

		/// <summary>
		/// A template object: outside the scene, it gets no messages and no search finds it.
		/// </summary>
		public static GameObject Prefab(string name) {
			return new GameObject(name, true);
		}

		/// <summary>
		/// Builds the first scene at once, as the player does on launch.
		/// </summary>
		public static void LoadNow(string name) {
			loadedLevel = name;
			_scenes[name]();
		}

		/// <summary>
		/// Input.GetKeyDown sees the key in the next frame only.
		/// </summary>
		public static void Press(KeyCode key) {
			keys.Add(key);
		}

		/// <summary>
		/// Runs an answer of a stand-in service in the next frame, after its Start calls.
		/// </summary>
		internal static void Later(Action action) {
			_later.Add(action);
		}

		public static void Frame() {
			frameCount++;
			time += frameTime;
			foreach (GameObject gameObject in sceneObjects) {
				foreach (Component component in gameObject.components.ToArray()) {
					StartIfNew(component);
				}
			}
			List<Action> later = _later;
			_later = new List<Action>();
			foreach (Action action in later) {
				action();
			}
			for (stepping = true; _stepped + Time.fixedDeltaTime <= time + 0.0001; _stepped += Time.fixedDeltaTime) {
				Broadcast("FixedUpdate");
				Physics();
			}
			stepping = false;
			Broadcast("Update");
			Holoville.HOTween.HOTween.Step(Time.deltaTime);
			RunCoroutines();
			Broadcast("LateUpdate");
			foreach (GameObject gameObject in sceneObjects) {
				Animation animation = gameObject.GetComponent<Animation>();
				if (animation != null && animation.enabled) {
					animation.Step(Time.deltaTime);
				}
			}
			DestroyDoomed();
			keys.Clear();
			if (levelToLoad != null) {
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject gameObject in objects.ToArray()) {
					if (!gameObject.kept) {
						Kill(gameObject);
					}
				}
				DestroyDoomed();
				LoadNow(name);
			}
		}

		static bool Runs(Component component) {
			Behaviour behaviour = component as Behaviour;
			return component.gameObject.live && (behaviour == null || behaviour.enabled);
		}

		static void StartIfNew(Component component) {
			if (!component.started && Runs(component)) {
				component.started = true;
				Send(component, "Start", null);
			}
		}

		static void Broadcast(string methodName) {
			foreach (GameObject gameObject in sceneObjects) {
				foreach (Component component in gameObject.components.ToArray()) {
					if (Runs(component)) {
						StartIfNew(component);
						Send(component, methodName, null);
					}
				}
			}
		}

		/// <summary>
		/// Calls the named method declared on the component's class or any base class, public or
		/// not, with the value when it takes one.
		/// </summary>
		internal static void Send(Component component, string methodName, object value) {
			Type type = component.GetType();
			if (!_methods.TryGetValue((type, methodName), out MethodInfo method)) {
				for (Type declaring = type; method == null && declaring != null; declaring = declaring.BaseType) {
					method = declaring.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				}
				_methods[(type, methodName)] = method;
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Destroy(Object obj) {
			_doomed.Add((GameObject)obj);
		}

		static void DestroyDoomed() {
			while (_doomed.Count > 0) {
				List<GameObject> doomed = _doomed;
				_doomed = new List<GameObject>();
				foreach (GameObject gameObject in doomed) {
					Kill(gameObject);
				}
			}
		}

		static void Kill(GameObject gameObject) {
			if (gameObject.destroyed) {
				return;
			}
			foreach (Component component in gameObject.components.ToArray()) {
				Send(component, "OnDestroy", null);
			}
			gameObject.destroyed = true;
			objects.Remove(gameObject);
		}

		/// <summary>
		/// A new active object whose components copy the original's public fields; no Reset runs.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component component in source.components) {
				Component made = component is Transform ? copy.transform : (Component)Activator.CreateInstance(component.GetType());
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue(made, field.GetValue(component));
				}
				if (!ReferenceEquals(made, copy.transform)) {
					copy.Attach(made);
				}
			}
			if (position.HasValue) {
				copy.transform.position = position.Value;
			}
			foreach (Component component in copy.components.ToArray()) {
				copy.Wake(component);
			}
			if (original is GameObject) {
				return copy;
			}
			return copy.components[source.components.IndexOf((Component)original)];
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			if (Advance(routine)) {
				_routines.Add(routine);
			}
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Routine routine in _routines) {
				if (ReferenceEquals(routine.owner, owner)) {
					routine.owner = null;
				}
			}
		}

		static bool Advance(Routine routine) {
			if (!routine.body.MoveNext()) {
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frameCount;
			routine.resumeAt = wait == null ? 0.0f : Time.time + wait.seconds;
			return true;
		}

		/// <summary>
		/// A coroutine resumes on a later frame, once its wait is over; it stops with its owner.
		/// </summary>
		static void RunCoroutines() {
			foreach (Routine routine in _routines.ToArray()) {
				if (routine.owner == null) {
					_routines.Remove(routine);
				} else if (routine.frame < frameCount && Time.time + 0.0001f >= routine.resumeAt && !Advance(routine)) {
					_routines.Remove(routine);
				}
			}
		}

		static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 distance = a.transform.position - b.transform.position;
			Vector3 reach = (a.size + b.size) / 2.0f;
			return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
		}

		/// <summary>
		/// Boxes that start to overlap send OnTriggerEnter to both objects when either is a
		/// trigger, else OnCollisionEnter.
		/// </summary>
		static void Physics() {
			List<BoxCollider> colliders = new List<BoxCollider>();
			foreach (GameObject gameObject in sceneObjects) {
				foreach (Component component in gameObject.components) {
					if (component is BoxCollider box && box.enabled) {
						colliders.Add(box);
					}
				}
			}
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entering = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (Overlap(colliders[i], colliders[j])) {
						touching.Add((colliders[i], colliders[j]));
						if (!_touching.Contains((colliders[i], colliders[j]))) {
							entering.Add((colliders[i], colliders[j]));
						}
					}
				}
			}
			_touching = touching;
			foreach ((Collider a, Collider b) in entering) {
				if (!a.gameObject.live || !b.gameObject.live || !a.enabled || !b.enabled) {
					continue;
				}
				if (a.isTrigger || b.isTrigger) {
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else {
					a.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
					b.gameObject.SendMessage("OnCollisionEnter", new Collision(a));
				}
			}
		}

		internal static object GetMember(object target, string name) {
			return target.GetType().GetField(name).GetValue(target);
		}

		internal static void SetMember(object target, string name, object value) {
			target.GetType().GetField(name).SetValue(target, value);
		}

		/// <summary>
		/// Linear blend of two Vector3, Color or float values.
		/// </summary>
		internal static object Lerp(object from, object to, float t) {
			if (from is Vector3 a) {
				return a + ((Vector3)to - a) * t;
			}
			if (from is Color c) {
				Color d = (Color)to;
				return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
			}
			return (float)from + ((float)to - (float)from) * t;
		}
	}
}
