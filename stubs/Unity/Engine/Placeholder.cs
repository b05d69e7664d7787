// Stand-in for Unity's serialized content (prefabs, asset bundles, Resources, the scene's objects): a blank placeholder.
// A placeholder object adds on first GetComponent<T>() the component the real prefab carried, returns a placeholder
// child for any Find(name), and fills a component's inspector fields as deserialization would, laid out as the game's
// layout data says (the resource "layout.txt" of the assembly that declares the field, built from the top-level layout.txt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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
                foreach (FieldInfo f in SerializedFields(c.GetType())) Fill(c, f);
            }
            finally { sDepth--; }
        }

        /// <summary>Fills one inspector field and returns its value.</summary>
        static object Fill(Component c, FieldInfo f)
        {
            Type t = f.FieldType;
            object v = f.GetValue(c);
            string[] layout = Layout(f);
            string number = After(layout, "=");
            if (number != null) v = Convert.ChangeType(number, t, CultureInfo.InvariantCulture);
            else if (t == typeof(string)) { if (v == null) v = ""; }
            else if (typeof(Object).IsAssignableFrom(t)) { if (v == null) v = MakeFor(t, c, f.Name, layout); }
            else if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()) && !PastLimit(t.GetElementType()))
            {
                Array a = v == null || ((Array)v).Length == 0 ? Array.CreateInstance(t.GetElementType(), ArrayLength) : (Array)v;
                for (int i = 0; i < a.Length; i++)
                    if (a.GetValue(i) == null) a.SetValue(MakeFor(t.GetElementType(), c, f.Name + i, layout), i);
                v = a;
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0])
                && !PastLimit(t.GetGenericArguments()[0]))
            {
                IList list = (IList)(v ?? Activator.CreateInstance(t));
                if (list.Count == 0)
                    for (int i = 0; i < ArrayLength; i++) list.Add(MakeFor(t.GetGenericArguments()[0], c, f.Name + i, layout));
                v = list;
            }
            f.SetValue(c, v);
            return v;
        }

        static bool IsScript(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Object).Assembly; }

        /// <summary>A blank copy of a script made past the depth limit would run with empty fields: none is made.</summary>
        static bool PastLimit(Type t) { return sDepth >= MaxDepth && IsScript(t); }

        /// <summary>The placeholder for a field of component c, laid out as the layout says (hidden, a prefab, under
        /// another field's object). In a prefab, a reference to a script that an ancestor carries is that ancestor.</summary>
        static Object MakeFor(Type t, Component c, string name, string[] layout)
        {
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return Make(t, c.gameObject, name);
            if (IsScript(t))
                for (Transform p = c.transform.parent; p != null; p = p.parent)
                {
                    Component a = p.gameObject.GetComponentNoPlaceholder(t);
                    if (a != null) return a;
                }
            if (PastLimit(t) || !OnObject(t)) return null;
            GameObject go;
            if (Array.IndexOf(layout, "prefab") > 0) go = Prefab(name);
            else
            {
                string under = After(layout, "in");
                object owner = under == null ? c.gameObject : Fill(c, c.GetType().GetField(under, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                go = Child(owner as GameObject ?? ((Component)owner).gameObject, name);
            }
            if (Array.IndexOf(layout, "hidden") > 0) go.SetActive(false);
            return On(go, t);
        }

        /// <summary>Whether the placeholder for that type is an object: the object, its transform or a component added to it.</summary>
        static bool OnObject(Type t) { return t == typeof(GameObject) || t == typeof(Transform) || CanAdd(t); }

        static Object On(GameObject go, Type t)
        {
            if (t == typeof(GameObject)) return go;
            return t == typeof(Transform) ? go.transform : go.AddComponent(t);
        }

        static readonly Dictionary<Assembly, Dictionary<string, string[]>> sLayouts = new Dictionary<Assembly, Dictionary<string, string[]>>();

        /// <summary>The layout's line for a field ("Class.field" and what holds for it), or an empty one.</summary>
        static string[] Layout(FieldInfo f)
        {
            Dictionary<string, string[]> layout;
            if (!sLayouts.TryGetValue(f.DeclaringType.Assembly, out layout))
            {
                sLayouts[f.DeclaringType.Assembly] = layout = new Dictionary<string, string[]>();
                Stream s = f.DeclaringType.Assembly.GetManifestResourceStream("layout.txt");
                if (s != null)
                    using (StreamReader r = new StreamReader(s))
                        for (string line = r.ReadLine(); line != null; line = r.ReadLine())
                        {
                            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (words.Length > 1 && !line.StartsWith("#")) layout[words[0]] = words;
                        }
            }
            string[] found;
            return layout.TryGetValue(f.DeclaringType.Name + "." + f.Name, out found) ? found : new string[0];
        }

        static string After(string[] words, string key)
        {
            int i = Array.IndexOf(words, key);
            return i > 0 && i + 1 < words.Length ? words[i + 1] : null;
        }

        /// <summary>A placeholder for a field of that type: a child object, a component on one, or a blank asset.</summary>
        public static Object Make(Type t, GameObject owner, string name)
        {
            if (OnObject(t)) return On(Child(owner, name), t);
            if (typeof(Component).IsAssignableFrom(t)) return null;
            if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            Object asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            asset.OnPlaceholder();
            return asset;
        }
    }
}
