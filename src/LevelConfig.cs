using System;

/// <summary>
/// One battle level's settings in a ChapterConfig.
/// </summary>
[Serializable]
public class LevelConfig
{
    /// <summary>
    /// How many levels must be cleared before this level unlocks.
    /// </summary>
    public int unlockCondBosses;
}
