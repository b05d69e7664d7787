// Stand-in for UnityEngine.Object: names, destroyed-as-null comparisons, Destroy at the end of the frame, Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Object
    {
        static int sNextId;
        readonly int mId = ++sNextId;
        string mName = "";
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value ?? ""; }
        }

        /// <summary>
        /// Gives only the short type name, such as "Cube (GameObject)", where Unity prints the full
        /// name, such as "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }

        public override int GetHashCode() { return mId; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        internal virtual void OnDestroyed() { mDestroyed = true; }

        /// <summary>Called on a component or asset made as a placeholder, after its fields are filled: a plugin part fills
        /// what its prefab would carry that the fields do not say.</summary>
        internal virtual void OnPlaceholder() { }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone.Copy(original, parent); }

        public static Object Instantiate(Object original) { return Clone.Copy(original, null); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (typeof(T) == typeof(GameObject)) return go as T;
                T c = go.GetComponentNoPlaceholder(typeof(T)) as T;
                if (c != null && go.activeInHierarchy) return c;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.mComponents)
                        if (c is T t) list.Add(t);
            return list.ToArray();
        }
    }
}
