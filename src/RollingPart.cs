/*
 * Spins the assigned transform about its local Z axis every frame, ignoring the game's time scale.
 */
using UnityEngine;

public class RollingPart : MonoBehaviour
{
    public Transform rollingPart;
    public float speed = 10;

    void Start()
    {
        
    }

    void Update()
    {
        if (rollingPart == null)
            return;
        // Vector3.back makes the rotation negative about Z; unscaled delta time keeps it spinning
        // even when time scale is zero.
        rollingPart.localEulerAngles += Vector3.back * speed * Time.unscaledDeltaTime;
    }
}
