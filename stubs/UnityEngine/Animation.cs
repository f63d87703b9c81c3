// Stand-in for Unity's legacy Animation component: clips with a length, events that call methods
// by name, and at most one linear curve on a public field of a component on the same object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class AnimationClip {

		public readonly string name;
		public readonly float length;
		internal readonly List<(float time, string method)> events = new List<(float, string)>();
		internal Type curveComponent;
		internal string curveField;
		internal object curveFrom, curveTo;

		public AnimationClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		/// <summary>
		/// Sends the method to the object when the clip reaches the time; add events in time order.
		/// </summary>
		public void AddEvent(float time, string method) {
			events.Add((time, method));
		}

		/// <summary>
		/// Moves the field of the object's component of that type from one value to the other over
		/// the clip.
		/// </summary>
		public void SetCurve(Type component, string field, object from, object to) {
			curveComponent = component;
			curveField = field;
			curveFrom = from;
			curveTo = to;
		}
	}

	public class AnimationState {

		public readonly string name;

		internal AnimationState(string name) {
			this.name = name;
		}
	}

	public class Animation : Behaviour, IEnumerable {

		public List<AnimationClip> clips = new List<AnimationClip>();

		AnimationClip _playing;
		float _time;
		int _nextEvent;
		readonly Queue<string> _queue = new Queue<string>();

		public bool isPlaying {
			get { return _playing != null; }
		}

		public void AddClip(AnimationClip clip) {
			clips.Add(clip);
		}

		public int GetClipCount() {
			return clips.Count;
		}

		public bool Play() {
			return clips.Count > 0 && Play(clips[0].name);
		}

		public bool Play(string name) {
			_queue.Clear();
			return Begin(name);
		}

		bool Begin(string name) {
			_playing = clips.Find(c => c.name == name);
			_time = 0.0f;
			_nextEvent = 0;
			return _playing != null;
		}

		/// <summary>
		/// Plays the clip once those playing and queued before it end.
		/// </summary>
		public void PlayQueued(string name) {
			if (_playing == null) {
				Begin(name);
			} else {
				_queue.Enqueue(name);
			}
		}

		public void Stop() {
			_playing = null;
			_queue.Clear();
		}

		public void Rewind() {
			_time = 0.0f;
			_nextEvent = 0;
		}

		public IEnumerator GetEnumerator() {
			foreach (AnimationClip clip in clips) {
				yield return new AnimationState(clip.name);
			}
		}

		internal void Step(float deltaTime) {
			AnimationClip clip = _playing;
			if (clip == null) {
				return;
			}
			_time += deltaTime;
			if (_time + 0.0001f >= clip.length) {
				_time = clip.length;
			}
			if (clip.curveComponent != null) {
				float t = clip.length > 0.0f ? Math.Min(_time / clip.length, 1.0f) : 1.0f;
				Engine.SetMember(gameObject.GetComponent(clip.curveComponent), clip.curveField, Engine.Lerp(clip.curveFrom, clip.curveTo, t));
			}
			while (_playing == clip && _nextEvent < clip.events.Count && clip.events[_nextEvent].time <= _time) {
				SendMessage(clip.events[_nextEvent++].method);
			}
			if (_playing == clip && _time >= clip.length) {
				_playing = null;
				if (_queue.Count > 0) {
					Begin(_queue.Dequeue());
				}
			}
		}
	}
}
