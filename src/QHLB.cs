/// <summary>
/// The strengthen-gift (强化礼包) panel; shows a downloaded icon.
/// </summary>
public class QHLB : BuyPlugs
{
}
