/*
 * Stretches this object's local x scale to the controller's progress, so a bar running from 0 to 1
 * tracks the next multiplier.
 */
using UnityEngine;

public class UpdateMultiplierProgress : MonoBehaviour {

	public ScoreMultiplierController controller;
	
	void Update () {
		if (controller == null) {
			return;
		}
		
		Vector3 newLocalScale = transform.localScale;
		
		newLocalScale.x = controller.progressToNextMultipler;
		
		transform.localScale = newLocalScale;
	}
}
