using System.Collections.Generic;

/// <summary>
/// One game invitation (&lt;confirm_game&gt; chat message) for the JYL panel: the chat parts and its
/// text.
/// </summary>
public class JYLPanelParam
{
    public Dictionary<object, object> mArgs;
    public string mText;
}
