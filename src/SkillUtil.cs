/*
 * Static checks on skill IDs against the main character's job, owned skills and loaded definitions
 * in Global.mInterClient.
 */
using UnityEngine;
using InterMsg;

public class SkillUtil
{

    /// <summary>
    /// 100 and 800 match every job. Jobs 100, 101 and 102 accept IDs 101-199, 401-499 and 501-599
    /// respectively, and any other job gets false. Example: job 101 with skill 405 gives true.
    /// </summary>
    public static bool IsMyJobSkill(int skillID)//check my job skill
    {
        if(skillID == 100 || skillID == 800)
            return true;

        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100://maggic
                return skillID > 100 && skillID < 200;
            case 101://wasan
                return skillID > 400 && skillID < 500;
            case 102://assanba
                return skillID > 500 && skillID < 600;
            
        }

        return false;
    }
	
	public static bool IsHasSkill(int skillID)
	{
		return Global.mInterClient.mMainCharacter.mSkills.ContainsKey(skillID);	
	}
	
	public static bool IsUtimateSkill(int skillID)
	{
		 switch(skillID)
        {
            case 106://maggic
            case 414://wasan
            case 514://assanba
                 return true;
			default :
				return false;
        }
	}

    /// <summary>
    /// True when any of 106, 414 or 514, the IDs IsUtimateSkill accepts, is owned.
    /// </summary>
    public static bool HaveUtimateSkill()
    {
        int[] skill_ids = new int[] { 106, 414, 514 };

        foreach (var item in skill_ids)
        {
            if (Global.mInterClient.mMainCharacter.mSkills.ContainsKey(item))
            {
                return true;
            }
        }

        return false;
    }
	
	public static bool IsFirstGetZhudongjineng(int id)
    {
        if (id == 401 || id == 103 || id == 504)
        {
            return true;
        }
        return false;
	}

    /// <summary>
    /// An unknown ID gives false; otherwise the result is true only when the level equals maxLevel
    /// exactly.
    /// </summary>
    public static bool IsMaxLevel(int skillID,int skillLevel)
    {
        if(!Global.mInterClient.mSkillDesp.ContainsKey(skillID))
           return false;
        InterSkillDef skill = Global.mInterClient.mSkillDesp[skillID] as InterSkillDef;
        if (skill.maxLevel == skillLevel)
        {
            return true;
        }

        return false;
    }
}
