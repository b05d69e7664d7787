// Stand-in for UnityEngine's small services: Debug (to the console), Application paths (set by the host),
// PlayerPrefs (in memory), attributes, Resources and asset bundles (blank placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static bool isDebugBuild = true;
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        public static string streamingAssetsPath = "";
        public static string persistentDataPath = "";
        public static string dataPath = "";
        public static string temporaryCachePath = "";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor;
        public static bool isPlaying = true;
        public static int targetFrameRate = 30;
        public static bool runInBackground;
        public static string loadedLevelName = "";
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void LoadLevel(string name) { loadedLevelName = name; Debug.Log("LoadLevel " + name); }
        public static void LoadLevel(int index) { LoadLevel(index.ToString()); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetFloat(string key, float value) { sValues[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return sValues.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetString(string key, string value) { sValues[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void DeleteKey(string key) { sValues.Remove(key); }
        public static void DeleteAll() { sValues.Clear(); }
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string s) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string s) { } }

    public static class Resources
    {
        /// <summary>Serialized content is not shipped: each load is a blank placeholder of that name.</summary>
        public static Object Load(string path) { return Placeholder.Prefab(path); }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return Placeholder.Prefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return Placeholder.Prefab(path).GetComponent(type);
            return Placeholder.Make(type, null, path);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        public static void UnloadAsset(Object o) { }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Placeholder.Prefab(name); } }

        public static AssetBundle LoadFromMemory(byte[] bytes) { return new AssetBundle(); }

        /// <summary>The bundle at that path; its main asset is a placeholder named after the file.</summary>
        public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = System.IO.Path.GetFileNameWithoutExtension(path) }; }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] bytes) { return new AssetBundleCreateRequest { assetBundle = new AssetBundle() }; }

        public static AssetBundle CreateFromMemoryImmediate(byte[] bytes) { return new AssetBundle(); }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] bytes) { return LoadFromMemoryAsync(bytes); }

        public Object Load(string n) { return Placeholder.Prefab(n); }

        public Object Load(string n, Type t) { return Resources.Load(n, t); }

        public Object LoadAsset(string n) { return Placeholder.Prefab(n); }

        public T LoadAsset<T>(string n) where T : Object { return Resources.Load<T>(n); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle;
    }

    public class TextAsset : Object
    {
        public string text = "";
        public byte[] bytes = new byte[0];
    }
}
