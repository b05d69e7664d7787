using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The NPC dialog window: shows the dialog XmlDataParse built, its text on the label and one
/// NewDialogButton per button element (&lt;button event='..' text='..'/&gt;, the attributes named as
/// NewDialogButton.init's arguments); a press follows the button's link for the dialog's NPC and
/// closes the dialog. Its reward picture shows once downloaded.
/// </summary>
public class DialogController : MonoBehaviour, DialogEventHandler
{
    public UILabel mText;
    public GameObject mRewardImg;
    public GameObject Res_Button;
    public UIGrid mGrid;

    static readonly Regex sButton = new Regex("<button\\b[^>]*/>");

    public void StartInsertData(string html)
    {
        gameObject.SetActive(true);
        ClearButtons();
        foreach (Match m in sButton.Matches(html))
        {
            XElement b = XElement.Parse(m.Value);
            NewDialogButton button = NGUITools.AddChild(mGrid.gameObject, Res_Button).GetComponent<NewDialogButton>();
            button.init(this, Attr(b, "event", ""), int.Parse(Attr(b, "width", "100")), int.Parse(Attr(b, "height", "100")), Attr(b, "spname", ""),
                Attr(b, "text", ""), Attr(b, "alname", ""), Attr(b, "bgname", ""), int.Parse(Attr(b, "fontsize", "22")), Attr(b, "guide", "false"));
        }
        mGrid.Reposition();
        mText.text = Regex.Replace(sButton.Replace(html, "").Replace("<br>", "\n"), "<[^>]*>", "");
    }

    static string Attr(XElement e, string name, string otherwise)
    {
        XAttribute a = e.Attribute(name);
        return a == null ? otherwise : a.Value;
    }

    public void handle(string event_link, NewDialogButton button)
    {
        XmlDataParse parse = Global.mGameReceive.GetComponent<XmlDataParse>();
        parse.ParseLinkText(event_link, string.Empty, true, parse.mCurNpcID);
        Close();
    }

    public void Close()
    {
        ClearButtons();
        gameObject.SetActive(false);
    }

    void ClearButtons()
    {
        foreach (Transform t in mGrid.GetChildList())
        {
            NGUITools.Destroy(t.gameObject);
        }
    }

    public void ShowRewardImg()
    {
        mRewardImg.SetActive(true);
    }
}
