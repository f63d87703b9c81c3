// Stand-in for Unity's built-in components (renderers, camera, audio, particles, colliders). They
// draw, play and simulate nothing: they keep the values that the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine {

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {

		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class Camera : Behaviour {

		/// <summary>
		/// The enabled cameras of the scene.
		/// </summary>
		public static Camera[] allCameras {
			get {
				List<Camera> cameras = new List<Camera>();
				foreach (GameObject gameObject in Engine.sceneObjects) {
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled) {
						cameras.Add(camera);
					}
				}
				return cameras.ToArray();
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {

		public float volume = 1.0f;

		public void PlayOneShot(AudioClip clip) {
		}
	}

	public class ParticleSystem : Component {
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>
	/// An axis-aligned box of this size around its object's position.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collision {

		public readonly Collider collider;

		public Collision(Collider collider) {
			this.collider = collider;
		}
	}
}
