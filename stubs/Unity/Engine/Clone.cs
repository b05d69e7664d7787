// Stand-in for Object.Instantiate: deep-copies an object with its children and components; serialized field values
// are copied and references inside the copied tree remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Clone
    {
        internal static Object Copy(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
                // Each field found here is copied as it stands, whether serialized or not; Unity's
                // Instantiate of such an asset goes through serialization and copies only
                // serialized fields.
                foreach (FieldInfo f in original.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.DeclaringType.Assembly != typeof(Object).Assembly || f.DeclaringType != typeof(Object)) f.SetValue(asset, f.GetValue(original));
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (copy.activeInHierarchy) Engine.HierarchyActivationChanged(copy, true);
            if (original is Component oc) return map[oc];
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name);
            go.mPlaceholder = src.mPlaceholder;
            go.layer = src.layer;
            go.SetActive(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(go);
                go.mComponents.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in src.transform.mChildren)
            {
                if (child.mDestroyed) continue;
                GameObject cc = CopyTree(child.gameObject, map, pairs);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (engine && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            if (to is MonoBehaviour mb) Engine.Track(mb);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) nl.Add(Remap(e, map));
                return nl;
            }
            // Other values pass through unchanged, so class instances and lists of non-Object
            // types are shared between the original and the clone. Unity serializes [Serializable]
            // classes and such lists, so its clone gets its own copies.
            return v;
        }
    }
}
