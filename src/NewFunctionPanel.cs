using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The notice box beside the chat: each notice is &lt;NewFunction&gt;&lt;Function&gt;&lt;name&gt;
/// and a &lt;lable text="NGUI markup"/&gt;; the newest is shown.
/// </summary>
public class NewFunctionPanel : MonoBehaviour
{
    public UILabel mNameLabel;
    public UILabel mTextLabel;
    public List<string> mNotices = new List<string>();

    public void AddNotice(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        mNotices.Add(xml);
        mNameLabel.text = Global.SelectNodeFromXmlDocument(doc, "name").InnerText;
        mTextLabel.text = Global.SelectNodeFromXmlDocument(doc, "lable").Attributes["text"].Value;
    }
}
