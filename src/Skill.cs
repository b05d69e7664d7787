using System;
using System.Collections.Generic;
using InterMsg;
using UnityEngine;

/// <summary>
/// The skill panel: a row (skillItem) for each skill of the player's job in the skill table,
/// learned or not; the selected skill can be put on the skill wheel.
/// </summary>
public class Skill : MonoBehaviour
{
    public GameObject ItemPrefab;
    public UIGrid mGrid;
    public UIScrollBar mScroll;
    public UILabel mCurSkillName;
    public UISprite mCurSkillOtherButtonSprite;

    [NonSerialized]
    public List<skillItem> ItemArr = new List<skillItem>();

    [NonSerialized]
    public bool GetData = false;

    SkillDetail mCurSkill;

    RotaryContrillers Rotary
    {
        get { return Global.uiMsgReceive.Rotary; }
    }

    void Start()
    {
        for (int i = 0; i < SkillParam.data.GetLength(0); i++)
        {
            int id = SkillParam.data[i, 0];
            if (!SkillUtil.IsMyJobSkill(id))
            {
                continue;
            }
            SkillDetail detail = new SkillDetail();
            detail.mSkillID = id;
            detail.mSkillName = SkillParam.SkillName.ContainsKey(id.ToString()) ? SkillParam.SkillName[id.ToString()] : id.ToString();
            detail.mSkillType = SkillParam.data[i, 1];
            detail.mNeedLevel = SkillParam.data[i, 3];
            lock (Global.mInterClient.mMainCharacter.mSkills)
            {
                if (Global.mInterClient.mMainCharacter.mSkills.ContainsKey(id))
                {
                    detail.mIsActive = true;
                    detail.mSkillLevel = ((InterSkill)Global.mInterClient.mMainCharacter.mSkills[id]).mLevel;
                    detail.mCurExp = ((InterSkill)Global.mInterClient.mMainCharacter.mSkills[id]).mExp;
                }
            }
            detail.mMaxExp = GetTrain(id, detail.mSkillLevel);

            skillItem item = NGUITools.AddChild(mGrid.gameObject, ItemPrefab).GetComponent<skillItem>();
            item.name = (ItemArr.Count + 1) + "_" + id;
            item.skill = this;
            item._RotaryContrillers = Rotary;
            item.init(detail, transform);
            ItemArr.Add(item);
            Update_SkillIcon("data/s/skill" + id + ".jpg");
        }
        mGrid.Reposition();
        GetData = true;
    }

    /// <summary>
    /// The exp a level needs to go up (L1_train .. L3_train), 0 when the table has none.
    /// </summary>
    int GetTrain(int id, int level)
    {
        if (!Global.mInterClient.mSkillDesp.ContainsKey(id))
        {
            return 0;
        }
        InterSkillDef def = Global.mInterClient.mSkillDesp[id];
        switch (level)
        {
            case 1:
                return def.L1_train;
            case 2:
                return def.L2_train;
            case 3:
                return def.L3_train;
        }
        return 0;
    }

    /// <summary>
    /// The part of the level's exp reached, 0 to 1.
    /// </summary>
    public float get_skill_Exp(int id, int level, int curExp)
    {
        int train = GetTrain(id, level);
        return train == 0 ? 0 : (float)curExp / train;
    }

    /// <summary>
    /// Selects a row; its button equips the skill, or takes it off when it is on the wheel.
    /// </summary>
    public void ClickSkill(Transform item, SkillDetail detail)
    {
        mCurSkill = detail;
        mCurSkillName.text = detail.mSkillName;
        mCurSkillOtherButtonSprite.gameObject.SetActive(detail.mIsActive && detail.mSkillType == 0);
        mCurSkillOtherButtonSprite.spriteName = Rotary.CheckVacancy(detail.mSkillID, false) == 12 ? "xiexia_a" : "zhuangbei_a";
    }

    /// <summary>
    /// The equip button: waits for the wheel slot the player taps next, or takes the skill off.
    /// </summary>
    public void FitOutSkill()
    {
        if (Rotary.CheckVacancy(mCurSkill.mSkillID, false) == 12)
        {
            for (int i = 0; i < Rotary.ButtonTrans.Count; i++)
            {
                if (Rotary.ButtonTrans[i].ButtonID == mCurSkill.mSkillID)
                {
                    Rotary.ButtonTrans[i].SetButton(0, 0, -1, 0, -1, false);
                }
            }
            Rotary.saveSet();
        }
        else
        {
            Rotary.mSelectSkill = mCurSkill.mSkillID;
        }
    }

    /// <summary>
    /// Back to choosing a skill: ends the wait for a slot and shows the selected skill's state.
    /// </summary>
    public void enterSkillSelect()
    {
        Rotary.mSelectSkill = 0;
        ClickSkill(null, mCurSkill);
    }

    public void Update_SkillIcon(string url)
    {
        for (int i = 0; i < ItemArr.Count; i++)
        {
            if (url == "data/s/skill" + ItemArr[i].mSkillDetail.mSkillID + ".jpg")
            {
                byte[] data = Global.netload.LoadData(url, 1282);
                if (data != null)
                {
                    ItemArr[i].spr.mainTexture = Global.byte2texture(data);
                }
            }
        }
    }
}
