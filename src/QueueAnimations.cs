/*
 * Plays every clip of this object's legacy Animation once in sequence: the first clip starts at
 * once, and each later one is queued behind it in the order the component enumerates its states.
 */
using UnityEngine;
using System.Collections;

public class QueueAnimations : MonoBehaviour {
	
	void Start () {
		if (animation) {
			string[] clipNames = new string[animation.GetClipCount()];

			// Populate string array with clip names
			int clipNameIndex = 0;
			foreach (AnimationState state in animation)
			{
				clipNames[clipNameIndex] = state.name;
				
				++clipNameIndex;
			}
	
			// Queue animations in string array

			clipNameIndex = 0;
			foreach (string clipName in clipNames)
			{
				if (clipNameIndex == 0) {
					animation.Play(clipName);
				} else {
					animation.PlayQueued(clipName);
				}
				++clipNameIndex;
			}
		}
	}
}
