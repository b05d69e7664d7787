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

    /// <summary>
    /// Where the panels' asset bundles are (the Smelter's tabs, the activity windows).
    /// </summary>
    public static string ASSERT_PATH
    {
        get { return Application.streamingAssetsPath + "/android/"; }
    }

    /// <summary>
    /// The atlas of the item frames and marks the panels put on their sprites; set by the start.
    /// </summary>
    public static UIAtlas ItemAtlas;

    /// <summary>
    /// The click of opening or closing a panel, played by the UI root.
    /// </summary>
    public static void OpenCloseSound()
    {
        mUIReceive.GetComponent<AudioSource>().Play();
    }

    // PENDING issue 4 (skills): replaced by its members when they land on main.
    public static NetLoaderMaster netload = new NetLoaderMaster();
    public static TextureFormat TextureFormatMode = TextureFormat.RGBA32;
    public static System.Collections.Generic.List<string> mAlerts = new System.Collections.Generic.List<string>();
    public static void Alert(string msg) { mAlerts.Add(msg); }
    public static Texture2D byte2texture(byte[] data) { Texture2D t = new Texture2D(2, 2); return data != null && t.LoadImage(data) ? t : null; }
    public static System.Xml.XmlNode SelectNodeFromXmlDocument(System.Xml.XmlDocument doc, string name) { return doc.SelectSingleNode("//" + name); }
    public static Texture TextAssetToTexture(string path) { return byte2texture(Resources.Load<TextAsset>(path).bytes); }
}
