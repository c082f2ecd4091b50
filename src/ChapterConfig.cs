using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle levels of a chapter, in order.
/// </summary>
public class ChapterConfig : ScriptableObject
{
    public List<LevelConfig> levels = new List<LevelConfig>();

    /// <summary>
    /// Takes the 1-based level number: level 1 is build scene 3.
    /// </summary>
    public LevelConfig GetLevelConfig(int level)
    {
        return levels[level - 1];
    }
}
