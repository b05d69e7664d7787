using UnityEngine;

/// <summary>
/// On each pooled attack-effect object (GameMsgReceive.AttackEffectGetPoor): the tile animation it shows, drawn at its
/// place each frame, or the flight (DisplayEffectFly) that draws it itself.
/// </summary>
public class DisplayEffectMapFly : MonoBehaviour
{
    public DisplayEffectMCPosition _MCPosition;
    public DisplayEffectFly _OnlyFly;
    public Vector3 startPos;

    void Update()
    {
        if (_MCPosition != null)
        {
            _MCPosition.Draw(null, (int)startPos.x, (int)startPos.y);
        }
    }
}
