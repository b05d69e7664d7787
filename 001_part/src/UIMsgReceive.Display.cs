using UnityEngine;

/// <summary>
/// What the map's characters read from the UI: the VIP time left (hits are then shown split) and the screen panels
/// (a critical hit shows at the top left).
/// </summary>
public partial class UIMsgReceive : MonoBehaviour
{
    public static int VIPTIME;
    public DisplayGround _DisplayGround;
}
