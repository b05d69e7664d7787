using UnityEngine;

/// <summary>
/// An animation on a character (the caster's, or the one mParam.ownerID names): it joins the character's effects,
/// which draw it on the character's effect sprite, facing its way.
/// </summary>
public class DisplayEffectMCOwner : DisplayEffectMC
{
    private int mStepFrame = -1;

    public void Display_EffectMCOwner(Eff param, int resID)
    {
        this.Display_EffectMC(param, resID);
    }

    public override void TheInit()
    {
        base.TheInit();
        DisplayObjectPlayer player = FindPlayer(mParam.ownerID);
        if (player != null)
        {
            this.mCurrentDir = player.mPlayer.mCurrentDir;
            player.add_effect(this);
        }
    }

    public override void TheUpdate()
    {
        // Both the character and an effect made of stages tick it; it steps once a frame.
        if (mStepFrame == Time.frameCount)
        {
            return;
        }
        mStepFrame = Time.frameCount;
        base.TheUpdate();
    }

    public override void DestroyTheEnd()
    {
        DisplayObjectPlayer player = FindPlayer(mParam.ownerID);
        if (player != null)
        {
            player.remove_effect(this);
        }
        base.DestroyTheEnd();
    }
}
