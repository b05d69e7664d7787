/// <summary>
/// UI message ids (InterSource.Msgparam.msgType) of the imperial-hegemony screen; group 0x42, like
/// its icons (FILETYPE.TYPE_ICON = 0x4202).
/// </summary>
public enum UIMessageDef
{
    UI_OPEN_IMPERIALHEGEMONYPLAYER = 0x4203,
    UI_OPEN_RIGHTAWARDWINDOW = 0x4204,
}
