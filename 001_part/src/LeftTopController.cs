using UnityEngine;

/// <summary>
/// The player's panel at the top left of the screen.
/// </summary>
public class LeftTopController : MonoBehaviour
{
}
