using UnityEngine;

/// <summary>
/// The settings panel: a changed joystick setting is picked up by UIMsgReceive.ShowJoystic.
/// </summary>
public class UISettingPanel : MonoBehaviour
{
    public static bool isCheckJoystatic;
    public static bool isShowJoystick = true;
}
