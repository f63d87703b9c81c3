/*
 * Hides this object's renderer at start and, when Action runs, shows it for period seconds before
 * hiding it again.
 */
using UnityEngine;
using System.Collections;

public class ShowOnFire : ButtonTriggeredAction
{
    public float period;

    bool _buttonActive;

    protected override void Reset()
    {
        base.Reset();
        period = 1.0f;
    }

    virtual protected void Start()
    {
        if (renderer) {
            renderer.enabled = false;
        }
    }

    protected override IEnumerator Action()
    {
        // A press during the visible period is ignored rather than extending it.
        if (this.renderer == null || _buttonActive) {
            yield break;
        }
        _buttonActive = true;
        renderer.enabled = true;

        yield return new WaitForSeconds (period);
        renderer.enabled = false;
        _buttonActive = false;
    }
}
