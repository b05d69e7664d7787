/// <summary>
/// One game invitation (&lt;confirm_game&gt; chat message) for the JYL panel: its text.
/// </summary>
public class JYLPanelParam
{
    public string mText;
}
