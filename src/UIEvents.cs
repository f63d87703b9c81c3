using UnityEngine;

public class UIEvents : MonoBehaviour
{
    public GameObject confirmExitScreenObject;

    GameObject _confirmCloneObject;
    bool _startingGame;
    bool _mightExit;
    // Escape is down for one frame only, so Update keeps it for the next fixed step.
    bool _escapePressed;

    void Start ()
    {
        _startingGame = false;
        _mightExit = false;
    }

    void Update ()
    {
        // OR-ing keeps a press from any frame between fixed steps.
        _escapePressed |= Input.GetKeyDown (KeyCode.Escape);
    }

    void FixedUpdate ()
    {
        // Action1 button to start game, or quit the app when confirming exit
        // Action2 button to cancel
        if ( !_mightExit) {
            // Action1 starts the game, but while exit is being confirmed it quits instead.
            if (InControl.InputManager.ActiveDevice.Action1.WasPressed) {
                // PLAY!
                PlayGame ();
            } else if (_escapePressed) {
                _mightExit = true;
            }
        } else if (InControl.InputManager.ActiveDevice.Action1.WasPressed) {
            // QUIT!
            Application.Quit();
        } else if (InControl.InputManager.ActiveDevice.Action2.WasPressed) {
            // BACK TO GAME!
            _mightExit = false;
        }
        // Cleared after each fixed step, so one press acts only once.
        _escapePressed = false;

        // The confirm screen follows _mightExit. It is created once when the flag turns on and
        // destroyed when it turns off.
        if(_mightExit && _confirmCloneObject == null && confirmExitScreenObject != null) {
            // add confirm object
            _confirmCloneObject = Instantiate(confirmExitScreenObject) as GameObject;
        } else if (!_mightExit && _confirmCloneObject != null) {
            // remove confirm object
            GameObject.Destroy(_confirmCloneObject);
            _confirmCloneObject = null;
        }
    }

    void PlayGame()
    {
        // start if we haven't already
        if ( !_startingGame ) {
            // Repeated presses during the transition do not start a second load.
            _startingGame = true;
            if (TransitionManager.Instance == null) {
                Debug.Log ("You can't have transitions if you don't start from the Splash scene. Fast cut.");
                // The scene name must match a scene in the build settings.
                Application.LoadLevel ("Main Game");
            } else {
                TransitionManager.Instance.LoadScene ("Main Game", true);
            }
        }
    }
}
