/// <summary>
/// A flight from the caster to the tile (paramX, paramY), after a wait as long as the cast.
/// </summary>
public class DisplayEffectWaitFlyPosition : DisplayEffectStages
{
    public void Display_EffectWaitFlyPosition(Eff param)
    {
        Display_EffectStages(param, Wait(param), Fly(param));
    }
}
