// Stand-in for NGUI's tweens: they move their value over frames of scaled time and then call their finish callbacks.
using System.Collections.Generic;
using UnityEngine;

public partial class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute() { if (mCallback != null) mCallback(); }

    public static void Set(List<EventDelegate> list, Callback call)
    {
        list.Clear();
        list.Add(new EventDelegate(call));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public abstract partial class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDelayLeft;
    int mDirection = 1;

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public void PlayForward() { Play(true); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        mDelayLeft = delay;
        enabled = true;
    }

    void Update()
    {
        // Always unscaled time; NGUI's ignoreTimeScale switch has no counterpart here.
        float dt = Time.unscaledDeltaTime;
        if (mDelayLeft > 0) { mDelayLeft -= dt; return; }
        mFactor += mDirection * (duration > 0 ? dt / duration : 1);
        bool finished = false;
        if (style == Style.Once && (mFactor >= 1 || mFactor <= 0)) { mFactor = Mathf.Clamp01(mFactor); finished = true; }
        else if (style == Style.Loop && mFactor > 1) mFactor -= 1;
        else if (style == Style.PingPong && (mFactor > 1 || mFactor < 0)) { mFactor = Mathf.Clamp01(mFactor); mDirection = -mDirection; }
        Sample(mFactor, finished);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float factor, bool isFinished);
}

public partial class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void Sample(float factor, bool isFinished) { value = from + (to - from) * factor; }
}

