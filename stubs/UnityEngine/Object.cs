// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Unity cannot be had here; this is not Unity, only what the game's
// scripts call of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		string _name;

		internal bool destroyed;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		internal virtual bool isDestroyed {
			get { return destroyed; }
		}

		/// <summary>
		/// As in Unity, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.isDestroyed;
			bool bNull = (object)b == null || b.isDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return obj != null;
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Only game objects can be destroyed here, because Engine.Destroy casts its argument to
		/// GameObject; Unity also accepts a component and removes just that component.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
			gameObject.kept = true;
		}

		public static Object Instantiate(Object original) {
			return Engine.Clone(original, null);
		}

		/// <summary>
		/// The rotation is ignored here and the copy keeps the original's facing, while Unity gives
		/// the new object that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position);
		}
	}

	public sealed class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();
		internal readonly bool prefab;
		internal bool kept;
		bool _active = true;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, false) {
		}

		internal GameObject(string name, bool prefab) {
			this.name = name;
			this.prefab = prefab;
			transform = AddComponent<Transform>();
			if (!prefab) {
				Engine.objects.Add(this);
			}
		}

		public Transform transform { get; private set; }

		internal bool live {
			get { return _active && !destroyed; }
		}

		/// <summary>
		/// Only the flag changes here, with no OnEnable or OnDisable sent, unlike Unity, which
		/// sends them to the components.
		/// </summary>
		public void SetActive(bool value) {
			_active = value;
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		/// <summary>
		/// Works as the editor's Add Component: required components first, null public arrays,
		/// lists and strings made empty, then Reset; in the scene, Awake and OnEnable at once.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true)) {
				if (GetComponent(required.type) == null) {
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (field.GetValue(component) != null) {
					continue;
				}
				if (field.FieldType == typeof(string)) {
					field.SetValue(component, string.Empty);
				} else if (field.FieldType.IsArray) {
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				} else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) {
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
				}
			}
			Attach(component);
			Engine.Send(component, "Reset", null);
			Wake(component);
			return component;
		}

		internal void Attach(Component component) {
			component.owner = this;
			components.Add(component);
		}

		internal void Wake(Component component) {
			if (prefab || !_active) {
				return;
			}
			Engine.Send(component, "Awake", null);
			Behaviour behaviour = component as Behaviour;
			if (behaviour == null || behaviour.enabled) {
				Engine.Send(component, "OnEnable", null);
			}
		}

		public T GetComponent<T>() where T : class {
			return GetComponent(typeof(T)) as T;
		}

		internal Component GetComponent(Type type) {
			foreach (Component component in components) {
				if (type.IsInstanceOfType(component)) {
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name on every component, whatever its access.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToArray()) {
				Engine.Send(component, methodName, value);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.live && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(o => o.live && o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(o => o.live && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {

		internal GameObject owner;
		internal bool started;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
		}

		public override string name {
			get { return owner.name; }
		}

		internal override bool isDestroyed {
			get { return owner.destroyed; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public T GetComponent<T>() where T : class {
			return owner.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			owner.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here, so switching it sends no OnEnable or OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		/// <summary>
		/// As in Unity, a destroyed behaviour cannot start one.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (this == null) {
				throw new MissingReferenceException("The " + GetType().Name + " has been destroyed but you are still trying to access it.");
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this);
		}
	}

	public class MissingReferenceException : Exception {

		public MissingReferenceException(string message) : base(message) {
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Only a stored reference here: moving the parent does not move this transform, unlike
		/// Unity's hierarchy.
		/// </summary>
		public Transform parent;

		/// <summary>
		/// The direction the object faces, set by LookAt.
		/// </summary>
		public Vector3 forward = new Vector3(0.0f, 0.0f, 1.0f);

		public void LookAt(Vector3 worldPosition) {
			forward = (worldPosition - position).normalized;
		}
	}
}
