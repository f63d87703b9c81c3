/*
 * When Action runs, disables this object's KeyboardMovement for period seconds and then re-enables
 * it.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

public class IgnoreInputOnFire : ButtonTriggeredAction
{
    public float period;

    bool _buttonActive;

    protected override void Reset()
    {
        base.Reset();
        period = 1.0f;
    }

    protected override IEnumerator Action()
    {
        KeyboardMovement movement = GetComponent<KeyboardMovement> ();
        // A press during an active period is ignored, so the timer is never restarted or stacked.
        if (movement == null || _buttonActive) {
            yield break;
        }
        _buttonActive = true;
        movement.enabled = false;

        yield return new WaitForSeconds (period);
        movement.enabled = true;
        _buttonActive = false;
    }
}
