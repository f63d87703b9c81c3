// Stand-in for the HOTween tweening library: linear tweens of Color, Vector3 and float members in
// frame time, which stop when their target is destroyed.
using System;
using System.Collections.Generic;

namespace Holoville.HOTween {

	public class TweenParms {

		internal readonly List<(string name, object end)> properties = new List<(string, object)>();
		internal Action onUpdate, onComplete;

		public TweenParms Prop(string name, object endValue) {
			properties.Add((name, endValue));
			return this;
		}

		public TweenParms OnUpdate(Action callback) {
			onUpdate = callback;
			return this;
		}

		public TweenParms OnComplete(Action callback) {
			onComplete = callback;
			return this;
		}
	}

	public static class HOTween {

		class Tween {
			public object target;
			public float duration, elapsed;
			public TweenParms parms;
			public List<object> starts = new List<object>();
		}

		static readonly List<Tween> _tweens = new List<Tween>();

		/// <summary>
		/// The stand-in needs no setup.
		/// </summary>
		public static void Init() {
		}

		public static void To(object target, float duration, TweenParms parms) {
			Tween tween = new Tween { target = target, duration = duration, parms = parms };
			foreach ((string name, object end) in parms.properties) {
				tween.starts.Add(UnityEngine.Engine.GetMember(target, name));
			}
			_tweens.Add(tween);
		}

		internal static void Step(float deltaTime) {
			foreach (Tween tween in _tweens.ToArray()) {
				if (tween.target is UnityEngine.Object unityObject && unityObject == null) {
					_tweens.Remove(tween);
					continue;
				}
				tween.elapsed += deltaTime;
				float t = tween.elapsed + 0.0001f >= tween.duration ? 1.0f : tween.elapsed / tween.duration;
				for (int i = 0; i < tween.starts.Count; i++) {
					UnityEngine.Engine.SetMember(tween.target, tween.parms.properties[i].name, UnityEngine.Engine.Lerp(tween.starts[i], tween.parms.properties[i].end, t));
				}
				tween.parms.onUpdate?.Invoke();
				if (t >= 1.0f) {
					_tweens.Remove(tween);
					tween.parms.onComplete?.Invoke();
				}
			}
		}

		internal static void Reset() {
			_tweens.Clear();
		}
	}
}
