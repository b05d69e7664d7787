/// <summary>
/// Movement the server gives besides ActionType's: a jump, played as a walk.
/// </summary>
public enum INTER_ACTION
{
    jumpwalk = 7,
}
