using UnityEngine;

/// <summary>
/// The bag panel (eMsg_UI_Event_0).
/// </summary>
public class Equip : MonoBehaviour
{
    public GameObject PortableButton;
}
