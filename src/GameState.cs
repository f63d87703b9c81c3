/*
 * Holds the running game's state: pause, game speed, score with multiplier, level and all-time
 * best, reached by other scripts through the static Instance. Update advances the level timer by
 * scaled time and sends GameLevelChange to this object and to every tagged Emitter. FixedUpdate
 * reads pause, resume, quit and game-over input and keeps the pause screen clone in step with
 * paused. Setting paused fades the GameController's music down or up. CheckGameEnd ends the game
 * once no Turret is alive, destroying turrets, saving the best score and showing the game-over
 * object.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using InControl;

public class GameState : MonoBehaviour, OuyaSDK.IMenuButtonUpListener {
	
	bool _paused;
	float _gameSpeedScaler;
	
	bool _gameOver;
	public GameObject gameOverObject;
	public GameObject pauseScreenObject;
	float _debounce;
	// P is down for one frame only, so Update keeps it for the next fixed step.
	bool _pauseKeyPressed;
	
	public int scoreMultiplier;
	
	/// <summary>
	/// Seconds of running play per level.
	/// </summary>
	public float levelPeriod;
	int _level;
	// Starts at zero, so level 1 begins on the first update, once every emitter has started.
	float _levelTimer;
	
	/// <summary>
	/// Set by the first GameState to start and cleared in OnDestroy.
	/// </summary>
	static GameState _instance;
	
	GameObject _pauseScreenClone;
	
	const string ALL_TIME_BEST_PREF = "all time best score";
	long _score;
	long _allTimeBestScore;
	
	List<EmitAlienPeriodically> emitters = new List<EmitAlienPeriodically>();
	
	/// <summary>
	/// Reads 0 while paused, so anything multiplying time by it freezes; the stored value is kept
	/// for resume.
	/// </summary>
	public float gameSpeedScaler {
		get {
			if (paused) {
				return 0.0f;
			}
			return _gameSpeedScaler;
		}
		set {
			_gameSpeedScaler = value;
		}
	}
	
	void Reset() {
		scoreMultiplier = 1;
		paused = false;
		levelPeriod = 30.0f;
	}
		
	public void OuyaMenuButtonUp() {
		paused = true;
	}
	
	// Use this for initialization
	void Start() {
		scoreMultiplier = 1;
		_pauseScreenClone = null;
		
		if (OuyaSDK.IsOUYA()) {
			OuyaSDK.registerMenuButtonUpListener(this);
		}
		
		// A second instance leaves the first in place and leaves the game through ReturnToCover.
		if (_instance != null) {
			ReturnToCover();
			Debug.LogError("Only 1 GameState may exist");
			return;
		}
		
		_instance = this;
		
		paused = false;
		gameSpeedScaler = 1.0f;
		_gameOver = false;
		
		_score = 0;
		LoadAllTimeBest();
		
		// Emitters are gathered once here, so an emitter created later never receives level
		// changes.
		GameObject[] emitterObjects = GameObject.FindGameObjectsWithTag("Emitter");
		foreach (GameObject emitterObject in emitterObjects) {
			emitters.Add(emitterObject.GetComponent<EmitAlienPeriodically>());
		}
	}
	
	void OnDestroy() {
		if (OuyaSDK.IsOUYA()) {
			OuyaSDK.unregisterMenuButtonUpListener(this);
		}
		_instance = null;
	}
	
	void FixedUpdate() {
		
		// _debounce, set to 0.5 seconds at game over, makes Action1 wait that long before it
		// returns to the cover.
		if (_gameOver && InputManager.ActiveDevice.Action1.WasPressed && _debounce <= 0.0f) {
			ReturnToCover();
		}
		
		if (_debounce > 0.0f) {
			_debounce -= Time.deltaTime;
		}
		
		// While paused, Action2 quits to the cover and Action1 resumes.
		if (paused && InputManager.ActiveDevice.Action2.WasPressed) {
			Instance.ReturnToCover();
		}
		
		if (paused && InputManager.ActiveDevice.Action1.WasPressed) {
			paused = false;
		}
		
		if (_pauseKeyPressed || InputManager.ActiveDevice.GetControl(InputControlType.Start).WasPressed) {
			paused = !paused;
		}
		// Cleared after use, so one key press toggles only once even if several fixed steps run
		// before the next Update.
		_pauseKeyPressed = false;
		
		if (paused && _pauseScreenClone == null && pauseScreenObject != null) {
			_pauseScreenClone = Instantiate(pauseScreenObject) as GameObject;
		} else if (!paused && _pauseScreenClone != null) {
			Destroy(_pauseScreenClone);
			_pauseScreenClone = null;
		}
		
	}
	
	void Update() {
		_pauseKeyPressed |= Input.GetKeyDown(KeyCode.P);
		if (_gameOver) {
			return;
		}
		
		// Game speed is zero while paused, so only running play counts.
		_levelTimer -= Time.deltaTime * gameSpeedScaler;
		if (_levelTimer <= 0.0f) {
			_level++;
			_levelTimer = levelPeriod;
			
			// The message to this object reaches GameLevelChange below, which saves the best score
			// at every level.
			SendMessage("GameLevelChange", _level);
			foreach (EmitAlienPeriodically emitter in emitters) {
				emitter.SendMessage("GameLevelChange", _level);
			}
		}
	}
	
	public long AddToScore(long value) {		
		// Returns the points actually added: 50 at multiplier 3 adds 150. The best score rises at
		// once but is saved only on level change and game end.
		long ptsValue = value * scoreMultiplier;
		_score += ptsValue;
		
		if (_score > _allTimeBestScore) {
			_allTimeBestScore = _score;
		}
		
		return ptsValue;
	}
	
	public void CheckGameEnd() {
		if (!_gameOver) {
			// Any living turret ends the check; with no tagged turrets at all the game ends.
			GameObject [] turrets = GameObject.FindGameObjectsWithTag("Turret");
			
			foreach (GameObject turret in turrets) {
				TurretState turretState = turret.GetComponent<TurretState>();
				
				if (turretState.alive) {
					return;
				}
			}
			
			_gameOver = true;
			_debounce = 0.5f;
			EndGame();
		}
	}
	
	void EndGame() {
	
		GameObject [] turrets = GameObject.FindGameObjectsWithTag("Turret");
			
		foreach (GameObject turret in turrets) {
			Destroy(turret);
		}
		
		SaveAllTimeBest();
		
		if (gameOverObject != null) {
			Instantiate(gameOverObject);
			
			GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
			if (gameController != null) {
				AudioSource audio = gameController.GetComponent<AudioSource>();
				if (audio != null) {
					FadeOutMusic(audio);
				}
			}
		}
	}
	
	void FadeInMusic(AudioSource _audio) {
		// Only one fade runs at a time, so a pause during a fade does not leave two fighting.
		StopAllCoroutines();
		StartCoroutine(FadeMusicUp(_audio));
	}
	
	IEnumerator FadeMusicUp(AudioSource _audio) {
		
		// Each frame closes a deltaTime fraction of the gap to full volume, easing out.
		while (_audio.volume < 1.0f) {
			_audio.volume = Mathf.Lerp(_audio.volume, 1.0f, Time.deltaTime);
			yield return 0;
		}
		
		_audio.volume = 1.0f;
	}
	
	void FadeOutMusic(AudioSource _audio) {
		StopAllCoroutines();
		StartCoroutine(FadeMusicDown(_audio));
	}
	
	IEnumerator FadeMusicDown(AudioSource _audio) {
		
		// Music drops to 0.2, not silence, on pause and game over.
		while (_audio.volume > 0.2f) {
			_audio.volume = Mathf.Lerp(_audio.volume, 0.2f, Time.deltaTime);
			yield return 0;
		}
		
		_audio.volume = 0.2f;
	}
	
	public void ReturnToCover() 
	{
		// Setting gameOver first stops level updates and makes InstantiateThingsOnDestroy skip
		// spawning while the scene unloads.
		_gameOver = true;
		
		Camera[] theCameras = Camera.allCameras;
		if (theCameras.Length > 0) {
			
			foreach (Camera theCamera in theCameras) {
				Debug.Log(theCamera.name);
				if (theCamera.name == "HUD Camera") {
					theCamera.enabled = false;
				}
			}
		}
		
		if (TransitionManager.Instance == null) {
			Debug.Log("You can't have transitions if you don't start from the Splash scene. Fast cut.");
			Application.LoadLevel("Cover");
		} else {
			TransitionManager.Instance.LoadScene("Cover", true);
		}
	}
	
	void GameLevelChange(int level)
	{
		SaveAllTimeBest();
	}
	
	static public GameState Instance {
		get {
			return _instance;
		}
	}

	public long score {
		get {
			return _score;
		}
	}
	
	public long allTimeBestScore {
		get {
			return _allTimeBestScore;
		}
	}
	
	/// <summary>
	/// Every set, even to the same value, looks up the GameController's audio and restarts a fade,
	/// so Reset and Start trigger a fade too.
	/// </summary>
	public bool paused { 
		get { return _paused; }
		set {
			_paused = value;
			GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
			if (gameController != null) {
				AudioSource audio = gameController.GetComponent<AudioSource>();
				if (audio != null) {
					if (_paused) {
						FadeOutMusic(audio);
					} else {
						FadeInMusic(audio);
					}
				}
			}
		}
	}
	
	public bool gameOver { 
		get { return _gameOver; }
	}
	
    void LoadAllTimeBest()
    {
        try
        {
            // Any stored value that fails to parse as a 64-bit integer leaves the best at 0.
            _allTimeBestScore = System.Convert.ToInt64(PlayerPrefs.GetString(ALL_TIME_BEST_PREF));
        }
        catch
        {
            _allTimeBestScore = 0;
        }
    }
	
	void SaveAllTimeBest()
	{
		// Stores the best as a decimal string and also submits it, cast to int, to the PlayJam
		// leaderboard.
		PlayerPrefs.SetString(ALL_TIME_BEST_PREF, _allTimeBestScore.ToString());
		PlayJamUnity.PlayJamServices.LeaderBoard_SaveScore ((int) _allTimeBestScore, 0);
	}
}
