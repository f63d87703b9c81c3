/*
 * Sets InControl's Y-axis inversion before running its setup, then advances InControl's input
 * state every fixed step.
 */
using UnityEngine;

public class InitialiseInput : MonoBehaviour
{
    public bool invertYAxis;

    void Reset()
    {
        invertYAxis = false;
    }

    void Start()
    {
        InControl.InputManager.InvertYAxis = invertYAxis;
        InControl.InputManager.Setup ();
    }

    void FixedUpdate()
    {
        InControl.InputManager.Update ();
    }
}
