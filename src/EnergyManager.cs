/*
 * Energy comes from one saved time: EnergyValue counts the seconds left until full, UseEnergy
 * pushes that time later and FillEnergy sets it to now.
 */
using System;
using UnityEngine;

// Saves only the time at which energy is full again; one point refills every SecondsPerEnergy.
public static class EnergyManager
{
    public const int MaxEnergy = 5;
    const float SecondsPerEnergy = 600;
    const string FullAtKey = "EnergyFullAt";

    public static Action<float> onEnergyUpdate;

    static DateTime FullAt
    {
        // An unset key parses as tick 0, a moment long past, so a new player starts with full
        // energy.
        get { return new DateTime(long.Parse(PlayerPrefs.GetString(FullAtKey, "0"))); }
        set { PlayerPrefs.SetString(FullAtKey, value.Ticks.ToString()); }
    }

    static float Remaining { get { return Math.Max(0, (float)(FullAt - DateTime.UtcNow).TotalSeconds); } }

    /// <summary>
    /// With 900 seconds left, ceil(1.5) = 2, so energy is 5 - 2 = 3.
    /// </summary>
    public static int EnergyValue { get { return MaxEnergy - (int)Math.Ceiling(Remaining / SecondsPerEnergy); } }
    public static float EnergyPercentage { get { return EnergyValue / (float)MaxEnergy; } }
    /// <summary>
    /// With 900 seconds left, the next point arrives in 300 seconds.
    /// </summary>
    public static float TimeTillNextEnergy { get { return Remaining % SecondsPerEnergy; } }

    public static bool HasEnoughEnergyToPlay() { return EnergyValue >= 1; }

    public static void UseEnergy()
    {
        DateTime now = DateTime.UtcNow;
        // The count starts from the later of now and FullAt, so spending at full energy starts
        // from now, while spending during a refill stacks: full at now + 300 becomes now + 900.
        FullAt = (FullAt > now ? FullAt : now).AddSeconds(SecondsPerEnergy);
    }

    public static void FillEnergy() { FullAt = DateTime.UtcNow; }
}
