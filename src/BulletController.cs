using UnityEngine;

/// <summary>
/// Moves along direction at velocity and goes back to the "bullets" pool once out of the field.
/// </summary>
public class BulletController : MonoBehaviour {

	public Vector3 direction;
	public float velocity;
	
	/// <summary>
	/// The field spans this far from the origin in x and y.
	/// </summary>
	public float fieldLimit;
	
	void Reset() {
		direction = new Vector3(0.0f, 1.0f, 0.0f);
		velocity = 10.0f;
		fieldLimit = 8.0f;
	}
	
	void Update() {
		float scale = 1.0f;
		if (GameState.Instance != null) {
			scale = GameState.Instance.gameSpeedScaler;
		}
		
		transform.position += direction * (velocity * Time.deltaTime * scale);
		
		Vector3 position = transform.position;
		if (Mathf.Abs(position.x) > fieldLimit || Mathf.Abs(position.y) > fieldLimit) {
			PoolManager.Pools["bullets"].Despawn(transform);
		}
	}
}
