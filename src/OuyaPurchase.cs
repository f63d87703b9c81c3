/*
 * Requests an OUYA purchase of productID when Action4 is pressed while the game is still locked,
 * and listens for the SDK's result. On OUYA hardware only, the listener is registered in Start and
 * unregistered in OnDestroy. A success unlocks the persistent receipts object and destroys this
 * object; a failure or cancel clears the pending flag so that another press can retry.
 */
using UnityEngine;

public class OuyaPurchase : MonoBehaviour, OuyaSDK.IPurchaseListener
{
    public string productID;

    /// <summary>
    /// Blocks repeat requests while a purchase is pending.
    /// </summary>
    bool _purchaseStarted;

    protected virtual void OnDestroy()
    {
        if (OuyaSDK.IsOUYA ()) {
            OuyaSDK.unregisterPurchaseListener (this);
        }
    }

    protected virtual void Start()
    {
        if (OuyaSDK.IsOUYA ()) {
            OuyaSDK.registerPurchaseListener (this);
        }
        _purchaseStarted = false;
    }

    protected virtual void FixedUpdate()
    {
        GameObject persistObj = GameObject.FindGameObjectWithTag ("Persistent");
        OuyaReceipts receipts = persistObj.GetComponent<OuyaReceipts> ();

        if (!receipts.gameUnlocked && InControl.InputManager.ActiveDevice.Action4.WasPressed && !_purchaseStarted) {
            _purchaseStarted = true;
            PurchaseGame ();
        }
    }

    protected virtual void PurchaseGame()
    {
        Debug.Log ("PurchaseGame ----------------------------------- ");
        OuyaSDK.Purchasable purchaseableItem = new OuyaSDK.Purchasable (productID);
        OuyaSDK.requestPurchase (purchaseableItem);
    }

    public virtual void OuyaPurchaseOnSuccess (OuyaSDK.Product product)
    {
        Debug.Log ("OuyaPurchaseOnSuccess <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");

        // signal ouyareceipts
        GameObject persistObj = GameObject.FindGameObjectWithTag ("Persistent");
        OuyaReceipts receipts = persistObj.GetComponent<OuyaReceipts> ();
        // Flips the unlock flag directly, so later gameUnlocked checks return true without
        // fetching receipts again.
        receipts.UnlockPurchased ();

        GameObject.Destroy (gameObject);
    }
    
    public virtual void OuyaPurchaseOnFailure (int errorCode, string errorMessage)
    {
        Debug.LogError ("OuyaPurchaseOnFailure: (" + errorCode + ") " + errorMessage);
        _purchaseStarted = false;
    }
    
    public virtual void OuyaPurchaseOnCancel ()
    {
        Debug.LogError ("OuyaPurchaseOnCancel");
        _purchaseStarted = false;
    }
}
