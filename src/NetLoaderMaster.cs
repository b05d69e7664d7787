using System.Collections;
using System.Collections.Generic;
using System.IO;
using InterSource;
using UnityEngine;

/// <summary>
/// Downloads files (icons) from the game's web server into the cache under Global.APP_Path; the UI root is told
/// through "dataLoadOk" when one is there.
/// </summary>
public class NetLoaderMaster : MonoBehaviour
{
    /// <summary>
    /// Set when the skill loader has the effect data (e.vda) in place.
    /// </summary>
    public bool mLoadOk = false;

    private HashSet<string> mLoading = new HashSet<string>();

    public void loadok()
    {
        mLoadOk = true;
    }

    /// <summary>
    /// The cached bytes of url (relative to the web server's root), or null after starting its download.
    /// </summary>
    public byte[] LoadData(string url, int type)
    {
        string path = Global.APP_Path + "/cache/" + url;
        if (File.Exists(path))
            return Global.ReadBytes(path);
        if (mLoading.Add(url))
            StartCoroutine(Download(url, type, path));
        return null;
    }

    IEnumerator Download(string url, int type, string path)
    {
        // an icon asked for at launch (the wheel's saved slots) waits until a server is chosen
        while (Global.GetBestIP() == null)
        {
            yield return null;
        }
        WWW www = new WWW("http://" + Global.GetBestIP() + "/" + url);
        yield return www;
        mLoading.Remove(url);
        if (www.error != null)
        {
            Debug.Log(www.error + "\nURL = " + url);
            yield break;
        }
        Global.WriteBytes(path, www.bytes);
        NetData data = new NetData();
        data.type = type;
        data.url = url;
        Global.mUIReceive.SendMessage("dataLoadOk", data, SendMessageOptions.DontRequireReceiver);
    }
}
