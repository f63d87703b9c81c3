/*
 * Once alien is set, waits emitDelay seconds and then spawns one alien per vector in patternA,
 * giving each clone's LinearMotor that vector as its direction; it repeats every emitDelay when
 * loop is set, and otherwise destroys its own object.
 */
using UnityEngine;

using System.Collections.Generic;

public class EmitPattern : MonoBehaviour {

	public AlienState alien;
	public bool loop;
	public List<Vector3> patternA;
	public float emitDelay;
	
	float _emitTimer;
	
	void Reset() {
		alien = null;
		loop = false;
		emitDelay = 0.0f;
		
		patternA.Clear();
	}
	
	// Use this for initialization
	void Start () {
		_emitTimer = emitDelay;
	}
	
	void Update() {
		if (alien == null) {
			return;
		}
		
		_emitTimer -= Time.deltaTime;
		
		if (_emitTimer <= 0.0f) {
			
			Emit(patternA);
			
			if (loop) {
				_emitTimer = emitDelay;
			} else {
				Destroy(gameObject);
			}
		}
	}
	
	void Emit(List<Vector3> pattern) {
		
		foreach (Vector3 vector in pattern) {
			AlienState clone = (AlienState)Instantiate(alien, transform.position, Quaternion.identity);
			LinearMotor motor = clone.GetComponent<LinearMotor>();
			motor.direction = vector;
		}
	}
}
