/// <summary>
/// The cast on the caster, then a flight to the target object paramID.
/// </summary>
public class DisplayEffectOwnerFlyTarget : DisplayEffectStages
{
    public void Display_EffectOwnerFlyTarget(Eff param)
    {
        Display_EffectStages(param, Owner(param), Fly(param));
    }
}
