using UnityEngine;

/// <summary>
/// The flag over an NPC's head.
/// </summary>
public class npcflag : MonoBehaviour
{
}
