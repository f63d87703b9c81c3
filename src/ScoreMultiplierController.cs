/*
 * Raises GameState's score multiplier while no turret fires and lowers it while any does, one step
 * per full bar of progress. Each unpaused frame, progress moves up by deltaTime over
 * multiplierIncreasePeriod or down by deltaTime over multiplierDecreasePeriod. Leaving the 0 to 1
 * range shifts the multiplier within its bounds and resets the bar to the opposite end, or pins
 * the bar at the end it reached.
 */
using UnityEngine;

public class ScoreMultiplierController : MonoBehaviour {

	public int minimumMultiplier;
	public int maximumMultiplier;
	public float multiplierIncreasePeriod;
	public float multiplierDecreasePeriod;
	
	float _progressToNextMultiplier;
	
	public float progressToNextMultipler {
		get {
			return _progressToNextMultiplier;
		}
	}
	
	void Reset() {
		minimumMultiplier = 1;
		maximumMultiplier = 5;
		multiplierIncreasePeriod = 5.0f;
		multiplierDecreasePeriod = 10.0f;
	}

	void Start () {
		_progressToNextMultiplier = 0.0f;
	}
	
	void Update () {
		
		if (GameState.Instance == null || GameState.Instance.paused) {
			return;
		}
		
		bool anyFiring = false;
		
		GameObject [] turrets = GameObject.FindGameObjectsWithTag("Turret");
		foreach (GameObject turret in turrets) {
			BulletEmitter emitter = turret.GetComponent<BulletEmitter>();
			if (emitter.firing) {
				anyFiring = true;
				break;
			}
		}
		
		float letsModify;
		
		if (anyFiring) {
			// With the default periods, five seconds without firing fill the bar and ten seconds
			// of firing empty it.
			letsModify = (-Time.deltaTime)/multiplierDecreasePeriod;
		} else {
			letsModify = (Time.deltaTime)/multiplierIncreasePeriod;
		}
		
		
		_progressToNextMultiplier += letsModify;
		
		if (_progressToNextMultiplier < 0.0f) {
			DecreaseMultiplier();
		} else if (_progressToNextMultiplier > 1.0f) {
			IncreaseMultiplier();
		}
		
	}
	
	void DecreaseMultiplier() {
		if (GameState.Instance.scoreMultiplier > minimumMultiplier) {
			GameState.Instance.scoreMultiplier -= 1;
			_progressToNextMultiplier = 1.0f;
		} else {
			_progressToNextMultiplier = 0.0f;
		}
	}
	
	void IncreaseMultiplier() {
		if (GameState.Instance.scoreMultiplier < maximumMultiplier) {
			GameState.Instance.scoreMultiplier += 1;
			_progressToNextMultiplier = 0.0f;
		} else {
			_progressToNextMultiplier = 1.0f;
		}
	}
}
