/*
 * Instantiates one of three prefab sets by platform: the OUYA set first, then the GameStick set
 * for any device model containing "GameStick", and the default set otherwise. Copies are parented
 * to this transform when instantiateAsChildren is set.
 */
using UnityEngine;

public class PlatformSpecificUI : MonoBehaviour {

	public GameObject[] ouyaPlatform;
	public GameObject[] gamestickPlatform;
	public GameObject[] defaultPlatform;
	
	public bool instantiateAsChildren;
	
	void Start () {
		GameObject[] objectsToInstantiate = defaultPlatform;
		
		if (OuyaSDK.IsOUYA()) {
			objectsToInstantiate = ouyaPlatform;
		} else if (SystemInfo.deviceModel.IndexOf("GameStick") != -1) {
			objectsToInstantiate = gamestickPlatform;
		}
		
		
		foreach (GameObject thingToInstantiate in objectsToInstantiate) {
			GameObject whatWeMade = Instantiate(thingToInstantiate) as GameObject;
			
			if (instantiateAsChildren) {
				whatWeMade.transform.parent = transform;
			}
		}
	}
}
