/// <summary>
/// The ZJJN purchase panel; shows a downloaded icon.
/// </summary>
public class ZJJN : BuyPlugs
{
}
