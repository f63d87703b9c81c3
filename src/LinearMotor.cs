using UnityEngine;

/// <summary>
/// Moves along direction at speed units per second of game time.
/// </summary>
public class LinearMotor : MonoBehaviour {

	public Vector3 direction;
	public float speed;
	
	void Reset() {
		direction = new Vector3(0.0f, 1.0f, 0.0f);
		speed = 1.0f;
	}
	
	void Update() {
		float scale = 1.0f;
		if (GameState.Instance != null) {
			scale = GameState.Instance.gameSpeedScaler;
		}
		
		transform.position += direction * (speed * Time.deltaTime * scale);
	}
}
