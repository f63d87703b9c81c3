/*
 * Removes its own object at start when the persistent receipt checker reports the game as
 * unlocked.
 */
using UnityEngine;

public class DestroyIfGameUnlocked : MonoBehaviour
{
    void Start()
    {
        GameObject persistObj = GameObject.FindGameObjectWithTag ("Persistent");
        OuyaReceipts receipts = persistObj.GetComponent<OuyaReceipts> ();
        if (receipts.gameUnlocked) {
            Destroy(gameObject);
        }
    }
}
