// The host's part: points the engine's paths at the repository, sets the phone's answers, creates the first object
// carrying the game's start component and runs frames (30 a second) for the given number of seconds (default 10).
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "Game.csproj"))) repo = Path.GetDirectoryName(repo);
        Application.streamingAssetsPath = Path.Combine(repo, "StreamingAssets");
        Application.dataPath = repo;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
        Directory.CreateDirectory(Application.persistentDataPath);

        // The phone names the update feed; the web stand-in serves it from www.
        AndroidJavaObject.SetAnswer("com.brivania.library.SupportClass", "A_GetUpdateUrl", "http://127.0.0.1:8080/update.xml");

        new GameObject("GameMain").AddComponent<GameMain>();

        int frames = (int)((args.Length > 0 ? float.Parse(args[0]) : 10f) * 30);
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame(1f / 30);
            Thread.Sleep(33);
        }
        foreach (string call in AndroidJavaObject.Calls) Debug.Log("phone: " + call);
    }
}
