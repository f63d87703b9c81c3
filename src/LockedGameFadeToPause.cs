/*
 * After fadeAfterPeriod seconds of unpaused play, fades this mesh's alpha up to fadeEndAlpha over
 * fadePeriod seconds while slowing GameState's speed scaler to zero, then spawns the
 * instantiateOnFadeEnd objects. After the fade ends, Action2 returns to the cover. An unlocked
 * game destroys the object at start, and OnDestroy removes the spawned objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockedGameFadeToPause : MonoBehaviour
{
    public float fadeAfterPeriod;
    public float fadeEndAlpha;
    public float fadePeriod;
    public GameObject[] instantiateOnFadeEnd;

    float _timePassed;
    bool _fadeEnded;
    List<GameObject> _children = new List<GameObject> ();

    /// <summary>
    /// Read by OuyaPurchaseInGame so that purchase input is accepted only after the fade.
    /// </summary>
    public bool fadeEnded { get { return _fadeEnded; } }

    void Start ()
    {
        _timePassed = 0.0f;
        _fadeEnded = false;

        GameObject persistObj = GameObject.FindGameObjectWithTag ("Persistent");
        OuyaReceipts receipts = persistObj.GetComponent<OuyaReceipts> ();
        if (receipts.gameUnlocked) {
            Destroy (gameObject);
        }
    }

    void FixedUpdate()
    {
        if (GameState.Instance.paused || GameState.Instance.gameOver) {
            return;
        }

        if (_fadeEnded && InControl.InputManager.ActiveDevice.Action2.WasPressed) {
            GameState.Instance.ReturnToCover();
        }
    }

    void Update()
    {
        if(GameState.Instance.paused || GameState.Instance.gameOver) {
            return;
        }

        _timePassed += Time.deltaTime;
        if (_timePassed > fadeAfterPeriod && !_fadeEnded) {
            // Example: with fadeAfterPeriod 10 and fadePeriod 2, at 11 seconds the scale is 0.5,
            // giving half of fadeEndAlpha and a speed scaler of 0.5.
            float fadeScale = Mathf.Clamp ((_timePassed - fadeAfterPeriod) / fadePeriod, 0.0f, 1.0f);
            MeshRenderer renderer = GetComponent<MeshRenderer> ();
            if (!renderer.enabled) {
                renderer.enabled = true;
            }
            Color colour = renderer.material.color;
            colour.a = fadeEndAlpha * fadeScale;
            renderer.material.color = colour;

            // fade game speed
            GameState.Instance.gameSpeedScaler = 1.0f - fadeScale;

            // check if completed
            if (fadeScale >= 1.0f) {
                _fadeEnded = true;

                // show buy button
                foreach (GameObject prefab in instantiateOnFadeEnd) {
                    GameObject child = Instantiate(prefab) as GameObject;
                    _children.Add(child);
                }
            }
        }
    }

    void OnDestroy()
    {
        foreach (GameObject child in _children) {
            Destroy(child);
        }

        // Restores full speed so that removing this object never leaves the game slowed or frozen.
        if ( GameState.Instance ) {
            GameState.Instance.gameSpeedScaler = 1.0f;
        }
    }
}
