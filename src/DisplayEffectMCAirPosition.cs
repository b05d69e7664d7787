using UnityEngine;

/// <summary>
/// An animation on a map object of its own (mObj, in the characters' layer) at a tile, which it draws on each tick.
/// DisplayEffectHallFire never starts its fires, so it plays from TheInit.
/// </summary>
public class DisplayEffectMCAirPosition : DisplayEffectMC
{
    public DisplayPixesObject mObj;

    public void Display_EffectMCAirPosition(Eff param, int resID)
    {
        this.Display_EffectMC(param, resID);
    }

    public override void TheInit()
    {
        base.TheInit();
        mObj = new GameObject("AirPosition").AddComponent<DisplayPixesObject>();
        mObj.transform.SetParent(DisplayMap.mLayerMid.transform, false);
        mObj.mEffect = new GameObject("Effect").AddComponent<tk2dSprite>();
        mObj.mEffect.transform.SetParent(mObj.transform, false);
        mObj.set_position(mParam.paramX, mParam.paramY);
        mPlayFlag = true;
    }

    public override void TheUpdate()
    {
        base.TheUpdate();
        mObj.render();
        Draw(mObj, 0, 0);
    }

    public override void DestroyTheEnd()
    {
        if (mObj != null)
        {
            Object.Destroy(mObj.gameObject);
        }
        base.DestroyTheEnd();
    }
}
