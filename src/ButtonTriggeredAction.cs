using UnityEngine;
using System.Collections;

using InControl;

/// <summary>
/// Starts Action as a coroutine each time the button is pressed.
/// </summary>
public abstract class ButtonTriggeredAction : MonoBehaviour {

	public InputControlType button;
	
	protected virtual void Reset() {
		// The fire button.
		button = InputControlType.Action3;
	}
	
	void FixedUpdate() {
		if (InputManager.ActiveDevice.GetControl(button).WasPressed) {
			StartCoroutine(Action());
		}
	}
	
	protected abstract IEnumerator Action();
}
