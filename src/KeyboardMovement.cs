using UnityEngine;

public class KeyboardMovement : MonoBehaviour
{
    // move in horizontal or vertical axes, or both
    public bool horizontal;
    public bool vertical;

    // acceleration
    public float acceleration;
    
    // stopping rate
    public float friction;
    
    // natural top speed
    public float topSpeed;

    float _speedX;
    float _speedY;

    void Reset()
    {
        horizontal = true;
        vertical = true;
        acceleration = 0.02f;
        friction = 0.04f;
        topSpeed = 0.1f;
    }

    void Start()
    {
        _speedX = 0.0f;
        _speedY = 0.0f;
    }

    void Update()
    {
        if (transform == null) {
            return;
        }

        // process the left stick of the active device
        if (vertical) {
            _speedY = adjustSpeed (_speedY, InControl.InputManager.ActiveDevice.LeftStickY);
        }
        if (horizontal) {
            _speedX = adjustSpeed (_speedX, InControl.InputManager.ActiveDevice.LeftStickX);
        }

        // if we didn't account for mixing different effects, it might be up to twice the speed...
        if (_speedX != 0.0f || _speedY != 0.0f) { 
            // LockedGameFadeToPause lowers this scaler to 0 during its fade, which freezes the
            // player.
            float scale = GameState.Instance.gameSpeedScaler;
            transform.position = new Vector3(_speedX * scale + transform.position.x, _speedY * scale + transform.position.y, transform.position.z); 
        }
    }

    /// <summary>
    /// Returns the next speed for one axis. Stick input accelerates it, friction brakes it only
    /// while the stick is centred, and the result is clamped to ±topSpeed.
    /// </summary>
    float adjustSpeed(float speed, float accelerationScale)
    {
        // Speed is a distance per frame. With the Reset defaults, full stick adds 0.02 a frame and
        // reaches topSpeed 0.1 after five frames. On release it goes 0.1, 0.06, 0.02, 0 and stops
        // in three frames.
        speed += acceleration * accelerationScale;
        // Friction applies only when the stick reads exactly zero. Any deflection skips it, even a
        // deflection against the motion.
        bool nullAcceleration = (accelerationScale == 0.0f);
        
        // if no force is being applied...
        if (nullAcceleration) {
            if (speed > 0.0f) {
                // slow down vertical speed towards zero, occasionally nearing zero don't go past it
                speed -= friction;
                if (speed < 0.0f) {
                    speed = 0.0f;
                }
            } else {
                // slow down vertical speed towards zero, occasionally nearing zero don't go past it
                speed += friction;
                if (speed > 0.0f) {
                    speed = 0.0f;
                }
            }
        }
        
        if (speed > topSpeed) {
            speed = topSpeed;
        }
        if (speed < -topSpeed) {
            speed = -topSpeed;
        }
        return speed;
    }
}
