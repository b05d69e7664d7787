/// <summary>
/// Receives the link of a clicked NPC dialog button.
/// </summary>
public interface DialogEventHandler
{
    void handle(string event_link, NewDialogButton button);
}
