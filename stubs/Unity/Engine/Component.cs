// Stand-in for UnityEngine.Component and Behaviour.

namespace UnityEngine
{
    public partial class Component : Object
    {
        GameObject mGameObject;

        internal virtual void Attach(GameObject go)
        {
            mGameObject = go;
        }

        /// <summary>
        /// This is null until Attach runs, as for a component built directly. In Unity, every
        /// component belongs to a GameObject from the moment it exists.
        /// </summary>
        public GameObject gameObject { get { return mGameObject; } }

        public override string name
        {
            get { return mGameObject == null ? base.name : mGameObject.name; }
            set { if (mGameObject == null) base.name = value; else mGameObject.name = value; }
        }

        public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }

        public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
    }

    public partial class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                OnEnabledChanged(value);
            }
        }

        internal virtual void OnEnabledChanged(bool value) { }
    }
}
