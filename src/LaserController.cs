/*
 * Stretches the required LineRenderer between two source transforms every frame, shifted by offset
 * so the line doesn't clash in depth with its sources.
 */
using UnityEngine;

[RequireComponent (typeof(LineRenderer))]
public class LaserController : MonoBehaviour
{
    public Transform sourceA;
    public Transform sourceB;
    // prevent z-clash
    public Vector3 offset;

    void Reset()
    {
        offset = new Vector3(0.0f, 0.0f, -0.1f);
    }

    void Update ()
    {
        LineRenderer line = gameObject.GetComponent<LineRenderer> ();
        // If anything is missing, the frame is skipped and the line keeps its last positions.
        if (line == null || sourceA == null || sourceA.transform == null || sourceB == null || sourceB.transform == null) {
            return;
        }
        
        // update pos
        line.SetPosition(0, offset + sourceA.transform.position);
        line.SetPosition (1, offset + sourceB.transform.position);
    }
}
