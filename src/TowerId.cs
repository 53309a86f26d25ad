/// <summary>
/// Identifies the tower being played, EASY or NORMAL.
/// </summary>
public enum TowerId
{
    EASY,
    NORMAL
}
