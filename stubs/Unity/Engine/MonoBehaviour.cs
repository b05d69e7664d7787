// Stand-in for UnityEngine.MonoBehaviour: the message methods found by reflection, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mEnabledCalled;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        internal readonly List<Engine.InvokeEntry> mInvokes = new List<Engine.InvokeEntry>();

        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (args < 0 || m.GetParameters().Length == args)) return m;
            return null;
        }

        /// <summary>Calls a message method (no argument) if this behaviour has it; an IEnumerator result runs as a coroutine.</summary>
        internal void CallLifecycle(string method)
        {
            MethodInfo m = FindMethod(GetType(), method, 0);
            if (m == null) return;
            object r = Engine.Guard(() => m.Invoke(this, null), this, method);
            if (r is IEnumerator e) StartCoroutine(e);
        }

        internal bool CallMessage(string method, object value)
        {
            MethodInfo m = FindMethod(GetType(), method, -1);
            if (m == null) return false;
            int n = m.GetParameters().Length;
            if (n > 1) return false;
            object r = Engine.Guard(() => m.Invoke(this, n == 0 ? null : new object[] { value }), this, method);
            if (r is IEnumerator e) StartCoroutine(e);
            return true;
        }

        internal override void OnEnabledChanged(bool value)
        {
            if (!gameObject.activeInHierarchy || !mAwoken) return;
            if (value) { mEnabledCalled = true; CallLifecycle("OnEnable"); }
            else if (mEnabledCalled) { mEnabledCalled = false; CallLifecycle("OnDisable"); }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine gives null here without a message. Unity throws a
            // NullReferenceException for it.
            if (routine == null) return null;
            if (mDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, null);
            mCoroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName, -1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            Coroutine c = StartCoroutine(e);
            if (c != null) c.mMethodName = methodName;
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in mCoroutines.ToArray())
                if (c.mMethodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in mCoroutines.ToArray()) c.Stop();
        }

        public void Invoke(string methodName, float time) { mInvokes.Add(new Engine.InvokeEntry(methodName, Time.time + time, -1)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            mInvokes.Add(new Engine.InvokeEntry(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke() { mInvokes.Clear(); }

        public void CancelInvoke(string methodName) { mInvokes.RemoveAll(i => i.Method == methodName); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// isDone starts true and nothing changes it here, so a yielded AsyncOperation resumes on
        /// the next frame. Unity's isDone is read-only and follows the real operation.
        /// </summary>
        public bool isDone = true;
    }

    /// <summary>A running coroutine: a stack of enumerators, resumed by the frame loop when its wait is over.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour mOwner;
        internal string mMethodName;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        Func<bool> mWait;
        int mWaitFrame;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            mOwner = owner;
            mMethodName = methodName;
            mStack.Push(routine);
        }

        internal void Stop()
        {
            mDone = true;
            mOwner.mCoroutines.Remove(this);
        }

        internal bool Ready { get { return !mDone && mWaitFrame < Time.frameCount && (mWait == null || mWait()); } }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal void Step()
        {
            mWait = null;
            while (!mDone)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (mDone) return;
                if (!more)
                {
                    mStack.Pop();
                    if (mStack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                mWaitFrame = Time.frameCount;
                if (y is IEnumerator nested) { mStack.Push(nested); continue; }
                if (y is WaitForSeconds w) { float until = Time.time + w.mSeconds; mWait = () => Time.time >= until; }
                else if (y is WWW www) mWait = () => www.isDone;
                else if (y is Coroutine c) mWait = () => c.mDone;
                else if (y is AsyncOperation op) mWait = () => op.isDone;
                return;
            }
        }
    }
}
