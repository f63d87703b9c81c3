/*
 * Polls the persistent receipt checker every frame and, once it reports completion, loads
 * nextScene a single time, through the transition manager when one exists or by a direct level
 * load otherwise.
 */
using UnityEngine;

public class AdvanceWhenReady : MonoBehaviour
{
    // load which scene when ready?
    public string nextScene;

    bool _advanced;

    void Start()
    {
        _advanced = false;
    }

    void Update()
    {
        GameObject persistObj = GameObject.FindGameObjectWithTag ("Persistent");
        OuyaReceipts receipts = persistObj.GetComponent<OuyaReceipts> ();
        if (receipts.complete && !_advanced) {
            // Set before loading so that later frames cannot start a second load.
            _advanced = true;
            NextScene();
        }
    }

    private void NextScene()
    {
        Debug.Log ("AdvanceWhenReady, moving to next scene");

        if (TransitionManager.Instance == null) {
            Debug.Log ("You can't have transitions if you don't start from the Splash scene. Fast cut.");
            Application.LoadLevel (nextScene);
        } else {
            TransitionManager.Instance.LoadScene (nextScene, true);
        }
    }
}
