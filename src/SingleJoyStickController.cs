/*
 * Holds the joystick direction; ResetControls sets it back to zero.
 */
using UnityEngine;

public class SingleJoyStickController : MonoBehaviour
{
    public Vector2 direction;

    public void ResetControls()
    {
        direction = Vector2.zero;
    }
}
