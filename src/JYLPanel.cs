using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The JYL invitation panel. Invitations that come while it is closed wait in a queue and are
/// shown when it opens.
/// </summary>
public class JYLPanel : MonoBehaviour
{
    static List<JYLPanelParam> sParams = new List<JYLPanelParam>();

    public UILabel[] mLabels;

    void Start()
    {
        foreach (JYLPanelParam p in sParams)
        {
            AddMsg(p);
        }
    }

    public static void ClearParam()
    {
        sParams.Clear();
    }

    public static JYLPanelParam MakeJYLPanelParam(Dictionary<object, object> args, string text)
    {
        JYLPanelParam p = new JYLPanelParam();
        p.mText = text;
        return p;
    }

    public static void AddParam(JYLPanelParam p)
    {
        sParams.Add(p);
    }

    /// <summary>
    /// The invitation's first field, shown beside the JYL icon.
    /// </summary>
    public static string GetHeadParam(JYLPanelParam p)
    {
        return p.mText.Split('?')[0];
    }

    public void AddMsg(JYLPanelParam p)
    {
        PanelText.Show(mLabels, p.mText);
    }
}
