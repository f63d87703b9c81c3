// Stand-in for the scene-transition package: kept across loads once made, it loads the scene
// with no transition drawn.
using UnityEngine;

public class TransitionManager : MonoBehaviour {

	static TransitionManager _instance;

	public static TransitionManager Instance {
		get { return _instance; }
	}

	void Awake() {
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadScene(string name, bool fade) {
		Application.LoadLevel(name);
	}
}
