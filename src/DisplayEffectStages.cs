using System.Collections.Generic;

/// <summary>
/// An effect played as a row of stages (the caster's cast, a wait, a flight, a hit on the target or on a tile): the
/// first is set up with the effect, each next one when the one before completes, and the last one completes the
/// effect. Every started stage is also released by the map when it is done.
/// </summary>
public class DisplayEffectStages : DisplayEffect
{
    public List<DisplayEffect> mStages = new List<DisplayEffect>();

    protected void Display_EffectStages(Eff param, params DisplayEffect[] stages)
    {
        Display_Effect(param);
        mStages.AddRange(stages);
        for (int i = 0; i < stages.Length; i++)
        {
            DisplayEffect next = i + 1 < stages.Length ? stages[i + 1] : null;
            stages[i].complete = () =>
            {
                if (next == null)
                {
                    dispatchComplete(null);
                }
                else
                {
                    Init(next);
                    next.start();
                }
            };
        }
    }

    public override void TheInit()
    {
        Init(mStages[0]);
    }

    public override void start()
    {
        mStages[0].start();
        base.start();
    }

    public override void TheUpdate()
    {
        // DisplayEffectMC declares its own TheInit and TheUpdate, so its stages are called through their type; a
        // flight ticks itself once started.
        foreach (DisplayEffect stage in mStages)
        {
            DisplayEffectMC mc = stage as DisplayEffectMC;
            if (mc != null)
            {
                mc.TheUpdate();
            }
        }
    }

    public override void DestroyTheEnd()
    {
        foreach (DisplayEffect stage in mStages)
        {
            if (stage.mPlayFlag)
            {
                stage.DestroyTheEnd();
            }
        }
        base.DestroyTheEnd();
    }

    static void Init(DisplayEffect stage)
    {
        DisplayEffectMC mc = stage as DisplayEffectMC;
        if (mc != null)
        {
            mc.TheInit();
        }
        else
        {
            stage.TheInit();
        }
    }

    /// <summary>
    /// The cast animation on the caster.
    /// </summary>
    protected static DisplayEffectMCOwner Owner(Eff param)
    {
        DisplayEffectMCOwner mc = new DisplayEffectMCOwner();
        mc.Display_EffectMCOwner(param, 1);
        return mc;
    }

    /// <summary>
    /// The hit animation on the target object paramID.
    /// </summary>
    protected static DisplayEffectMCOwner OnTarget(Eff param)
    {
        Eff target = param.Clone();
        target.ownerID = (uint)param.paramID;
        DisplayEffectMCOwner mc = new DisplayEffectMCOwner();
        mc.Display_EffectMCOwner(target, 2);
        return mc;
    }

    /// <summary>
    /// The hit animation on the tile (paramX, paramY).
    /// </summary>
    protected static DisplayEffectMCPosition Position(Eff param)
    {
        DisplayEffectMCPosition mc = new DisplayEffectMCPosition();
        mc.Display_EffectMCPosition(param, 2);
        return mc;
    }

    /// <summary>
    /// A flight from the caster to the target object, or else the tile.
    /// </summary>
    protected static DisplayEffectFly Fly(Eff param)
    {
        DisplayEffectFly fly = new DisplayEffectFly();
        fly.Display_EffectFly(param);
        return fly;
    }

    /// <summary>
    /// A wait as long as the cast animation, which nothing draws.
    /// </summary>
    protected static DisplayEffectMC Wait(Eff param)
    {
        DisplayEffectMC mc = new DisplayEffectMC();
        mc.Display_EffectMC(param, 1);
        return mc;
    }
}
