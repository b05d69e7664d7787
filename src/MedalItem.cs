using UnityEngine;

/// <summary>
/// One medal in the Medal screen's list; a click selects it.
/// </summary>
public class MedalItem : MonoBehaviour
{
    [System.NonSerialized]
    public Medal Target;
    public int mTypeId;
    public UITexture BTexture;
    public UILabel mMedalNum;
    public UISprite mQuality;

    static string[] mQualitySprite = { "Blue", "Purple", "Yellow", "Orange", "Red" };

    public void SetQuality(UIAtlas atlas, int quality)
    {
        mQuality.atlas = atlas;
        mQuality.spriteName = QualitySprite(quality);
    }

    /// <summary>
    /// The frame sprite of a quality: 1 to 5 are blue to red; any other quality has none.
    /// </summary>
    public static string QualitySprite(int quality)
    {
        return quality >= 1 && quality <= 5 ? mQualitySprite[quality - 1] : string.Empty;
    }

    void OnClick()
    {
        Target.MedalItem_Click(mTypeId);
    }
}
