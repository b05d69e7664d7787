/*
 * Turns an Eff request into a playable DisplayEffect. BuildEffect first chooses a class by
 * skill_type; skill types with no case go to RrocessSuitSkill, which chooses a class by the name
 * stored for resID in SkillParam.suitEffectData. Each branch runs the class's Display_* setup and
 * then TheInit in that order, and many branches then start the skill's cooldown through
 * CDTimeManager.Add. The conditions for starting a cooldown differ by branch: some always start
 * one, some only for non-local effects, some only when the owner is DisplayMap.mTarget.mParam, and
 * some never. A null result means no class matched.
 */
using System.Collections.Generic;
/// <summary>
/// 制作效果类
/// </summary>
public class DisplayEffectFactory
{
    private static Dictionary<string, int> pq;
    /// <summary>
    /// 制造一个效果实例
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    public static DisplayEffect BuildEffect(Eff param)
    {
        // With no resource id given, the skill type is used, so skill 602 sent with resID 0 loads
        // its frames from "e/602/..." in DisplayEffectMC.TheInit. RrocessSuitSkill also uses this
        // id as its lookup key.
        if (param.resID <= 0)//若未传入特效资源配置id,则默认直接使用技能id作为id
        {
            param.resID = param.skill_type;
        }
        // The switch tests skill_type, not resID. A request with a listed skill type but a
        // different resID still gets that skill's class, and the class loads the other resource's
        // frames.
        switch (param.skill_type)//此处通过技能类型来选择
        {
            // These nine skill types share one owner-attached animation and start a cooldown only
            // for effects that are not local.
            case 402:
            case 406:
            case 506:
            case 103:
            case 104:
            case 106:
            case 900:
            case 901:
            case 902:
                {
                    DisplayEffectMCOwner mc = new DisplayEffectMCOwner();
                    mc.Display_EffectMCOwner(param, 1);
                    mc.TheInit();
                    if (!param.local)//非本地
                    {
                        // CDTimeManager.Add ends any cooldown already running for this type and
                        // starts a new one. The duration, in seconds, is read from
                        // SkillParam.data. A duration of 0 or less leaves no entry in CDList.
                        CDTimeManager.Add(param.skill_type);
                    }
                    return mc;
                }
            case 602:
                {
                    // A level-up animation starts no cooldown.
                    DisplayEffectLevelUp mc = new DisplayEffectLevelUp();
                    mc.Display_EffectLevelUp(param, 1);
                    mc.TheInit();
                    return mc;
                }
            case 10000:
                {
                    // The last argument here is 0 where most branches pass 1.
                    // DisplayEffectMC.TheInit loads this effect's frames for a single direction,
                    // because its resID is 10000 when it defaults to the skill type.
                    DisplayEffectLaunchedMount mc = new DisplayEffectLaunchedMount();
                    mc.Display_EffectLaunchedMount(param, 0);
                    mc.TheInit();
                    return mc;
                }
            case 412:
                {
                    DisplayEffectMoFaDun mc = new DisplayEffectMoFaDun();
                    mc.Display_EffectMoFaDun(param, 1);
                    mc.TheInit();
                    // Add must come before SetMoFaDunBegain, which binds the owner only when
                    // CDList already holds the type. The bound player has its mMofadunbegin and
                    // mTaozhuangdunbegin flags cleared when the cooldown ends. If the table
                    // duration is 0 or less, nothing is bound.
                    CDTimeManager.Add(param.skill_type);
                    CDTimeManager.SetMoFaDunBegain(param.skill_type, param.ownerID);
                    break;
                }
            case 105:
                {
                    DisplayEffectYeManChongZhuang mc = new DisplayEffectYeManChongZhuang();
                    mc.Display_EffectYeManChongZhuang(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    break;
                }
            case 401:
            case 407:
            case 504:
                // A positive paramID chooses a flight toward a target object; 0 or less chooses a
                // flight toward a map position. Both branches start the cooldown.
                if (param.paramID > 0)
                {
                    DisplayEffectOwnerFlyTarget mc = new DisplayEffectOwnerFlyTarget();
                    mc.Display_EffectOwnerFlyTarget(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
                else
                {
                    DisplayEffectOwnerFlyPosition mc = new DisplayEffectOwnerFlyPosition();
                    mc.Display_EffectOwnerFlyPosition(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case 107://信使技能闪电编
                {
                    DisplayEffectFly mc = new DisplayEffectFly();
                    mc.Display_EffectFly(param);
                    mc.TheInit();
                    // The cooldown starts only for a non-local effect whose owner is
                    // DisplayMap.mTarget.mParam, so other players casting this skill start none
                    // here.
                    if (!param.local && param.ownerID == DisplayMap.mTarget.mParam)
                    {
                        CDTimeManager.Add(param.skill_type);
                    }
                    return mc;
                }
            case 409://信使技能1
                {
                    DisplayEffectFireWall mc = new DisplayEffectFireWall();
                    mc.Display_EffectFireWall(param);
                    mc.TheInit();
                    // Skill 409 starts its cooldown on every cast. A firewall reached through the
                    // suit table starts none.
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case 404:          // 使用万能卷轴
                {
                    // The scroll effect starts no cooldown.
                    DisplayEffectHallFire mc = new DisplayEffectHallFire();
                    mc.Display_EffectHallFire(param);
                    mc.TheInit();
                    return mc;
                }
            case 514:
                {
                    DisplayEffectWaitFlyPosition mc = new DisplayEffectWaitFlyPosition();
                    mc.Display_EffectWaitFlyPosition(param);
                    mc.TheInit();
                    // This flight-to-position effect always starts the cooldown.
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case 410:
                {
                    // This uses the same class as the first group, but the cooldown starts with no
                    // local or owner check.
                    DisplayEffectMCOwner mc = new DisplayEffectMCOwner();
                    mc.Display_EffectMCOwner(param, 1);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case 403:
            case 408:
            case 411:
            case 414:
            case 507:
            case 508:
            case 509:
            case 510:
            case 512:
                {
                    DisplayEffectOwnerPosition mc = new DisplayEffectOwnerPosition();
                    mc.Display_EffectOwnerPosition(param);
                    mc.TheInit();
                    // Of these nine position effects, only 411 starts a cooldown, and only when
                    // its owner is DisplayMap.mTarget.mParam.
                    if (param.skill_type == 411 && param.ownerID == DisplayMap.mTarget.mParam)
                    {
                        CDTimeManager.Add(param.skill_type);
                    }
                    return mc;
                }
            case 405:
                // The same target-or-position choice as 401, but using non-flying classes. Both
                // branches start the cooldown.
                if (param.paramID > 0)
                {
                    DisplayEffectOwnerTarget mc = new DisplayEffectOwnerTarget();
                    mc.Display_EffectOwnerTarget(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
                else
                {
                    DisplayEffectOwnerPosition mc = new DisplayEffectOwnerPosition();
                    mc.Display_EffectOwnerPosition(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case 501:
            case 503:
                {
                    DisplayEffectOwnerTarget mc = new DisplayEffectOwnerTarget();
                    mc.Display_EffectOwnerTarget(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case 600://使用法宝
                // Neither branch of skill 600 starts a cooldown here. The WaitFlyT and WaitFlyP
                // classes do start one when they are reached through the suit table.
                if (param.paramID > 0)
                {
                    DisplayEffectWaitFlyT mc = new DisplayEffectWaitFlyT();
                    mc.Display_EffectWaitFlyT(param);
                    mc.TheInit();
                    return mc;
                }
                else
                {
                    DisplayEffectWaitFlyP mc = new DisplayEffectWaitFlyP();
                    mc.Display_EffectWaitFlyP(param);
                    mc.TheInit();
                    return mc;
                }
            default:
                // Any skill type not listed is tried as a suit effect. A null from there ends at
                // the final return null.
                DisplayEffect sunitEffect = RrocessSuitSkill(param);//对这些特效进行单独处理
                if (sunitEffect != null)
                {
                    return sunitEffect;
                }
                break;
        }
        return null;
    }
    /// <summary>
    /// 制作套装特效
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    private static DisplayEffect RrocessSuitSkill(Eff param)
    {
        // The entry gate is SkillParam.SkillRelations keyed by resID. The class is then chosen by
        // the name string that suitEffectData holds for the same id.
        if (!SkillParam.SkillRelations.ContainsKey(param.resID))
            return null;
        // A name matching none of the cases below gives null.
        switch (SkillParam.suitEffectData[param.resID])///从字典中拿出来
        {
            case "DisplayEffectMCOwner":
                {
                    DisplayEffectMCOwner mc = new DisplayEffectMCOwner();
                    mc.Display_EffectMCOwner(param, 1);
                    mc.TheInit();
                    if (!param.local)//非本地
                    {
                        // A cooldown starts only when all three conditions hold: the effect is not
                        // local, it uses its own skill's resource (skill_type equals resID, as
                        // after the default at the top of BuildEffect), and its owner is
                        // DisplayMap.mTarget.mParam.
                        if (param.skill_type == param.resID && param.ownerID == DisplayMap.mTarget.mParam)
                        {
                            CDTimeManager.Add(param.skill_type);
                        }
                    }
                    return mc;
                }
            case "DisplayEffectLevelUp":
                {
                    DisplayEffectLevelUp mc = new DisplayEffectLevelUp();
                    mc.Display_EffectLevelUp(param, 1);
                    mc.TheInit();
                    return mc;
                }
            case "DisplayEffectLaunchedMount":
                {
                    DisplayEffectLaunchedMount mc = new DisplayEffectLaunchedMount();
                    mc.Display_EffectLaunchedMount(param, 0);
                    mc.TheInit();
                    return mc;
                }
            case "DisplayEffectMoFaDun":
                {
                    DisplayEffectMoFaDun mc = new DisplayEffectMoFaDun();
                    mc.Display_EffectMoFaDun(param, 1);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    CDTimeManager.SetMoFaDunBegain(param.skill_type, param.ownerID);
                    break;
                }
            case "DisplayEffectYeManChongZhuang":
                {
                    DisplayEffectYeManChongZhuang mc = new DisplayEffectYeManChongZhuang();
                    mc.Display_EffectYeManChongZhuang(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    break;
                }
            case "DisplayEffectOwnerFlyTarget":
                {
                    DisplayEffectOwnerFlyTarget mc = new DisplayEffectOwnerFlyTarget();
                    mc.Display_EffectOwnerFlyTarget(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectOwnerFlyPosition":
                {
                    DisplayEffectOwnerFlyPosition mc = new DisplayEffectOwnerFlyPosition();
                    mc.Display_EffectOwnerFlyPosition(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectFly":
                {
                    DisplayEffectFly mc = new DisplayEffectFly();
                    mc.Display_EffectFly(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectFireWall":
                {
                    // A suit firewall starts no cooldown, unlike skill 409 in BuildEffect.
                    DisplayEffectFireWall mc = new DisplayEffectFireWall();
                    mc.Display_EffectFireWall(param);
                    mc.TheInit();
                    return mc;
                }
            case "DisplayEffectHallFire":
                {
                    DisplayEffectHallFire mc = new DisplayEffectHallFire();
                    mc.Display_EffectHallFire(param);
                    mc.TheInit();
                    return mc;
                }
            case "DisplayEffectOwnerPosition":
                {
                    // A suit position effect starts no cooldown, whichever skill_type it has.
                    DisplayEffectOwnerPosition mc = new DisplayEffectOwnerPosition();
                    mc.Display_EffectOwnerPosition(param);
                    mc.TheInit();
                    return mc;
                }
            case "DisplayEffectOwnerTarget":
                {
                    DisplayEffectOwnerTarget mc = new DisplayEffectOwnerTarget();
                    mc.Display_EffectOwnerTarget(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectWaitFlyT":
                {
                    // In the suit path the wait-fly classes start a cooldown, unlike skill 600 in
                    // BuildEffect.
                    DisplayEffectWaitFlyT mc = new DisplayEffectWaitFlyT();
                    mc.Display_EffectWaitFlyT(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectWaitFlyPosition":
                {
                    DisplayEffectWaitFlyPosition mc = new DisplayEffectWaitFlyPosition();
                    mc.Display_EffectWaitFlyPosition(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectWaitFlyP":
                {
                    DisplayEffectWaitFlyP mc = new DisplayEffectWaitFlyP();
                    mc.Display_EffectWaitFlyP(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
            case "DisplayEffectTarget":
                {
                    DisplayEffectTarget mc = new DisplayEffectTarget();
                    mc.Display_EffectTarget(param);
                    mc.TheInit();
                    CDTimeManager.Add(param.skill_type);
                    return mc;
                }
        }
        return null;
    }
}
