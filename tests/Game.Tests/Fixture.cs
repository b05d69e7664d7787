using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServerStub;
using InterPacket;
using InterSource;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared set-up: a fresh engine, the web stand-in over www, a free port for "no server here".</summary>
public abstract class Fixture : IDisposable
{
    public static readonly string Repo = FindRepo();
    static WebServer sWeb;

    protected readonly string Temp = Directory.CreateTempSubdirectory("game").FullName;

    protected Fixture()
    {
        Engine.Reset();
        AndroidJavaObject.ClearAll();
        Application.streamingAssetsPath = Temp;
        Application.persistentDataPath = Temp;
        Application.dataPath = Temp;
        Global.mBestIP = null;
        if (Global.mInterClient != null) Global.mInterClient.Closed();
        Global.mInterClient = null;
    }

    public virtual void Dispose()
    {
        if (Server != null)
        {
            Global.mInterClient.Closed();
            Server.Stop();
        }
        Engine.Reset();
    }

    static string FindRepo()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>host:port of the web stand-in serving www.</summary>
    protected static string Web
    {
        get
        {
            if (sWeb == null)
            {
                sWeb = new WebServer(Path.Combine(Repo, "www"));
                sWeb.Start(0);
            }
            return "127.0.0.1:" + sWeb.Port;
        }
    }

    /// <summary>host:port where nothing listens.</summary>
    protected static string DeadAddress()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return "127.0.0.1:" + port;
    }

    protected static T Spawn<T>(string name = "obj") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>The game server stand-in StartGame connects the game to.</summary>
    protected TcpGameServer Server;

    /// <summary>Starts the game (GameMain) against the web stand-in and the game server stand-in, connected.</summary>
    protected void StartGame()
    {
        Server = new TcpGameServer();
        Server.Start(0);
        File.WriteAllText(Path.Combine(Temp, "serverlist.txt"), Web + " " + Server.Port);
        Spawn<GameMain>("GameMain");
        Assert.True(RunUntil(() => Global.mInterClient != null) && Server.WaitClient());
    }

    protected void Send(InterMsgId cmd, params object[] fields)
    {
        Server.Send((int)cmd, fields);
    }

    /// <summary>How many requests with this id and these fields the server has got.</summary>
    protected int Count(InterMsgId cmd, params object[] fields)
    {
        byte[] body = TcpGameServer.Encode(fields);
        lock (Server) return Server.Received.Count(f => f.Cmd == (int)cmd && f.Body.SequenceEqual(body));
    }

    /// <summary>Runs frames (up to 12 s of game time) until the request has come.</summary>
    protected bool Sent(InterMsgId cmd, params object[] fields)
    {
        return RunUntil(() => Count(cmd, fields) > 0, 600);
    }

    /// <summary>An item definition as the server sends it; waits until the client has it.</summary>
    protected void Def(int id, string name, int quality = 1, int power = 0, int dc = 0, int dcMax = 0, int hp = 0, int doAction = 0, int subType = 0)
    {
        Send(InterMsgId.ID_CMD_ITEM_DESP, id, name, quality, 5000, power, 0, 0, 0, 0, dc, dcMax, 0, 0, 0, 0, 0, 0, hp, 0, subType, id, 0, doAction, 0, 0, 0, 0, "");
        Assert.True(RunUntil(() => { lock (Global.mInterClient.mItemDesp2) return Global.mInterClient.mItemDesp2.ContainsKey(id); }));
    }

    /// <summary>Records what reaches the UI root by message: the alerts and the messages between panels.</summary>
    protected class UiLog : MonoBehaviour
    {
        public List<string> Alerts = new List<string>();
        public List<Msgparam> Messages = new List<Msgparam>();

        void Alert(string text) { Alerts.Add(text); }

        void uiToui(object msg) { Messages.Add((Msgparam)msg); }

        public bool Got(int type, object param) { return Messages.Exists(m => m.msgType == type && Equals(m.param, param)); }
    }

    /// <summary>Runs the action and returns what it wrote to the error stream, where the engine stand-in logs exceptions.</summary>
    protected static string Errors(System.Action action)
    {
        StringWriter err = new StringWriter();
        TextWriter old = Console.Error;
        Console.SetError(err);
        try { action(); }
        finally { Console.SetError(old); }
        return err.ToString();
    }

    protected static bool RunUntil(Func<bool> condition, int maxFrames = 2500)
    {
        return Engine.RunUntil(condition, 0.02f, maxFrames);
    }
}
