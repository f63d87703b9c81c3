using UnityEngine;

/// <summary>
/// Calls PerformAction each time period runs out, counting game time, unless paused.
/// </summary>
public abstract class PeriodicAction : MonoBehaviour {

	public float period;
	
	/// <summary>
	/// Set by subclasses to stop the count.
	/// </summary>
	protected bool pause;
	
	float _timer;
	
	protected virtual void Reset() {
		period = 1.0f;
	}
	
	protected virtual void Start() {
		_timer = period;
	}
	
	void Update() {
		if (pause) {
			return;
		}
		
		// Game speed scales the count where a GameState exists.
		float scale = 1.0f;
		if (GameState.Instance != null) {
			scale = GameState.Instance.gameSpeedScaler;
		}
		
		_timer -= Time.deltaTime * scale;
		
		if (_timer <= 0.0f) {
			_timer += period;
			PerformAction();
		}
	}
	
	protected abstract void PerformAction();
}
