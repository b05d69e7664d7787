/// <summary>
/// Turns an icon id into the file name of its picture under data/i or data/in.
/// </summary>
public class ToolsID2String
{
    public static string tran(int id)
    {
        return id.ToString();
    }
}
