/*
 * Raises OnGuidedFire for its subscribers when guided fire is pressed; with no subscribers,
 * nothing happens.
 */
using System;

public static class tempEvent
{
    public static event Action OnGuidedFire;

    public static void GuidedFirePressed()
    {
        if (OnGuidedFire != null) OnGuidedFire();
    }
}
