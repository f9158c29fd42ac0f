/// <summary>
/// The level that LevelToLoad picks and LoadLevel loads from the PlayWait scene.
/// </summary>
public static class NextLevelManager
{
    public static string name;
}
