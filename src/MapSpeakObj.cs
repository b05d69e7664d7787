using UnityEngine;

/// <summary>
/// A character's speech bubble on the map.
/// </summary>
public class MapSpeakObj : MonoBehaviour
{
}
