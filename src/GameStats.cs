/// <summary>
/// The game's records and settings, shared by every scene. SaveStorage saves them to and loads them
/// from the save file.
/// </summary>
public static class GameStats
{
    public static int wins;
    public static int losses;
    // 0 or below means no reaction is recorded yet.
    public static float bestReaction;
    public static float bestClash;
    public static bool postProcessing;
    public static bool audio;
    public static bool fullscreen;
}
