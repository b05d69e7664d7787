/// <summary>
/// Equipment positions (InterItem.mPosition, the keys of InterGhost.mInfoItems).
/// </summary>
public enum PropertyCode
{
    EQUIP_WING = -62,
}
