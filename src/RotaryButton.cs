using System.Collections;
using UnityEngine;

/// <summary>
/// One slot of the skill wheel. ButtonID is the skill (ButtonType 0) or item type id on it, 0 when
/// empty; an item slot uses the bag item at ItemPos.
/// </summary>
public class RotaryButton : MonoBehaviour
{
    public UITexture Maskbg;
    public UISprite CDMask;
    public GameObject ActiveMark;
    public int ButtonID;
    public int ButtonType;
    public int ItemPos;
    public int IconID;

    float mCDTime;
    float mCDLeft;

    /// <summary>
    /// While the skill panel waits for a slot (RotaryContrillers.mSelectSkill), a tap puts that
    /// skill here.
    /// </summary>
    public void OnClick()
    {
        RotaryContrillers rotary = GetComponentInParent<RotaryContrillers>();
        if (rotary.mSelectSkill != 0)
        {
            rotary.SetSkill(rotary.ButtonTrans.IndexOf(this), rotary.mSelectSkill);
            rotary.mSelectSkill = 0;
        }
    }

    /// <summary>
    /// cd and save are passed as -1 and false by every caller.
    /// </summary>
    public void SetButton(int typeId, int buttonType, int itemPos, int iconId, int cd, bool save)
    {
        ButtonID = typeId;
        ButtonType = buttonType;
        ItemPos = itemPos;
        IconID = iconId;
        Maskbg.mainTexture = null;
        UpdateIcon();
    }

    /// <summary>
    /// Shows the slot's icon again, for a skill whose suit activation changed.
    /// </summary>
    public IEnumerator skillIdBeChanged()
    {
        yield return null;
        Maskbg.mainTexture = null;
        UpdateIcon();
    }

    /// <summary>
    /// Puts the skill's or item's icon on the slot once it is downloaded (netload type 3330).
    /// </summary>
    public void UpdateIcon()
    {
        if (ButtonID == 0 || Maskbg.mainTexture != null)
        {
            return;
        }
        string url = ButtonType == 0 ? "data/s/skill" + ButtonID + ".jpg" : "data/i/" + ToolsID2String.tran(IconID) + ".png";
        byte[] data = Global.netload.LoadData(url, 3330);
        if (data != null)
        {
            Maskbg.mainTexture = Global.byte2texture(data);
        }
    }

    /// <summary>
    /// Shows the cooldown: the mask shrinks from full to empty over the given seconds (none for 0).
    /// </summary>
    public void ShowCD(int seconds)
    {
        mCDTime = mCDLeft = seconds;
        CDMask.fillAmount = 1;
        CDMask.gameObject.SetActive(seconds > 0);
    }

    void Update()
    {
        if (mCDLeft > 0)
        {
            mCDLeft -= Time.deltaTime;
            CDMask.fillAmount = Mathf.Max(0, mCDLeft / mCDTime);
            if (mCDLeft <= 0)
            {
                CDMask.gameObject.SetActive(false);
            }
        }
    }
}
