/*
 * Loads every episode's level data from the LevelData text resource once, on first use, as nested
 * JSON lists, and indexes it by episode and then by level.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class LevelDataLoader
{
    public static readonly LevelDataLoader Instance = new LevelDataLoader();

    List<List<LevelData>> episodes;

    // episode from 1, index from 0
    public LevelData getLevelData(int episode, int index)
    {
        if (episodes == null)
            episodes = JsonConvert.DeserializeObject<List<List<LevelData>>>(Resources.Load<TextAsset>("LevelData").text);
        return episodes[episode - 1][index];
    }
}
