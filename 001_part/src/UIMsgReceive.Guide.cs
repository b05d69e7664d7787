using UnityEngine;

/// <summary>
/// The new-hand guides (GuildTips), the panels they open, the skill and event notices and the
/// imperial-hegemony seats' messages.
/// </summary>
public partial class UIMsgReceive : MonoBehaviour
{
    public RotaryContrillers Rotary;
}
