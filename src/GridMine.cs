using UnityEngine;

public class GridMine : MonoBehaviour
{
    public BulletController bulletType;
    public float fuse;                      // time before it explodes
    public float shrapnelVelocity;          // initial speed of the shrapnel
    public AudioClip explodeSound;

    float _timer;
    bool _exploded;

    void Reset()
    {
        shrapnelVelocity = 3.0f;
        fuse = 5.0f;
        bulletType = null;
    }

    void Start()
    {
        // With the Reset default fuse of 5, the mine goes off five seconds after Start.
        _timer = fuse;
    }

    void Update()
    {
        _timer -= Time.deltaTime;
        if (_timer <= 0.0f) {
            Boom();
        }
    }

    /// <summary>
    /// Any collision sets the mine off early, whatever it hit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        Boom ();
    }

    /// <summary>
    /// Fires eight shrapnel bullets, plays the sound and removes the mine. Later calls do nothing.
    /// </summary>
    public void Boom()
    {
        // Destroy acts at the end of the frame, so the fuse and a collision may both call this.
        if (_exploded) {
            return;
        }
        _exploded = true;

        // Send the shrapnel! 8 of them! pew! pew! pew!
        Fire (1.0f, 0.0f);//E
        // Diagonals are passed as (±1, ±1), a direction of length √2 (about 1.41) rather than 1.
        Fire (1.0f, 1.0f);//NE
        Fire (0.0f, 1.0f);//N
        Fire (-1.0f, 1.0f);//NW
        Fire (-1.0f, 0.0f);//W
        Fire (-1.0f, -1.0f);//SW
        Fire (0.0f, -1.0f);//S
        Fire (1.0f, -1.0f);//SE

        if (explodeSound != null) {
            // The sound plays on the GameController object, because this object is destroyed
            // straight after.
            GameObject obj = GameObject.Find ("GameController");
            obj.audio.PlayOneShot (explodeSound);
        }

        // Tidy up.
        GameObject.Destroy (gameObject);
    }

    void Fire(float directionX, float directionY)
    {
        // spawn the shrapnel
        Transform clone = PoolManager.Pools["bullets"].Spawn(bulletType.transform, transform.position, Quaternion.identity);

        // and tell it how to move
        BulletController movement = clone.GetComponent<BulletController> ();
        movement.direction.x = directionX;
        movement.direction.y = directionY;
        movement.direction.z = 0.0f;
        movement.velocity = shrapnelVelocity;
    }
}
