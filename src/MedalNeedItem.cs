using UnityEngine;

/// <summary>
/// One material slot of a medal upgrade: its icon and quality frame.
/// </summary>
public class MedalNeedItem : MonoBehaviour
{
    public UITexture mTexture;
    public UISprite mQuality;
    public int mTypeID;

    public void SetQuality(UIAtlas atlas, int quality)
    {
        mQuality.atlas = atlas;
        mQuality.spriteName = MedalItem.QualitySprite(quality);
    }
}
