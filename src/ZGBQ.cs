/// <summary>
/// The ZGBQ purchase panel; shows a downloaded icon.
/// </summary>
public class ZGBQ : BuyPlugs
{
}
