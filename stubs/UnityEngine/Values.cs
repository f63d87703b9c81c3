// Stand-in for Unity's value types and static services (Vector3, Color, Mathf, Random, Time,
// Debug, PlayerPrefs, Input, Application, ...). Unity cannot be had here; this is not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0.0f, 0.0f, 0.0f); }
		}

		public static Vector3 one {
			get { return new Vector3(1.0f, 1.0f, 1.0f); }
		}

		public float magnitude {
			get { return MathF.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			// Only an exact zero length gives zero here; Unity also returns zero for lengths below
			// a small epsilon.
			get { return magnitude > 0.0f ? this / magnitude : zero; }
		}

		public void Set(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 offset = target - current;
			float distance = offset.magnitude;
			if (distance <= maxDistanceDelta || distance == 0.0f) {
				return target;
			}
			return current + offset / distance * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static bool operator ==(Vector3 a, Vector3 b) {
			// Exact comparison here; Unity's Vector3 == treats vectors closer than a small epsilon
			// as equal.
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y, z);
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1.0f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1.0f, 1.0f, 1.0f); }
		}

		public static bool operator ==(Color x, Color y) {
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator !=(Color x, Color y) {
			return !(x == y);
		}

		public override bool Equals(object other) {
			return other is Color c && this == c;
		}

		public override int GetHashCode() {
			return HashCode.Combine(r, g, b, a);
		}
	}

	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public static class Mathf {

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Floor(float f) {
			return MathF.Floor(f);
		}

		public static float Clamp(float value, float min, float max) {
			// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which does not
			// throw.
			return Math.Clamp(value, min, max);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0.0f, 1.0f);
		}
	}

	/// <summary>
	/// Seeded, so the same input gives the same run.
	/// </summary>
	public static class Random {

		static System.Random _random = new System.Random(1);

		internal static void Seed(int seed) {
			_random = new System.Random(seed);
		}

		public static int Range(int min, int max) {
			return _random.Next(min, max);
		}

		public static float Range(float min, float max) {
			// NextDouble never reaches 1, so max is never returned here, while Unity's float Range
			// includes max.
			return min + (float)_random.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Physics steps last a fixed 0.02 s; frames last Engine.frameTime.
	/// </summary>
	public static class Time {

		internal const float fixedDeltaTime = 0.02f;

		/// <summary>
		/// The physics step inside FixedUpdate, else the frame's time.
		/// </summary>
		public static float deltaTime {
			get { return Engine.stepping ? fixedDeltaTime : Engine.frameTime; }
		}

		public static float time {
			get { return (float)Engine.time; }
		}

		public static int frameCount {
			get { return Engine.frameCount; }
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {

		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key) {
			return values.TryGetValue(key, out string value) ? value : string.Empty;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}
	}

	public enum KeyCode {
		Escape,
		P
	}

	public static class Input {

		public static bool GetKeyDown(KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public static class SystemInfo {

		public static string deviceModel {
			// A fixed value here; Unity reports the model of the device it runs on.
			get { return "OUYA Console"; }
		}
	}

	public static class Application {

		public static string loadedLevelName {
			get { return Engine.loadedLevel; }
		}

		/// <summary>
		/// Acts at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public class WaitForSeconds {

		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {

		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}
}
