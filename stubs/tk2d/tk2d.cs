// Stand-in for the 2D Toolkit (tk2d), a renderer: its text mesh, sprite and UI button keep the
// values that the scripts set and draw nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {

	public string text;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	/// <summary>
	/// The real mesh is rebuilt here; the stand-in shows its fields as they are.
	/// </summary>
	public void Commit() {
	}
}

public class tk2dBaseSprite : MonoBehaviour {

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

public class tk2dUIItem : MonoBehaviour {

	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	/// <summary>
	/// A click sends the method to the target.
	/// </summary>
	public void Click() {
		if (sendMessageTarget != null && SendMessageOnClickMethodName != string.Empty) {
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
		}
	}
}
