using UnityEngine;

/// <summary>
/// The Smelter's fusion tab (the panel of the djhcpanel bundle).
/// </summary>
public class HeCheng : MonoBehaviour
{
    public UITexture mItemTex;

    public void Update_ItemIcon(string url)
    {
        mItemTex.mainTexture = Global.byte2texture(Global.netload.LoadData(url, 1042));
    }
}
