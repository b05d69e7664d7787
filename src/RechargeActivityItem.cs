using System;
using UnityEngine;

/// <summary>
/// One reward item of a recharge-activity tier: icon, count and quality frame; a click shows its
/// tip.
/// </summary>
public class RechargeActivityItem : MonoBehaviour
{
    public UITexture mItem_Texture;
    public UILabel mNum;
    public UISprite mEffect;
    [NonSerialized]
    public UIMsgReceive _UiMsgReceive;
    [NonSerialized]
    public RechargeActivity _RechargeActivity;
    public int mItemID;
    public int mIconID;
    public bool OpenEffect;
    public string EffectColor = string.Empty;
    public int mEffectID;

    public void Init_ItemNum(string num)
    {
        mNum.text = num;
    }

    void Update()
    {
        mEffect.enabled = OpenEffect;
        mEffect.spriteName = EffectColor;
    }

    void OnClick()
    {
        _RechargeActivity.Click_Item(mItemID, transform);
    }
}
