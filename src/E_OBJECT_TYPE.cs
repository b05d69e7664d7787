/// <summary>
/// The kinds of map object (DisplayPixesObject.mObjectType); MYSELF is the local player.
/// </summary>
public enum E_OBJECT_TYPE
{
    MONSTER = 1,
    NPC = 2,
    TRAP = 3,
    PLAYER = 501,
    MYSELF = 999,
}
