// Stand-in for Unity's serialized content (prefabs, asset bundles, Resources, the scene's objects): a blank placeholder.
// A placeholder object adds on first GetComponent<T>() the component the real prefab carried, returns a placeholder
// child for any Find(name), and fills a component's inspector fields as deserialization would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Placeholder
    {
        const int MaxDepth = 3;
        const int ArrayLength = 5;
        [ThreadStatic] static int sDepth;

        /// <summary>A new placeholder object standing for serialized content of that name.</summary>
        public static GameObject Create(string name)
        {
            GameObject go = new GameObject(name);
            go.mPlaceholder = true;
            return go;
        }

        /// <summary>A placeholder prefab (an asset): Instantiate makes live copies of it.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = Create(name);
            go.mAsset = true;
            return go;
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = Create(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform) && t != typeof(Component);
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        /// <summary>Fills the null inspector fields of a component on a placeholder object.</summary>
        internal static void FillFields(Component c)
        {
            if (sDepth >= MaxDepth) return;
            sDepth++;
            try
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    Type t = f.FieldType;
                    object v = f.GetValue(c);
                    if (t == typeof(string)) { if (v == null) f.SetValue(c, ""); }
                    else if (typeof(Object).IsAssignableFrom(t)) { if (v == null) f.SetValue(c, Make(t, c.gameObject, f.Name)); }
                    else if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
                    {
                        Array a = v == null || ((Array)v).Length == 0 ? Array.CreateInstance(t.GetElementType(), ArrayLength) : (Array)v;
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) == null) a.SetValue(Make(t.GetElementType(), c.gameObject, f.Name + i), i);
                        f.SetValue(c, a);
                    }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))
                    {
                        IList list = (IList)(v ?? Activator.CreateInstance(t));
                        if (list.Count == 0)
                            for (int i = 0; i < ArrayLength; i++) list.Add(Make(t.GetGenericArguments()[0], c.gameObject, f.Name + i));
                        f.SetValue(c, list);
                    }
                }
            }
            finally { sDepth--; }
        }

        /// <summary>A placeholder for a field of that type: a child object, a component on one, or a blank asset.</summary>
        public static Object Make(Type t, GameObject owner, string name)
        {
            if (t == typeof(GameObject)) return Child(owner, name);
            if (t == typeof(Transform)) return Child(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(t))
                return CanAdd(t) ? Child(owner, name).AddComponent(t) : null;
            if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            asset.OnPlaceholder();
            return asset;
        }
    }
}
