/*
 * Shows the score and all-time best of the GameState on this same object as grouped numbers.
 */
using UnityEngine;


public class UIController : MonoBehaviour {

	public tk2dTextMesh displayScore;
	public tk2dTextMesh displayAllTimeScore;
	
	GameState _gameState;
	
	// Use this for initialization
	void Start () {
		_gameState = GetComponent<GameState>();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateText(displayScore, _gameState.score.ToString("N0"));
		UpdateText(displayAllTimeScore, _gameState.allTimeBestScore.ToString("N0"));
	}
	
	public static void UpdateText(tk2dTextMesh textMesh, string text) {
		
		// Skips unchanged text, so the mesh is committed only when the string changes; a null mesh
		// is ignored.
		if (textMesh != null && textMesh.text != text) {
			textMesh.text = text;
			textMesh.Commit();
		}
	}
}
