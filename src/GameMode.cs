/// <summary>
/// The modes the game can run in, one value at a time.
/// </summary>
public enum GameMode
{
    TITLE,
    ENDRESS,
    STORY,
    TEST,
    NONE
}
