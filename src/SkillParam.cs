/*
 * Holds static skill tables shared across the client. SkillDefLoader fills data, SkillRelations,
 * suitEffectData, skillAdvance and part of SkillName. SuitSkillAnime reads data and shares
 * ButtonPos and the activation list. Init adds built-in skill names, with variants chosen by
 * config.SongShen, and the helpers classify or reverse-map skill IDs.
 */
using System.Collections.Generic;
using UnityEngine;


public class SkillParam
{
    /// <summary>
    /// One row per Skilldata.json entry with seven columns; null until that table is parsed.
    /// </summary>
    public static int[,] data;
	public static Dictionary<string, string> SkillName = new Dictionary<string, string>();
    /// <summary>
    /// Guards Init, since Dictionary.Add throws on a key already present and a second run would
    /// fail.
    /// </summary>
    private static bool Initflag = false;

    public static Dictionary<int, int> SkillRelations = new Dictionary<int, int>();
    public static Dictionary<int, string> suitEffectData = new Dictionary<int, string>();
    public static Dictionary<int, string[]> skillAdvance = new Dictionary<int, string[]>();

    public static List<int> activationSKill = new List<int>();
	public static Vector3 StrongSkillTargetPos;
    public static Queue<int> activationTips = new Queue<int>();
    public static List<SuitSkillAnime> activationSuitAnime = new List<SuitSkillAnime>();

    public static bool IsShowSkillTip = false;

    /// <summary>
    /// Slot index from RotaryContrillers.CheckVacancy. SuitSkillAnime treats -1 and 12 as special
    /// values with no slot to fill.
    /// </summary>
    public static int ButtonPos = 0;
    public static  int mCur = 0;

    public static void Init()
    {
        if(Initflag)
            return;

        Initflag = true;

		//自动拾取
		SkillName.Add("800","自动拾取");
		//剑士 
		SkillName.Add("100","普通攻击");
        // config.SongShen picks alternate names for 102, 103 and 107, and for 503 below.
        if (config.SongShen)
        {
            SkillName.Add("102","斩月攻击");
            SkillName.Add("103", "斩月冲刺");
            SkillName.Add("107", "逐日剑气");
        }
        else
        {
            SkillName.Add("102", "斩月攻杀");
            SkillName.Add("103", "斩月刺杀");
            SkillName.Add("107", "逐日杀戮");
        }

		SkillName.Add("101","初级剑法");		
		SkillName.Add("104","弧月剑法");
		SkillName.Add("105","野蛮突袭");
		SkillName.Add("106","烈火斩");
		
		//法师
		SkillName.Add("401","小炎球术");
		SkillName.Add("402","天元拒");
		SkillName.Add("403","诱惑之光");
		SkillName.Add("404","地狱火");
		SkillName.Add("405","怒雷天噬");
		SkillName.Add("406","魔力穿梭");
		SkillName.Add("407","大火球");
		SkillName.Add("408","炎球爆裂");
		SkillName.Add("409","烈焰火网");
		SkillName.Add("410","黑狱激光");
		SkillName.Add("411","镇狱狂雷");
		SkillName.Add("412","灵力护盾");
		SkillName.Add("413","圣言术");
		SkillName.Add("414","大冰咆哮");
		
		//弓手
		SkillName.Add("501","小圣疗术"); 
		SkillName.Add("502","念力无限"); 
        if (config.SongShen)
        {
            SkillName.Add("503", "施蛊术");  
        }
        else
        {
            SkillName.Add("503", "蛊毒术");  
        }

		SkillName.Add("504","乾坤火符");  
		SkillName.Add("505","多元召唤"); 
		SkillName.Add("506","隐形遁");   
		SkillName.Add("507","群体隐形遁");  
		SkillName.Add("508","乾坤魔御术");			
		SkillName.Add("509","乾坤防御术");
		SkillName.Add("510","心灵启示");
		SkillName.Add("511","困魔咒");
		SkillName.Add("512","群体圣疗术");
		SkillName.Add("513","无极召唤");
        SkillName.Add("514","群体施蛊术");


        //合体技能
        SkillName.Add("900","雷光火雨");
        SkillName.Add("901","开天辟地");
        SkillName.Add("902","玄冰穿刺");
        
	}
	
	/// <summary>
	/// Same three IDs as SkillUtil.IsUtimateSkill.
	/// </summary>
	public static bool isUltimate(int skill_id)
	{
		if(skill_id == 106 || skill_id == 414 || skill_id == 514)
		{
			return true;
		}
		
		return false;
	}
	
	public static bool isNormalAttackOrPick(int skill_id)
	{
		if(skill_id == 100 || skill_id == 800)
		{
			return true;
		}
		
		return false;
	}

    //-根据激活技能的交换好，寻找旧技能的技能id-//
    public static int FindSkillRelation(int oldSkillID)
    {
        // Reverse lookup: returns the first key whose value equals oldSkillID, or -1. Example:
        // with {405: 401}, passing 401 gives 405. If several keys share that value, which one
        // comes back depends on dictionary enumeration order.
        if(SkillRelations.ContainsValue(oldSkillID))
        {
            foreach (int key in SkillRelations.Keys)
            {
                if (SkillRelations[key] == oldSkillID)
                {
                    return key;
                }
            }
        }
        return -1;
    }
}
