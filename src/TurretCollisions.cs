/*
 * When an object tagged Baddie enters the trigger, tells that alien it hit this turret, may float
 * a random pain message, takes one life from the turret, and resets the fire rate of each active
 * object tagged Turret with the death penalty applied.
 */
using UnityEngine;

public class TurretCollisions : MonoBehaviour
{
    public FloaterController floater;
    public string[] painMessages;
    public float fireRatePenaltyOnDeath;

    TurretState _turretState;

    void Reset()
    {
        // Empty entries are picked like any other, so some hits spawn a floater with blank text.
        painMessages = new string[] {"Bah!", string.Empty, "Grrr", string.Empty, "<annoyed grunt>", string.Empty, "Ya bam!"};
    }

    void Start()
    {
        _turretState = GetComponent<TurretState> ();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Baddie") {
            HitAlien (collider.gameObject);
        }
    }

    public void HitAlien(GameObject alien)
    {
        AlienCollisions alienCollisions = alien.GetComponent<AlienCollisions> ();
        alienCollisions.HitTurret (gameObject);

        EmitPainFloater();

        // die
        _turretState.Die ();

        // tell each turret to slow their fire rate down when one of them dies
        GameObject[] turretObjs = GameObject.FindGameObjectsWithTag ("Turret");
        foreach (GameObject turretObj in turretObjs) {
            BulletEmitter gun = turretObj.GetComponent<BulletEmitter>();
            // Example: a fireRatePenaltyOnDeath of 0.25 passes 0.75 to each gun; this runs on
            // every hit, even when lives remain.
            gun.ResetFireRate(1.0f - fireRatePenaltyOnDeath);
        }
    }

    public void EmitPainFloater()
    {
        // pick a random pain message
        if (painMessages != null && painMessages.Length > 0) {
            // The integer Range excludes its maximum, so any index from 0 to Length-1 can be
            // picked.
            int index = Random.Range (0, painMessages.Length);
            EmitFloater (painMessages [index]);
        }
    }

    private void EmitFloater(string text)
    {
        if (floater != null) {
            FloaterController clone = (FloaterController)Instantiate (floater, transform.position, Quaternion.identity);
            clone.text = text;
        }
    }
}
