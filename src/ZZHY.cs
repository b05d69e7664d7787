/// <summary>
/// The ZZHY purchase panel; shows a downloaded icon.
/// </summary>
public class ZZHY : BuyPlugs
{
}
