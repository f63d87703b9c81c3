/*
 * Disables this object's renderer on Awake, if it has one.
 */
using UnityEngine;

public class HideMeshOnStart : MonoBehaviour
{
    void Awake()
    {
        if (renderer) {
            renderer.enabled = false;
        }
    }
}
