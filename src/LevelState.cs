/// <summary>
/// A battle level's progress, in rising order, so a state is only ever raised.
/// </summary>
public enum LevelState
{
    Locked,
    Unlocked,
    Played,
    Passed,
    Cleared
}
