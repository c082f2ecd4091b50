using System;
using System.Collections.Generic;

/// <summary>
/// The saved state of each battle level; levels[0] is level 1 (build scene 3).
/// </summary>
[Serializable]
public class LevelStates
{
    public List<LevelState> levels;

    /// <summary>
    /// Levels past the end of the list have not been reached and so are Locked.
    /// </summary>
    public LevelState GetLevelState(int index)
    {
        if (index < levels.Count)
        {
            return levels[index];
        }
        return LevelState.Locked;
    }

    public int GetClearedNum()
    {
        int cleared = 0;
        foreach (LevelState state in levels)
        {
            if (state == LevelState.Cleared)
            {
                cleared++;
            }
        }
        return cleared;
    }
}
