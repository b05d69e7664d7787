using UnityEngine;

/// <summary>
/// An animation on a map tile, drawn on a pooled attack-effect object by its DisplayEffectMapFly. Alone it takes the
/// object itself at (paramX, paramY) and gives it back at the end; with isAddEffect cleared the caller supplies it
/// (DisplayEffectFireWall's cells).
/// </summary>
public class DisplayEffectMCPosition : DisplayEffectMC
{
    public int mForHuoqiang;
    public bool isAddEffect = true;

    public void Display_EffectMCPosition(Eff param, int resID)
    {
        this.Display_EffectMC(param, resID);
    }

    public override void TheInit()
    {
        base.TheInit();
        if (!isAddEffect)
        {
            return;
        }
        GameObject obj = GameMsgReceive.AttackEffectGetPoor();
        obj.transform.parent = Global.mGameReceive.transform;
        obj.transform.localPosition = new Vector3(mParam.paramX * 48, -mParam.paramY * 32, -200);
        DisplayEffectMapFly map = obj.GetComponent<DisplayEffectMapFly>();
        map._MCPosition = this;
        map.startPos = obj.transform.localPosition;
        EffectObj = obj.GetComponent<tk2dSprite>();
    }

    public override void DestroyTheEnd()
    {
        if (isAddEffect && EffectObj != null)
        {
            EffectObj.gameObject.SetActive(false);
            GameMsgReceive.AttackEffetAddPoor(EffectObj.gameObject);
            EffectObj = null;
        }
        base.DestroyTheEnd();
    }
}
