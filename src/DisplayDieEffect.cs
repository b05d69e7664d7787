using System;
using UnityEngine;

/// <summary>
/// On the monster death effect (GameMsgReceive.Res_DieEffect): the prefab plays its animation (art) over the dead
/// monster, mTarget, and the effect goes when it is over.
/// </summary>
public class DisplayDieEffect : MonoBehaviour
{
    [NonSerialized]
    public DisplayObjectPlayer mTarget;
    public float mLength = 1f;

    void Start()
    {
        Destroy(gameObject, mLength);
    }
}
