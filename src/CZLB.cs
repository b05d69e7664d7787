/// <summary>
/// One gift in the recharge-reward panel (SevenDayCz); shows its icon once downloaded.
/// </summary>
public class CZLB : SevenDayObj
{
    protected override int IconType
    {
        get { return 1056; }
    }
}
