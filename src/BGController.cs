using UnityEngine;

/// <summary>
/// The shared window frame behind the secondary panels: an outer frame centred at
/// (center_x, center_y) of width x height, and an inner frame whose top-left corner is
/// (innerBGLeftX, innerBGTopY), innerToTop below the outer frame's top.
/// </summary>
public class BGController : MonoBehaviour
{
    public UISprite mBG;
    public UISprite mInnerBG;
    public float center_x;
    public float center_y;
    public int width;
    public int height;
    public int innerToTop;
    public float innerBGLeftX;
    public float innerBGTopY;
    public int innerBGWidth;
    public int innerBGHeight;

    /// <summary>
    /// The inner frame's type; the frame is laid out from the fields alone.
    /// </summary>
    public void SetInnerBG(int type)
    {
    }

    /// <summary>
    /// Lays the frame out from the fields and shows it; a full frame (the trade window) has no
    /// inner frame.
    /// </summary>
    public void ShowBG(bool full, bool left, bool right, int depth)
    {
        gameObject.SetActive(true);
        mBG.transform.localPosition = new Vector3(center_x, center_y, 0);
        mBG.width = width;
        mBG.height = height;
        mInnerBG.gameObject.SetActive(!full);
        mInnerBG.transform.localPosition = new Vector3(innerBGLeftX, innerBGTopY, 0);
        mInnerBG.width = innerBGWidth;
        mInnerBG.height = innerBGHeight;
    }

    public void ChangeInnerBG(string spriteName)
    {
        mInnerBG.spriteName = spriteName;
    }
}
