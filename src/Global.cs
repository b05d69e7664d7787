using System.Collections.Generic;
using System.IO;
using System.Xml;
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
    /// The bitmap font of the NPC dialog buttons' hints; set by the start.
    /// </summary>
    public static UIFont mFont14;

    /// <summary>
    /// The click of opening or closing a panel, played by the UI root.
    /// </summary>
    public static void OpenCloseSound()
    {
        mUIReceive.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Downloads files from the web server into the cache (a component on the start's object).
    /// </summary>
    public static NetLoaderMaster netload;

    public static TextureFormat TextureFormatMode = TextureFormat.RGBA32;

    /// <summary>
    /// The writable folder the downloads are cached under (no trailing '/').
    /// </summary>
    public static string APP_Path { get { return Application.persistentDataPath; } }

    public static byte[] ReadBytes(string path)
    {
        return File.ReadAllBytes(path);
    }

    public static void WriteBytes(string path, byte[] bytes)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
    }

    /// <summary>
    /// The texture of PNG or JPG bytes; null if they are no image.
    /// </summary>
    public static Texture2D byte2texture(byte[] bytes)
    {
        Texture2D texture = new Texture2D(4, 4, TextureFormatMode, false);
        return texture.LoadImage(bytes) ? texture : null;
    }

    public static Texture2D TextAssetToTexture(string path)
    {
        TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        return asset == null ? null : byte2texture(asset.bytes);
    }

    public static string[] SplitString(string text, char separator)
    {
        return text.Split(separator);
    }

    public static XmlNode SelectNodeFromXmlDocument(XmlDocument doc, string name)
    {
        return doc.SelectSingleNode("//" + name);
    }

    /// <summary>
    /// Shows a text to the player: logged, and shown by the UI root (UIMsgReceive.Alert, on the toast panel).
    /// </summary>
    public static void Alert(string text)
    {
        Debug.Log("Alert: " + text);
        mUIReceive.SendMessage("Alert", text, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The names of the functions the server has opened to the player.
    /// </summary>
    public static List<string> mFunctionOpen = new List<string>();

    public static void AddFunctionOpen(string name)
    {
        if (!mFunctionOpen.Contains(name))
        {
            mFunctionOpen.Add(name);
        }
    }
}
