/// <summary>
/// The opening-server gift (开服有礼) panel; shows a downloaded icon.
/// </summary>
public class KFYL : BuyPlugs
{
}
