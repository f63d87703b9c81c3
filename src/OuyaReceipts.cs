/*
 * Decides whether the game is unlocked by asking the OUYA SDK for receipts once in-app purchasing
 * is ready, then matching them against gameUnlockProductID. Off OUYA hardware it reports complete
 * and unlocked from the start. complete turns true on success, SDK failure or cancel, an exception
 * from the request, or timeout seconds without an answer, so objects waiting on it aren't blocked
 * for good.
 */
using UnityEngine;
using System.Collections.Generic;

public class OuyaReceipts : MonoBehaviour, OuyaSDK.IGetReceiptsListener
{
    public string   gameUnlockProductID;        // product ID to query
    public float    timeout;                    // manual time after which stop fetching

    bool        _gameUnlocked;
    bool        _error;
    bool        _cancelled;
    bool        _complete;
    bool        _initialFetchStarted;
    float       _timePassed;
    bool        _timedOut;

    /// <summary>
    /// Off OUYA this is always true; on OUYA it is true only after a matching receipt or
    /// UnlockPurchased.
    /// </summary>
    public  bool        gameUnlocked    { get { return OuyaSDK.IsOUYA () ? _gameUnlocked : true; } }
    public  bool        complete        { get { return _complete || _error || _cancelled || _timedOut; } }

    public void UnlockPurchased()
    {
        _gameUnlocked = true;
    }

    /// <summary>
    /// Registered in Awake so the listener is in place before Update can start the fetch.
    /// </summary>
    void Awake()
    {
        if (OuyaSDK.IsOUYA ()) {
            OuyaSDK.registerGetReceiptsListener (this);
        }
    }
    
    void OnDestroy()
    {
        if (OuyaSDK.IsOUYA ()) {
            OuyaSDK.unregisterGetReceiptsListener (this);
        }
    }

    void Start ()
    {
        _timePassed = 0.0f;
        _gameUnlocked = false;
        _initialFetchStarted = false;

        if (OuyaSDK.IsOUYA ()) {
            _complete = false;
        } else {
            _complete = true;
        }
    }

    void Update ()
    {
        // Waits for the SDK's IAP initialisation and fetches just once; nothing here retries after
        // a failure.
        if (OuyaSDK.IsOUYA () && !_initialFetchStarted && OuyaSDK.isIAPInitComplete()) {
            _initialFetchStarted = true;
            FetchReceipts ();
        }

        // prevent infinite wait because SDK never returns, manually time out
        if (!complete) {
            _timePassed += Time.deltaTime;
            // Example: with a timeout of 10, waiting stops on the first unfinished frame where
            // accumulated time reaches 10 seconds; a timeout of zero or less gives up on the first
            // unfinished frame.
            if (_timePassed >= timeout) {
                Debug.LogError ("FetchReceipts failed after manual timeout");
                _timedOut = true;
            }
        }
    }
    
    void FetchReceipts()
    {
        // Clears earlier outcomes so that complete reflects only this request.
        _error = false;
        _cancelled = false;
        _timedOut = false;
        try {
            Debug.Log ("FetchReceipts starting");
            OuyaSDK.requestReceiptList ();
        }
        catch {
            Debug.Log ("FetchReceipts failed");
            _error = true;
        }
    }
    
    public void OuyaGetReceiptsOnSuccess (List<OuyaSDK.Receipt> receipts)
    {
        Debug.Log ("OuyaGetReceiptsOnSuccess " + receipts.Count + " ----------------------------------------------- ");

        foreach (OuyaSDK.Receipt receipt in receipts) {
            Debug.Log("receipt.identifier: " + receipt.identifier);

            Debug.Log("receipt: " + receipt);

            if (receipt.identifier == gameUnlockProductID) {
                _gameUnlocked = true;
            }
        }

        Debug.Log ("OuyaGetReceiptsOnSuccess _gameUnlocked: " + _gameUnlocked + " ----------------------------------");

        _error = false;
        _cancelled = false;
        _timedOut = false;
        _complete = true;
    }
    
    public void OuyaGetReceiptsOnFailure (int errorCode, string errorMessage)
    {
        Debug.LogError ("OuyaGetReceiptsOnFailure: (" + errorCode + ") " + errorMessage);
        _error = true;
    }
    
    public void OuyaGetReceiptsOnCancel ()
    {
        Debug.LogError ("OuyaGetReceiptsOnCancel");
        _cancelled = true;
    }
}
