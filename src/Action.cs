/// <summary>
/// A queued command for a character (ActionType): where it turns (-1: keeps its facing), the tile it moves to, the
/// effect it plays. action 0 marks an empty slot.
/// </summary>
public class Action
{
    public int action;
    public int dir = -1;
    public int nx;
    public int ny;
    public Eff eff;
}
