/// <summary>
/// The QWFW purchase panel; shows a downloaded icon.
/// </summary>
public class QWFW : BuyPlugs
{
}
