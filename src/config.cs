/// <summary>
/// The build's settings.
/// </summary>
public class config
{
    /// <summary>
    /// The variant of the game's texts (alternative skill names, no rerolling tab).
    /// </summary>
    public static bool SongShen = false;
}
