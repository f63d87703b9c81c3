/*
 * Spawns each prefab in things when this object is destroyed or receives OnDespawned, at its
 * position unless doNotSetPosition is set.
 */
using UnityEngine;

public class InstantiateThingsOnDestroy : MonoBehaviour {

	public GameObject[] things;
	
	public bool doNotSetPosition;
	
	GameState _gameState;
	
	// Use this for initialization
	void Start () {
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		if (gameController != null) {
			_gameState = gameController.GetComponent<GameState>();
		}
	}
	
	void OnDestroy () {
		InstantiateAllTheThings();
	}
	
	void OnDespawned () {
		InstantiateAllTheThings();
	}
	
	void InstantiateAllTheThings() {
		
		// Skipped once the game is over, or when no GameState was found at Start, so unloading the
		// scene spawns nothing.
		if (_gameState == null || _gameState.gameOver) {
			return;
		}
		
		foreach (GameObject thing in things) {
			if (doNotSetPosition) {
				Instantiate(thing);
			} else {
				Instantiate(thing, transform.position, Quaternion.identity);
			}
		}
	}
}
