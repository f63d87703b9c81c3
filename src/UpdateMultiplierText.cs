/*
 * Shows GameState's multiplier as "x N" and plays ThrobUp or ThrobDown whenever it rises or falls
 * between frames.
 */
using UnityEngine;

public class UpdateMultiplierText : MonoBehaviour {

	int _previousMultiplier;
	
	void Start() {
		// -1 marks that no frame has been seen yet, so the first value shown plays no animation.
		_previousMultiplier = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameState.Instance == null) {
			return;
		}
		
		string newText = "x " + GameState.Instance.scoreMultiplier;
		UIController.UpdateText(GetComponent<tk2dTextMesh>(), newText);
		
		if (_previousMultiplier != -1) {
			if (_previousMultiplier < GameState.Instance.scoreMultiplier) {
				AnimateIncrease();
			} else if (_previousMultiplier > GameState.Instance.scoreMultiplier) {
				AnimateDecrease();
			}
		}
		
		_previousMultiplier = GameState.Instance.scoreMultiplier;
	}
	
	void ClearAnimation() {
		// Stops and rewinds a running throb, so a new change restarts from the first frame.
		if (animation.isPlaying) {
            animation.Stop();
			animation.Rewind();
		}
	}
	
	void AnimateIncrease() {
		ClearAnimation();
		
		animation.Play("ThrobUp");
	}
	
	void AnimateDecrease() {
		ClearAnimation();
		
		animation.Play("ThrobDown");
	}
}
