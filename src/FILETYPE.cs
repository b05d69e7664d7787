/// <summary>
/// Download types of Global.netload.LoadData; UIMsgReceive.dataLoadOk routes a finished download by
/// its type.
/// </summary>
public enum FILETYPE
{
    TYPE_ICON = 16898,
}
