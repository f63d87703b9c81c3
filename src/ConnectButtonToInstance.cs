/*
 * On Start, finds a scene object by name and makes this object's tk2dUIItem send the named click
 * method to it; nothing changes if either is missing.
 */
using UnityEngine;


public class ConnectButtonToInstance : MonoBehaviour {

	public string instanceName;
	
	public string clickMethodName;
	
	// Use this for initialization
	void Start () {

		GameObject instance = GameObject.Find(instanceName);
		
		if (instance != null) {
			tk2dUIItem uiItem = GetComponent<tk2dUIItem>();
			if (uiItem != null) {
				uiItem.sendMessageTarget = instance;
				uiItem.SendMessageOnClickMethodName = clickMethodName;
			}
		}
	}
}
