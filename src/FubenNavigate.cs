/// <summary>
/// Auto-hunt navigation: whether the player is inside a dungeon.
/// </summary>
public class FubenNavigate
{
    public bool isInFuben;
}
