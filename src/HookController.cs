/// <summary>
/// Auto-hunt state.
/// </summary>
public class HookController
{
    public static FubenNavigate fubenNavigate = new FubenNavigate();
}
