/// <summary>
/// A magic treasure (600) flying to the tile (paramX, paramY), after a wait as long as the cast.
/// </summary>
public class DisplayEffectWaitFlyP : DisplayEffectWaitFlyPosition
{
    public void Display_EffectWaitFlyP(Eff param)
    {
        Display_EffectWaitFlyPosition(param);
    }
}
