/// <summary>
/// The cast on the caster, then the hit on the target object paramID.
/// </summary>
public class DisplayEffectOwnerTarget : DisplayEffectStages
{
    public void Display_EffectOwnerTarget(Eff param)
    {
        Display_EffectStages(param, Owner(param), OnTarget(param));
    }
}
