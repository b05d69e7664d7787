/// <summary>
/// The warrior's charge (105): the cast animation on the charging character. The factory keeps no effect for it, so
/// it starts itself.
/// </summary>
public class DisplayEffectYeManChongZhuang : DisplayEffectMCOwner
{
    public void Display_EffectYeManChongZhuang(Eff param)
    {
        this.Display_EffectMCOwner(param, 1);
    }

    public override void TheInit()
    {
        base.TheInit();
        start();
    }
}
