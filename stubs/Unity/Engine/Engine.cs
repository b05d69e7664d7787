// Stand-in for Unity's player loop. Engine.RunFrame(deltaTime) is the one call that is not Unity's own: the host
// (example/) and the tests call it to run one frame (Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, Destroy).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> sDestroy = new List<KeyValuePair<Object, float>>();

        internal sealed class InvokeEntry
        {
            public readonly string Method;
            public float Due;
            public readonly float Repeat;
            public InvokeEntry(string method, float due, float repeat) { Method = method; Due = due; Repeat = repeat; }
        }

        internal static void Register(GameObject go) { sObjects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in sObjects.ToArray())
                if (!go.mDestroyed) yield return go;
        }

        internal static object Guard(Func<object> call, MonoBehaviour owner, string method)
        {
            try { return call(); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            sBehaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Track(MonoBehaviour mb) { sBehaviours.Add(mb); }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                mb.CallLifecycle("Awake");
            }
            if (mb.enabled && !mb.mEnabledCalled && !mb.mDestroyed && mb.gameObject.activeInHierarchy)
            {
                mb.mEnabledCalled = true;
                mb.CallLifecycle("OnEnable");
            }
        }

        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go, list);
            foreach (MonoBehaviour mb in list)
            {
                if (mb.mDestroyed) continue;
                if (active) Wake(mb);
                else
                {
                    mb.StopAllCoroutines();
                    if (mb.mEnabledCalled)
                    {
                        mb.mEnabledCalled = false;
                        mb.CallLifecycle("OnDisable");
                    }
                }
            }
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.mComponents)
                if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform child in go.transform.mChildren.ToArray())
                if (child.gameObject.activeSelf) Collect(child.gameObject, list);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            sDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) HierarchyActivationChanged(go, false);
                foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.mChildren.Remove(go.transform);
                go.OnDestroyed();
                sObjects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored here without a message. Unity refuses it and
                // logs an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && mb.mEnabledCalled)
                {
                    mb.mEnabledCalled = false;
                    mb.CallLifecycle("OnDisable");
                }
                DestroyComponent(c);
                c.gameObject.mComponents.Remove(c);
            }
            else obj.OnDestroyed();
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (mb.mAwoken) mb.CallLifecycle("OnDestroy");
                sBehaviours.Remove(mb);
            }
            c.OnDestroyed();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.mDestroyed && mb.enabled && mb.mAwoken && mb.gameObject.activeInHierarchy; }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
                if (Runs(mb) && mb.mStarted) mb.CallLifecycle(method);
        }

        /// <summary>Runs one frame of the player loop with the given (unscaled) delta time in seconds.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
                if (Runs(mb) && !mb.mStarted)
                {
                    mb.mStarted = true;
                    mb.CallLifecycle("Start");
                }
            // FixedUpdate runs exactly once per frame, with the frame's delta time. Unity runs it
            // zero or more times per frame at a fixed time step, and there deltaTime reads as the
            // fixed step.
            Each("FixedUpdate");
            Each("Update");
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (mb.mDestroyed) continue;
                foreach (Coroutine c in mb.mCoroutines.ToArray())
                    if (c.Ready) c.Step();
                foreach (InvokeEntry i in mb.mInvokes.ToArray())
                {
                    if (i.Due > Time.time) continue;
                    if (i.Repeat > 0) i.Due += i.Repeat;
                    else mb.mInvokes.Remove(i);
                    // A method that is not found is skipped here without a message. Unity logs an
                    // error that the invoked method couldn't be called.
                    mb.CallMessage(i.Method, null);
                }
            }
            Each("LateUpdate");
            foreach (KeyValuePair<Object, float> d in sDestroy.ToArray())
                if (d.Value <= Time.time)
                {
                    sDestroy.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        /// <summary>Runs frames of the given delta time (2 ms of real time apart, for the network) until the condition
        /// holds or the frame limit is reached.</summary>
        public static bool RunUntil(Func<bool> condition, float deltaTime = 0.02f, int maxFrames = 2500)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame(deltaTime);
                System.Threading.Thread.Sleep(2);
            }
            return condition();
        }

        /// <summary>Destroys every object and resets the clock and the settings kept in memory (tests start from here).</summary>
        public static void Reset()
        {
            foreach (GameObject go in sObjects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            sObjects.Clear();
            sBehaviours.Clear();
            sDestroy.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Neither deltaTime nor time is capped here, so one long frame advances the clock by
            // all of it. Unity limits the step to Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            timeScale = 1f;
        }
    }
}
