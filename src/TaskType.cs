/// <summary>
/// The kind of an asset job given to Recieve.
/// </summary>
public enum TaskType
{
    PANEL
}
