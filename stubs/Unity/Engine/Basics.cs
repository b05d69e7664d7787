// Stand-in for UnityEngine's small services: Debug (to the console), Application paths (set by the host),
// PlayerPrefs (in memory), attributes, Resources and asset bundles (blank placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public static class Application
    {
        /// <summary>
        /// Empty until the host sets them; in Unity these are read-only properties the engine
        /// fills.
        /// </summary>
        public static string streamingAssetsPath = "";
        public static string persistentDataPath = "";
        public static string dataPath = "";
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, unlike Unity, which keeps values on disk across runs.
        /// </summary>
        static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { sValues[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void DeleteAll() { sValues.Clear(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    public static class Resources
    {
        /// <summary>Serialized content is not shipped: each load is a blank placeholder of that name.</summary>
        public static Object Load(string path) { return Placeholder.Prefab(path); }

        /// <summary>
        /// Never null here, unlike Unity, which gives null for a missing resource.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return Placeholder.Prefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return Placeholder.Prefab(path).GetComponent(type);
            return Placeholder.Make(type, null, path);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Placeholder.Prefab(name); } }

        /// <summary>The bundle at that path; its main asset is a placeholder named after the file.</summary>
        public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = System.IO.Path.GetFileNameWithoutExtension(path) }; }

        /// <summary>
        /// Releases nothing, unlike Unity.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class TextAsset : Object
    {
        public byte[] bytes = new byte[0];
    }
}
