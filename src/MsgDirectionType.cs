/// <summary>
/// Where a UI message (InterSource.Msgparam.msgDirection) comes from.
/// </summary>
public enum MsgDirectionType
{
    Def_MsgDirectionType_Client = 1,
}
