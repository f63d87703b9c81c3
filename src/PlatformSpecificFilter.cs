using UnityEngine;

public class PlatformSpecificFilter : MonoBehaviour {

	public bool onOuya;

	// Use this for initialization
	void Start () {
		// Destroys this object unless onOuya matches whether the game runs on an OUYA.
		if (OuyaSDK.IsOUYA()) {
			if (!onOuya) {
				Destroy(gameObject);
			}
		} else {
			if (onOuya) {
				Destroy(gameObject);
			}
		}
	}
}
