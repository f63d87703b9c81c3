/*
 * Accepts the purchase button only after the sibling LockedGameFadeToPause has finished its fade,
 * and pauses the game before unlocking on success.
 */
using UnityEngine;

public class OuyaPurchaseInGame : OuyaPurchase
{
    protected override void Start()
    {
        base.Start ();
    }

    protected override void FixedUpdate()
    {
        LockedGameFadeToPause lockedGameFade = GetComponent<LockedGameFadeToPause>();
        if (lockedGameFade.fadeEnded) {
            base.FixedUpdate();
        }
    }

    public override void OuyaPurchaseOnSuccess (OuyaSDK.Product product)
    {
        // back to cover, since you just bought it
        GameState.Instance.paused = true;
        base.OuyaPurchaseOnSuccess(product);
    }
}
