/*
 * Health works the same way as EnergyManager, from one saved time; FillHealth sets that time to
 * now.
 */
using System;
using UnityEngine;

// Saves only the time at which health is full again; one point refills every SecondsPerHealth.
public static class HealthManager
{
    public const int MaxHealth = 100;
    const float SecondsPerHealth = 36;
    const string FullAtKey = "HealthFullAt";

    static DateTime FullAt
    {
        // An unset key parses as tick 0, so health starts full.
        get { return new DateTime(long.Parse(PlayerPrefs.GetString(FullAtKey, "0"))); }
        set { PlayerPrefs.SetString(FullAtKey, value.Ticks.ToString()); }
    }

    public static float RemainingSeconds { get { return Math.Max(0, (float)(FullAt - DateTime.UtcNow).TotalSeconds); } }
    /// <summary>
    /// With 90 seconds left, ceil(2.5) = 3, so health is 100 - 3 = 97.
    /// </summary>
    public static int HealthValue { get { return MaxHealth - (int)Math.Ceiling(RemainingSeconds / SecondsPerHealth); } }
    public static float HealthPercentage { get { return HealthValue / (float)MaxHealth; } }

    public static void FillHealth() { FullAt = DateTime.UtcNow; }
}
