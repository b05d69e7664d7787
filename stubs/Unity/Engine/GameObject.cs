// Stand-in for UnityEngine.GameObject: components, activation (OnEnable/OnDisable), Find, SendMessage, placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        readonly Transform mTransform;
        bool mActiveSelf = true;

        /// <summary>True for an object standing in for serialized content (prefab, bundle, scene object): see Placeholder.</summary>
        internal bool mPlaceholder;

        /// <summary>True for a prefab (an asset, not in the scene): it never wakes and Find does not see it.</summary>
        internal bool mAsset;

        /// <summary>
        /// Any int is accepted here. Unity's layer setter accepts only 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.Attach(this);
            mComponents.Add(mTransform);
            Engine.Register(this);
        }

        public Transform transform { get { return mTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && !mDestroyed && !mAsset && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool before = activeInHierarchy;
            mActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.HierarchyActivationChanged(this, after);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // RequireComponent attributes on the type are not honoured here. Unity's AddComponent
            // also adds the components that the type requires.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            mComponents.Add(c);
            if (mPlaceholder)
            {
                Placeholder.FillFields(c);
                c.OnPlaceholder();
            }
            if (c is MonoBehaviour mb) Engine.AddBehaviour(mb);
            return c;
        }

        internal Component GetComponentNoPlaceholder(Type type)
        {
            foreach (Component c in mComponents)
                if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = GetComponentNoPlaceholder(type);
            // Unlike Unity, whose GetComponent never adds anything, a placeholder object here
            // creates and returns the missing component when Placeholder allows that type.
            if (c == null && mPlaceholder && !mDestroyed && Placeholder.CanAdd(type)) c = AddComponent(type);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in mComponents)
                if (c.GetType().Name == type && !c.mDestroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents)
                if (c is T t && !c.mDestroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component found = FindInChildren(typeof(T), includeInactive);
            if (found == null && mPlaceholder && Placeholder.CanAdd(typeof(T))) found = GetComponent(typeof(T));
            return (T)(object)found;
        }

        Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponentNoPlaceholder(type);
            if (c != null) return c;
            foreach (Transform child in transform)
            {
                c = child.gameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform) child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = t.gameObject.GetComponentNoPlaceholder(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>A live object by name, or by path "a/b/c" from a root object.</summary>
        public static GameObject Find(string name)
        {
            // The leading slash is trimmed away, so "/a" finds a live object named "a" at any
            // depth. In Unity, a leading slash limits the search to root objects.
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                if (path.Length == 1) return go;
                if (go.transform.parent != null) continue;
                Transform t = go.transform.Find(string.Join("/", path, 1, path.Length - 1));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        /// <summary>Calls the method of that name, public or not, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in mComponents.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.mDestroyed) continue;
                received |= mb.CallMessage(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }
}
