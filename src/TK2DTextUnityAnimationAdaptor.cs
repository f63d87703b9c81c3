/*
 * Exposes a tk2d text mesh's colour and scale as public fields and copies them onto the mesh each
 * frame, in edit mode too. Start seeds the fields from the mesh, and Update commits only when a
 * value differs.
 */
using UnityEngine;


[ExecuteInEditMode]
public class TK2DTextUnityAnimationAdaptor : MonoBehaviour {

	tk2dTextMesh textMesh;
	
	public Color color = Color.white;
	
	public Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
	
	// Use this for initialization
	void Start () {
		textMesh = GetComponent<tk2dTextMesh>();
		
		if (textMesh != null) {
			color = textMesh.color;
			scale = textMesh.scale;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (textMesh == null) {
			return;
		}
		
		bool dirty = false;
		
		if (color != textMesh.color) {
			textMesh.color = color;
			dirty = true;
		}
		
		if (scale != textMesh.scale) {
			textMesh.scale = scale;
			dirty = true;
		}
		
		if (dirty) {
			textMesh.Commit();
		}
	}
}
