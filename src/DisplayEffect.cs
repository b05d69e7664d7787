using UnityEngine;

/// <summary>
/// A skill effect: DisplayEffectFactory builds it and calls TheInit; start plays it, and the map ticks it each frame
/// (DisplayMap.mPlayingEffects) until it completes, then calls DestroyTheEnd once. The caller keeps no reference.
/// </summary>
public class DisplayEffect
{
    public Eff mParam;
    public bool mPlayFlag;
    public System.Action complete;

    public DisplayEffect()
    {
    }

    public void Display_Effect(Eff param)
    {
        mParam = param;
    }

    public virtual void TheInit()
    {
    }

    public virtual void TheUpdate()
    {
    }

    public virtual void start()
    {
        // A blank effect (no parameters) has nothing to play.
        if (mParam == null)
        {
            return;
        }
        mPlayFlag = true;
        DisplayMap.mPlayingEffects.Add(this);
    }

    public virtual void DestroyTheEnd()
    {
        mPlayFlag = false;
        DisplayMap.mPlayingEffects.Remove(this);
    }

    /// <summary>
    /// Stops the effect, hides the sprite it was drawn on and tells whoever waits for it.
    /// </summary>
    public void dispatchComplete(tk2dSprite obj)
    {
        mPlayFlag = false;
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }
        if (complete != null)
        {
            complete();
        }
    }

    public static DisplayObjectPlayer FindPlayer(uint id)
    {
        return DisplayMap.mLayerMid == null ? null : DisplayMap.mLayerMid.find_object(id) as DisplayObjectPlayer;
    }
}
