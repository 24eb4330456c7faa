/*
 * Plays sound and music only when their flags are on, while stopping always works, and turns
 * one-based level numbers into indexes: level 3 reads index 2.
 */
using UnityEngine;

public static class Methods
{
    public static bool isSoundEnabled;
    public static bool isMusicEnabled;

    public static void playSound(AudioSource source) { if (isSoundEnabled) source.Play(); }
    public static void playMusic(AudioSource source) { if (isMusicEnabled) source.Play(); }
    public static void stopMusic(AudioSource source) { source.Stop(); }

    public static LevelData loadAndGetLevelData(int episode, int level)
    {
        return LevelDataLoader.Instance.getLevelData(episode, level - 1);
    }
}
