// Stand-in for the iTween plugin: MoveTo/ScaleTo move the target over frames of scaled time, then send "oncomplete"
// (by SendMessage, later, never inside the call) to its target. Keys are matched case-insensitively.
using System.Collections;
using UnityEngine;

public partial class iTween : MonoBehaviour
{
    /// <summary>
    /// The stub interpolates linearly on every tween and ignores "easetype", while the real iTween
    /// eases by that argument and uses easeOutExpo when none is given, so positions mid-tween
    /// differ from the real plugin.
    /// </summary>
    public enum EaseType { linear, easeOutBack }

    Hashtable mArgs;
    bool mScale;
    Vector3 mFrom, mTo;
    float mTime, mDelay, mElapsed;
    bool mLocal;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        // An odd trailing argument is dropped silently here, whereas the real iTween.Hash logs an
        // error for an odd count and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString()] = args[i + 1];
        return h;
    }

    static Hashtable Clean(Hashtable args)
    {
        Hashtable h = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) h[e.Key.ToString()] = e.Value;
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Clean(args), false); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Clean(args), true); }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mArgs = args;
        tween.mScale = scale;
        tween.mLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.mDelay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f;
        object goal = args[scale ? "scale" : "position"];
        tween.mTo = goal is Transform t ? (scale ? t.localScale : t.position) : (Vector3)goal;
    }

    public static void Stop() { foreach (iTween t in FindObjectsOfType<iTween>()) Destroy(t); }

    public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) Destroy(t); }

    Vector3 Current
    {
        get { return mScale ? transform.localScale : mLocal ? transform.localPosition : transform.position; }
        set
        {
            if (mScale) transform.localScale = value;
            else if (mLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Start() { mFrom = Current; }

    void Update()
    {
        // Delay and progress always advance by Time.deltaTime, so a tween stops while
        // Time.timeScale is 0; the stub ignores the "ignoretimescale" argument that the real
        // iTween honours.
        if (mDelay > 0) { mDelay -= Time.deltaTime; return; }
        mElapsed += Time.deltaTime;
        float f = mTime > 0 ? Mathf.Clamp01(mElapsed / mTime) : 1;
        Current = mFrom + (mTo - mFrom) * f;
        if (f < 1) return;
        Destroy(this);
        if (mArgs.ContainsKey("oncomplete"))
        {
            GameObject receiver = mArgs["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage((string)mArgs["oncomplete"], mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }
}
