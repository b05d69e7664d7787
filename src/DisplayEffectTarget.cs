/// <summary>
/// The hit on the target object paramID.
/// </summary>
public class DisplayEffectTarget : DisplayEffectStages
{
    public void Display_EffectTarget(Eff param)
    {
        Display_EffectStages(param, OnTarget(param));
    }
}
