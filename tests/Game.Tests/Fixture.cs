using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServerStub;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared set-up: a fresh engine, the web stand-in over 001_part/www, a free port for "no server here".</summary>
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
        Engine.Reset();
    }

    static string FindRepo()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>host:port of the web stand-in serving 001_part/www.</summary>
    protected static string Web
    {
        get
        {
            if (sWeb == null)
            {
                sWeb = new WebServer(Path.Combine(Repo, "001_part/www"));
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

    /// <summary>Starts the game (GameMain) against the web stand-in and the given game server stand-in, connected.</summary>
    protected void StartGame(TcpGameServer server)
    {
        server.Start(0);
        File.WriteAllText(Path.Combine(Temp, "serverlist.txt"), Web + " " + server.Port);
        Spawn<GameMain>("GameMain");
        Assert.True(RunUntil(() => Global.mInterClient != null) && server.WaitClient());
    }

    protected static bool RunUntil(Func<bool> condition, int maxFrames = 2500)
    {
        return Engine.RunUntil(condition, 0.02f, maxFrames);
    }
}
