/*
 * Cycles a tk2dTextMesh through messages, showing each one for displayPeriod seconds and then
 * playing the object's animation. SwapMessage moves to the next message. The timer restarts only
 * when MessageTransitionComplete is called.
 */
using UnityEngine;

public class RotatingTextMessages : MonoBehaviour
{
    public float displayPeriod;
    public string[] messages;

    float _displayPeriodTimer;
    int _currentMessage;

    void Reset ()
    {
        displayPeriod = 8.0f;
        messages = new string[0];
    }

    void Start ()
    {
        // start first message
        _currentMessage = 0;
        tk2dTextMesh text = GetComponent<tk2dTextMesh> ();
        if (_currentMessage < messages.Length) {
            text.text = messages[_currentMessage];
        } else {
            text.text = string.Empty;
        }
        text.Commit ();
        _displayPeriodTimer = displayPeriod;
    }

    void Update ()
    {
        // Stays at or below zero until MessageTransitionComplete resets it, so the animation
        // starts once per cycle.
        if (_displayPeriodTimer <= 0.0f) {
            return;
        }
        _displayPeriodTimer -= Time.deltaTime;
        if (_displayPeriodTimer <= 0.0f) {
            // show next message with animation
            animation.Play ();
        }
    }

    void SwapMessage ()
    {
        ++_currentMessage;
        // Wraps to the first message; with an empty array the index becomes zero and the text is
        // cleared.
        if (_currentMessage >= messages.Length) {
            _currentMessage = 0;
        }
        tk2dTextMesh text = GetComponent<tk2dTextMesh> ();
        if (_currentMessage < messages.Length) {
            text.text = messages[_currentMessage];
        } else {
            text.text = string.Empty;
        }
        text.Commit ();
    }

    void MessageTransitionComplete ()
    {
        _displayPeriodTimer = displayPeriod;
    }
}
