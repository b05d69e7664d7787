using UnityEngine;

/// <summary>
/// An item cell with icon and quality frame; a click sends Item_Click(this object) to the target
/// given to init.
/// </summary>
public class SevenDayItem : MonoBehaviour
{
    public UITexture ItemTex;
    public UISprite ItemEffect;
    public int Pos;
    public bool OpenEffect;
    public bool StartLoading;
    public int mEffectID;
    public string EffectColor = string.Empty;
    private GameObject mTarget;

    public void init(GameObject target)
    {
        mTarget = target;
    }

    void Update()
    {
        ItemEffect.enabled = OpenEffect;
        ItemEffect.spriteName = EffectColor;
    }

    void OnClick()
    {
        mTarget.SendMessage("Item_Click", gameObject);
    }
}
