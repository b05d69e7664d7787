using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill wheel: its slots (ButtonTrans), which face of the wheel shows (RotaryStatus 1-3) and
/// the slot a skill from the skill panel goes to.
/// </summary>
public class RotaryContrillers : MonoBehaviour
{
    public List<RotaryButton> ButtonTrans = new List<RotaryButton>();

    /// <summary>
    /// The slots' positions, where an activated skill's icon flies to.
    /// </summary>
    public Vector3[] Right_buttonVector3 = new Vector3[12];

    public GameObject Res_AddSkillEffect;

    public int RotaryStatus = 1;

    /// <summary>
    /// The skill waiting for a slot (Skill.FitOutSkill), 0 for none.
    /// </summary>
    [NonSerialized]
    public int mSelectSkill;

    /// <summary>
    /// Puts back the slots saveSet kept: "id|type|item slot|icon" a slot, ','-separated.
    /// </summary>
    void Start()
    {
        string[] slots = PlayerPrefs.GetString("RotarySet", "").Split(',');
        for (int i = 0; i < slots.Length && i < ButtonTrans.Count; i++)
        {
            string[] f = slots[i].Split('|');
            if (f.Length == 4 && f[0] != "0")
            {
                ButtonTrans[i].SetButton(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]), -1, false);
            }
        }
    }

    /// <summary>
    /// Turns the wheel one face: "Up" goes back (2 to 1), "Down" on (3 wraps to 1).
    /// </summary>
    public void rotary(string direct)
    {
        if (direct == "Up")
        {
            RotaryStatus = RotaryStatus == 1 ? 3 : RotaryStatus - 1;
        }
        else
        {
            RotaryStatus = RotaryStatus == 3 ? 1 : RotaryStatus + 1;
        }
        transform.localEulerAngles = new Vector3(0, 0, (RotaryStatus - 1) * 120);
    }

    /// <summary>
    /// The first empty slot for the skill, 12 when the skill already has a slot, -1 when none is
    /// free. reserve keeps the slot for it until its icon arrives there.
    /// </summary>
    public int CheckVacancy(int skillId, bool reserve)
    {
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            if (ButtonTrans[i].ButtonID == skillId)
            {
                return 12;
            }
        }
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            if (ButtonTrans[i].ButtonID == 0)
            {
                if (reserve)
                {
                    ButtonTrans[i].ButtonID = skillId;
                }
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Puts the skill on the slot with a flash flying there from pos.
    /// </summary>
    public void ShowAddSkillEffect(int slot, int skillId, Vector3 pos)
    {
        if (slot < 0 || slot >= ButtonTrans.Count)
        {
            return;
        }
        GameObject effect = NGUITools.AddChild(gameObject, Res_AddSkillEffect);
        effect.transform.position = pos;
        iTween.MoveTo(effect, iTween.Hash("position", ButtonTrans[slot].transform.position, "time", 0.5f));
        Destroy(effect, 0.6f);
        SetSkill(slot, skillId);
    }

    public void SetSkill(int slot, int skillId)
    {
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            if (i != slot && ButtonTrans[i].ButtonID == skillId)
            {
                ButtonTrans[i].SetButton(0, 0, -1, 0, -1, false);
            }
        }
        ButtonTrans[slot].SetButton(skillId, 0, -1, 0, -1, false);
        saveSet();
    }

    public void saveSet()
    {
        string[] ids = new string[ButtonTrans.Count];
        for (int i = 0; i < ids.Length; i++)
        {
            RotaryButton b = ButtonTrans[i];
            ids[i] = b.ButtonID + "|" + b.ButtonType + "|" + b.ItemPos + "|" + b.IconID;
        }
        PlayerPrefs.SetString("RotarySet", string.Join(",", ids));
    }

    public void UpdateButton_Icon()
    {
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            ButtonTrans[i].UpdateIcon();
        }
    }

    /// <summary>
    /// Marks the slots of the skill a suit activates (SkillParam.SkillRelations) while it is active.
    /// </summary>
    public void CheckActive(int skillType)
    {
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            int id = ButtonTrans[i].ButtonID;
            if (id != 0 && (id == skillType || (SkillParam.SkillRelations.ContainsKey(skillType) && SkillParam.SkillRelations[skillType] == id)))
            {
                ButtonTrans[i].ActiveMark.SetActive(SkillParam.activationSKill.Contains(skillType));
            }
        }
    }

    /// <summary>
    /// Shows a skill's cooldown on the slot that holds it.
    /// </summary>
    public void StartCD(int skillId, int seconds)
    {
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            if (ButtonTrans[i].ButtonID == skillId)
            {
                ButtonTrans[i].ShowCD(seconds);
            }
        }
    }
}
