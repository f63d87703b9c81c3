/*
 * Counts a turret's remaining lives. When the last one is lost, it plays the death effects,
 * shrinks the turret, stops its gun, asks GameState to check for game end, and turns off its
 * BoxCollider.
 */
using UnityEngine;

public class TurretState : MonoBehaviour
{
    public int life;
    public ParticleSystem deathFlourish;
    public AudioClip deathRattle;

    int _lifeLeft;

    public bool alive { get { return _lifeLeft > 0; } }

    void Reset()
    {
        life = 1;
    }

    void Start()
    {
        _lifeLeft = life;
    }

    public void Die()
    {
        // Hits after death are ignored, so Death runs at most once; a life of zero or less means
        // Die never triggers it.
        if (_lifeLeft > 0) {
            _lifeLeft--;
            if (_lifeLeft == 0) {
                Death ();
            }
        }
    }

    void Death()
    {
        if (deathFlourish != null) {
            Instantiate (deathFlourish, transform.position, Quaternion.identity);
        }

        if (deathRattle != null) {
            GameObject obj = GameObject.Find ("GameController");
            obj.audio.PlayOneShot (deathRattle);
        }

        Shrink ();
        StopGun ();

        // tell game controller, so the deathspring is disabled
        GameObject controller = GameObject.FindGameObjectWithTag ("GameController");
        GameState state = controller.GetComponent<GameState> ();
        state.CheckGameEnd ();

        // layers with an alien make this safe again
        BoxCollider collider = GetComponent<BoxCollider> ();
        collider.enabled = false;
    }

    void Shrink()
    {
        Vector3 scale = transform.localScale;
        // Sets an absolute half scale, not half of the current scale.
        scale.x = scale.y = scale.z = 0.5f;
        transform.localScale = scale;
    }

    void StopGun()
    {
        BulletEmitter gun = GetComponent<BulletEmitter> ();
        gun.safetyOn = true;
    }
}
