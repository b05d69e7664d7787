using UnityEngine;

/// <summary>
/// The coming-function preview: shows the preview picture once downloaded.
/// </summary>
public class FunPreNotice : MonoBehaviour
{
    static FunPreNotice sInstance;

    public UITexture mPic;

    void Awake()
    {
        sInstance = this;
    }

    public static void UpdateLoadPic(string url)
    {
        if (sInstance != null)
        {
            PanelText.Icon(sInstance.mPic, url, 17409);
        }
    }
}
