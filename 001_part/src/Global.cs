using UnityEngine;

/// <summary>
/// The game's shared objects and helpers.
/// </summary>
public class Global
{
    /// <summary>
    /// host:port of the game's web server chosen at start (the first of the server list that answers).
    /// </summary>
    public static string mBestIP;

    public static string GetBestIP()
    {
        return mBestIP;
    }
}
