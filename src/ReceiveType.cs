/// <summary>
/// Unity layers of the game's objects.
/// </summary>
public enum ReceiveType
{
    UIHelpInfo = 8,
}
