/*
 * Copies public colour and scale fields onto a tk2d sprite each frame, in edit mode too, after
 * seeding them from the sprite at Start; unlike the text version, it makes no Commit call.
 */
using UnityEngine;


[ExecuteInEditMode]
public class TK2DUnityAnimationAdaptor : MonoBehaviour {

	tk2dBaseSprite sprite;
	
	public Color color = Color.white;
	
	public Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dBaseSprite>();
		
		if (sprite != null) {
			color = sprite.color;
			scale = sprite.scale;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (sprite == null) {
			return;
		}
		
		if (color != sprite.color) {
			sprite.color = color;
		}
		
		if (scale != sprite.scale) {
			sprite.scale = scale;
		}
	}
}
