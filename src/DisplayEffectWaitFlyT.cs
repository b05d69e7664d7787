/// <summary>
/// A magic treasure (600) flying to the target object paramID, after a wait as long as the cast.
/// </summary>
public class DisplayEffectWaitFlyT : DisplayEffectWaitFlyPosition
{
    public void Display_EffectWaitFlyT(Eff param)
    {
        Display_EffectWaitFlyPosition(param);
    }
}
