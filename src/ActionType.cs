/// <summary>
/// The commands a character is given (Action.action); 0 is none.
/// </summary>
public enum ActionType
{
    TURN = 1,
    WALK = 2,
    RUN = 3,
    ATTACK = 4,
    MAGIC = 5,
    DIE = 6,
}
