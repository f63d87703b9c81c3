/*
 * Clamps this object's x and y position to a rectangle in LateUpdate, after the frame's Update
 * movement, and leaves z untouched.
 */
using UnityEngine;

public class MovementLimit : MonoBehaviour
{
    public float leftLimit;
    public float rightLimit;
    public float topLimit;
    public float bottomLimit;
    
    void Reset ()
    {
        leftLimit = -5.5f;
        rightLimit = 5.5f;
        topLimit = 5.5f;
        bottomLimit = -5.5f;
    }
    
    void LateUpdate()
    {
        if (transform == null) {
            return;
        }
        
        // clamp the position of whatever
        Vector3 position = transform.position;
        // The limits aren't checked against each other: if leftLimit exceeds rightLimit, the right
        // check runs last and x always ends at rightLimit.
        if (position.x < leftLimit) {
            position.x = leftLimit;
        }
        if (position.x > rightLimit) {
            position.x = rightLimit;
        }
        if (position.y < bottomLimit) {
            position.y = bottomLimit;
        }
        if (position.y > topLimit) {
            position.y = topLimit;
        }
        transform.position = position;
    }
}
