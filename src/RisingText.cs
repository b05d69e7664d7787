/*
 * Each frame moves the label along its chosen direction at mSpeed units a second and fades its
 * alpha linearly, destroying the object once mLife seconds have passed.
 */
using UnityEngine;

/// <summary>
/// On the floating text prefabs (damage, healing, experience): the text drifts its way and fades, then goes.
/// </summary>
public class RisingText : MonoBehaviour
{
    public enum LabelType { AddHp, CutHp, AddExp }
    public enum LabelDir { Top, Down, Left, Right }
    public enum CutType { Normal, Double, Miss, Highest }

    public UILabel Label;
    public LabelType RisingTextType;
    public LabelDir RisingTextDir;
    public CutType RisingCutType;
    public float mLife = 1f;
    public float mSpeed = 40f;
    private float mTime;

    void Update()
    {
        mTime += Time.deltaTime;
        // Top, and any value not matched, moves up.
        Vector3 dir = RisingTextDir == LabelDir.Down ? Vector3.down : RisingTextDir == LabelDir.Left ? Vector3.left : RisingTextDir == LabelDir.Right ? Vector3.right : Vector3.up;
        transform.localPosition += dir * (mSpeed * Time.deltaTime);
        if (Label != null)
        {
            // With mLife 1, alpha is 0.5 after half a second and may dip below 0 on the last
            // frame.
            Label.alpha = 1f - mTime / mLife;
        }
        if (mTime >= mLife)
        {
            Destroy(gameObject);
        }
    }
}
