/*
 * Initialises the HOTween tweening library when this object starts.
 */
using UnityEngine;
using Holoville.HOTween;

public class InitHOTween : MonoBehaviour
{
    void Start ()
    {
        HOTween.Init ();
    }
}
