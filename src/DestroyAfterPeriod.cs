/*
 * Destroys its own game object when the PeriodicAction base calls PerformAction.
 */
using UnityEngine;

public class DestroyAfterPeriod : PeriodicAction {
	
	protected override void PerformAction() {
		Destroy(gameObject);
	}
}
