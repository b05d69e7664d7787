using InterMsg;
using UnityEngine;

/// <summary>
/// The game's shared objects and helpers.
/// </summary>
public class Global
{
    public static InterClient mInterClient;

    /// <summary>
    /// The UI root object (carries UIMsgReceive).
    /// </summary>
    public static GameObject mUIReceive;

    public static UIMsgReceive uiMsgReceive;

    /// <summary>
    /// The game-side root object "Game" (carries GameMsgReceive).
    /// </summary>
    public static GameObject mGameReceive;

    /// <summary>
    /// host:port of the game's web server chosen at start (the first of the server list that answers).
    /// </summary>
    public static string mBestIP;

    public static string GetBestIP()
    {
        return mBestIP;
    }
}
