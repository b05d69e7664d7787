/*
 * At launch, builds the UI and game roots from Resources prefabs and forwards every server notice
 * to the UI's interToui. Start then reads the server list and probes each web host with
 * TryAllUrls. When a host answers, the game port paired with that host in the list is used to
 * connect, and the skill tables load after that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InterMsg;
using UnityEngine;

/// <summary>
/// The game's start component: creates the scene's root objects and does what the game does at launch.
/// </summary>
public class GameMain : MonoBehaviour
{
    public string mChannelId = "default";

    Dictionary<string, int> mGamePorts = new Dictionary<string, int>();
    /// <summary>
    /// Kept so OnDestroy can remove the same delegate; a new lambda there would not match this one.
    /// </summary>
    Action<int, object> mToUI;

    void Awake()
    {
        // the scene's roots come from their prefabs
        Global.mUIReceive = (GameObject)Instantiate(Resources.Load("UI Root"));
        Global.mUIReceive.name = "UI Root";
        Global.uiMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
        // server notices reach the UI through interToui
        UIMsgReceive ui = Global.uiMsgReceive;
        mToUI = (type, arg) => ui.interToui(new InterSource.Msgparam { msgType = type, param = arg });
        InterClientEvent.AddListener(mToUI);
        Global.netload = gameObject.AddComponent<NetLoaderMaster>();
        Global.mGameReceive = (GameObject)Instantiate(Resources.Load("Game"));
        Global.mGameReceive.name = "Game";
        Global.mGameReceive.GetComponent<GameMsgReceive>();
        Global.mGameReceive.GetComponent<XmlDataParse>();
        new GameObject("AF_Recieve").AddComponent<Recieve>();
        Global.ItemAtlas = Resources.Load<UIAtlas>("ItemAtlas");
        Global.mFont14 = Resources.Load<UIFont>("Font14");
    }

    void OnDestroy()
    {
        InterClientEvent.RemoveListener(mToUI);
    }

    void Start()
    {
        // Each line of the server list: <web host:port> <game port>
        List<string> urls = new List<string>();
        foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "serverlist.txt")))
        {
            string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                continue;
            // A repeated host keeps the last port but adds its URL again.
            mGamePorts[parts[0]] = int.Parse(parts[1]);
            urls.Add("http://" + parts[0] + "/");
        }
        new TryAllUrls(this, urls.ToArray(), null, OnServerFound, OnNoServer).Connect();

        SDKApi.update(this, mChannelId);
    }

    void OnServerFound(WWW www)
    {
        Uri uri = new Uri(www.url);
        Global.mBestIP = uri.Authority;
        Debug.Log("server chosen: " + Global.mBestIP);

        Global.mInterClient = new InterClient();
        // The port is looked up by the answering URL's authority, so it must match the list's
        // first column. Skills load only after a successful connect.
        if (Global.mInterClient.Connect(uri.Host, mGamePorts[uri.Authority]))
        {
            SkillParam.Init();
            new SkillDefLoader().BeginLoadSkillJson(this, OnSkillsLoaded, Global.netload);
        }
    }

    void OnSkillsLoaded()
    {
        Debug.Log("skill tables loaded: " + Global.mInterClient.mSkillDesp.Count + " skills");
    }

    void OnNoServer(List<WWW> failed)
    {
        Debug.LogError("no server answers (" + failed.Count + " tried)");
    }
}
