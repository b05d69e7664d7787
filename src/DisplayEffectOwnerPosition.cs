/// <summary>
/// The cast on the caster, then the hit on the tile (paramX, paramY).
/// </summary>
public class DisplayEffectOwnerPosition : DisplayEffectStages
{
    public void Display_EffectOwnerPosition(Eff param)
    {
        Display_EffectStages(param, Owner(param), Position(param));
    }
}
