/*
 * On Start, loads the scene named by the static Target, so Target must be set before this scene
 * loads.
 */
using UnityEngine;

public class SwitchScreenScript : MonoBehaviour
{
    public static string Target;

    void Start()
    {
        Application.LoadLevel(Target);
    }
}
