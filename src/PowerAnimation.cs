using UnityEngine;

/// <summary>
/// The combat-power change shown over the screen; it removes itself after mLifeTime, or at once
/// when a newer one sets mRemove.
/// </summary>
public class PowerAnimation : MonoBehaviour
{
    public UILabel mPowerLabel;
    public UILabel mChangeLabel;
    public float mLifeTime = 2f;
    public bool mRemove;
    float mTime;

    public void Init(int oldValue, int newValue)
    {
        mPowerLabel.text = newValue.ToString();
        mChangeLabel.text = (newValue > oldValue ? "+" : "") + (newValue - oldValue);
    }

    void Update()
    {
        mTime += Time.deltaTime;
        if (mRemove || mTime >= mLifeTime)
        {
            Destroy(gameObject);
        }
    }
}
