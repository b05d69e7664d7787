using UnityEngine;

/// <summary>
/// An animation that flies from where its sprite starts (the caster) to the target: the object paramID, or else the
/// tile (paramX, paramY). It arrives with the last frame shown; the next one completes it.
/// </summary>
public class DisplayEffectMCFlyTarget : DisplayEffectMC
{
    private Vector3 mFrom;

    public void Display_EffectMCFlyTarget(Eff param, int resID)
    {
        this.Display_EffectMC(param, resID);
    }

    public override void TheInit()
    {
        base.TheInit();
        mFrom = EffectObj.transform.localPosition;
        DisplayObjectPlayer player = FindPlayer(mParam.ownerID);
        if (player != null)
        {
            mCurrentDir = player.mPlayer.mCurrentDir;
        }
    }

    public void OnlyFlyDraw()
    {
        if (!mPlayFlag || mAnim == null)
        {
            return;
        }
        Vector3 to = new Vector3(mParam.paramX * 48, -mParam.paramY * 32, 0);
        DisplayPixesObject target = mParam.paramID > 0 ? DisplayMap.mLayerMid.find_object((uint)mParam.paramID) : null;
        if (target != null)
        {
            to = target.transform.localPosition;
        }
        // The tick that draws the last frame (mFrameCount - 1) also completes the flight and hides it, so the last
        // frame shown is mFrameCount - 2: the flight arrives there.
        Vector3 at = Vector3.Lerp(mFrom, to, (float)mCurrentFrame / Mathf.Max(1, mAnim.mFrameCount - 2));
        Draw(null, (int)at.x, (int)at.y);
    }
}
