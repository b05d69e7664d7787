using UnityEngine;

/// <summary>
/// The magic shield (412, or a suit's shield): it plays on a sprite of its own, "MoFaDun", over the caster, looping
/// while the caster's shield holds (DisplayEffectMC.Draw), and marks the shield begun until the skill's cooldown ends
/// (CDTimeManager.SetMoFaDunBegain). The factory keeps no effect for it, so it starts itself.
/// </summary>
public class DisplayEffectMoFaDun : DisplayEffectMCOwner
{
    public void Display_EffectMoFaDun(Eff param, int resID)
    {
        this.Display_EffectMCOwner(param, resID);
    }

    public override void TheInit()
    {
        base.TheInit();
        DisplayObjectPlayer player = FindPlayer(mParam.ownerID);
        if (player == null)
        {
            return;
        }
        if (player.MoFaDunEffect == null)
        {
            player.MoFaDunEffect = new GameObject("MoFaDun");
            player.MoFaDunEffect.transform.SetParent(player.transform, false);
            player.MoFaDunEffect.AddComponent<tk2dSprite>();
        }
        player.MoFaDunEffect.SetActive(true);
        EffectObj = player.MoFaDunEffect.GetComponent<tk2dSprite>();
        player.MoFaDun = this;
        if (mParam.skill_type == 412)
        {
            player.mMofadunbegin = true;
        }
        else
        {
            player.mTaozhuangdunbegin = true;
        }
        start();
    }
}
