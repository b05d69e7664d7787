/// <summary>
/// The cast on the caster, then a flight to the tile (paramX, paramY), or to the object paramID if it
/// names one.
/// </summary>
public class DisplayEffectOwnerFlyPosition : DisplayEffectOwnerFlyTarget
{
    public void Display_EffectOwnerFlyPosition(Eff param)
    {
        Display_EffectOwnerFlyTarget(param);
    }
}
