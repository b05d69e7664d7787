using UnityEngine;

/// <summary>
/// One slot of the skill wheel. ButtonID is the skill type id on it, 0 when empty.
/// </summary>
public class RotaryButton : MonoBehaviour
{
    public UITexture Maskbg;
    public UISprite CDMask;
    public int ButtonID;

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

    public void SetButton(int skillId)
    {
        ButtonID = skillId;
        Maskbg.mainTexture = null;
        UpdateIcon();
    }

    /// <summary>
    /// Puts the skill's icon on the slot once it is downloaded (netload type 3330).
    /// </summary>
    public void UpdateIcon()
    {
        if (ButtonID == 0 || Maskbg.mainTexture != null)
        {
            return;
        }
        byte[] data = Global.netload.LoadData("data/s/skill" + ButtonID + ".jpg", 3330);
        if (data != null)
        {
            Maskbg.mainTexture = Global.byte2texture(data);
        }
    }

    /// <summary>
    /// Shows the cooldown: the mask shrinks from full to empty over the given seconds.
    /// </summary>
    public void ShowCD(int seconds)
    {
        mCDTime = mCDLeft = seconds;
        CDMask.fillAmount = 1;
        CDMask.gameObject.SetActive(true);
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
