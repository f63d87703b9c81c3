using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes as the start builds them, from an empty world.
/// </summary>
static class Play {

	public static void Lines(params string[] lines) {
		foreach (string line in lines) {
			Session.Apply(line);
		}
	}

	public static void ToCover() {
		Session.Begin();
		Lines("3");
	}

	/// <summary>
	/// Main Game after its first frame, so every Start has run.
	/// </summary>
	public static void ToMainGame() {
		ToCover();
		Lines("Action1", "1");
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public static T Get<T>(string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name) {
		return Get<tk2dTextMesh>(name).text;
	}

	public static float Alpha(string name) {
		return Get<tk2dTextMesh>(name).color.a;
	}

	public static int Count(string name) {
		return Engine.sceneObjects.Count(o => o.name == name);
	}

	/// <summary>
	/// Aliens pass through the turrets, so the game outlasts them.
	/// </summary>
	public static void Shield() {
		foreach (GameObject turret in GameObject.FindGameObjectsWithTag("Turret")) {
			turret.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// A still alien from the emitter's prefab at the given place.
	/// </summary>
	public static AlienState Alien(float x, float y) {
		AlienState prefab = Get<EmitAlienPeriodically>("Emitter").alien;
		AlienState alien = (AlienState)Object.Instantiate(prefab, new Vector3(x, y, 0.0f), Quaternion.identity);
		alien.GetComponent<LinearMotor>().direction = Vector3.zero;
		return alien;
	}
}
