using UnityEngine;

/// <summary>
/// Each bullet takes one life and goes back to its pool; at no life the alien scores its points,
/// floats them up and dies.
/// </summary>
public class AlienCollisions : MonoBehaviour {

	public long points;
	public FloaterController floater;
	
	AlienState _alienState;
	
	void Reset() {
		points = 100;
		floater = null;
	}
	
	void Start() {
		_alienState = GetComponent<AlienState>();
	}
	
	void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Bullet") {
			HitBullet(collider.gameObject);
		}
	}
	
	void HitBullet(GameObject bullet) {
		PoolManager.Pools["bullets"].Despawn(bullet.transform);
		
		// Only the hit that takes the last life scores, even when two land in one frame.
		_alienState.life--;
		if (_alienState.life == 0) {
			Die();
		}
	}
	
	void Die() {
		// The multiplier applies inside AddToScore, so the floater shows the points given.
		long pointsScored = GameState.Instance.AddToScore(points);
		
		if (floater != null) {
			FloaterController clone = (FloaterController)Instantiate(floater, transform.position, Quaternion.identity);
			clone.text = pointsScored.ToString("N0");
		}
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// An alien that reaches a turret dies without scoring.
	/// </summary>
	public void HitTurret(GameObject turret) {
		Destroy(gameObject);
	}
}
