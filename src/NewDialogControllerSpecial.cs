using UnityEngine;

/// <summary>
/// The special NPC dialog (UIMsgReceive._dialogControllerSpecial): it lays out its buttons
/// (NewDialogButton) and follows the link of the one clicked, then closes.
/// </summary>
public class NewDialogControllerSpecial : MonoBehaviour, DialogEventHandler
{
    public GameObject Res_Button;
    public UIGrid mGrid;
    public UITexture mItemTex;

    public NewDialogButton AddButton(string link, string spname, string text, string bgname, string guide)
    {
        NewDialogButton button = NGUITools.AddChild(mGrid.gameObject, Res_Button).GetComponent<NewDialogButton>();
        button.init(this, link, 100, 100, spname, text, "GameUI", bgname, 22, guide);
        mGrid.Reposition();
        return button;
    }

    public void handle(string event_link, NewDialogButton button)
    {
        XmlDataParse parse = Global.mGameReceive.GetComponent<XmlDataParse>();
        parse.ParseLinkText(event_link, string.Empty, true, parse.mCurNpcID);
        Global.uiMsgReceive._dialogControllerSpecial = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// The dialog's reward item icon, once downloaded (netload type 4611).
    /// </summary>
    public void doItemLoad(string url)
    {
        PanelText.Icon(mItemTex, url, 4611);
    }
}
