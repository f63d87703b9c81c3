using UnityEngine;

using InControl;

/// <summary>
/// The turret's gun: while fire is held it spawns bullets from the "bullets" pool, fireRate a
/// second, along direction.
/// </summary>
public class BulletEmitter : MonoBehaviour {

	public BulletController bullet;
	public Vector3 direction;
	public float fireRate;
	public bool safetyOn;
	
	float _startingFireRate;
	float _reloadTimer;
	bool _firing;
	
	/// <summary>
	/// True while fire is held, the safety is off and the game runs.
	/// </summary>
	public bool firing {
		get {
			return _firing;
		}
	}
	
	void Reset() {
		bullet = null;
		direction = new Vector3(0.0f, 1.0f, 0.0f);
		fireRate = 5.0f;
		safetyOn = false;
	}
	
	void Start() {
		_startingFireRate = fireRate;
		_reloadTimer = 0.0f;
	}
	
	void FixedUpdate() {
		_firing = !safetyOn && InputManager.ActiveDevice.Action3.IsPressed && GameState.Instance != null
			&& !GameState.Instance.gameOver && GameState.Instance.gameSpeedScaler > 0.0f;
	}
	
	void Update() {
		if (_reloadTimer > 0.0f) {
			_reloadTimer -= Time.deltaTime;
		}
		
		if (_firing && _reloadTimer <= 0.0f && bullet != null) {
			_reloadTimer = 1.0f / fireRate;
			
			Transform clone = PoolManager.Pools["bullets"].Spawn(bullet.transform, transform.position, Quaternion.identity);
			BulletController movement = clone.GetComponent<BulletController>();
			movement.direction = direction;
			movement.velocity = bullet.velocity;
		}
	}
	
	/// <summary>
	/// Sets the rate to its starting rate times scale.
	/// </summary>
	public void ResetFireRate(float scale) {
		fireRate = _startingFireRate * scale;
	}
}
