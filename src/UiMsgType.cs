/// <summary>
/// UI message types of uiToui: what the server's windows forward (group 0x12) and the panels the
/// main screen's icons open (group 0x14; the server opens the seven-day panel with 0x1310 and the
/// events panel with UIMSG_OPEN_EVENT_WINDOW).
/// </summary>
public class UiMsgType
{
    public const int UIMSG_REQUEST_WINDOW = 0x1201;
    public const int UIMSG_1_WINDOW_CLOSE = 0x1202;
    public const int UIMSG_PLAYER_JINHUA_WINDOW_REFRESH = 0x1203;
    public const int UIMSG_OPEN_EVENT_WINDOW = 0x1204;
    public const int UIMSG_600 = 0x1205;

    public const int UIMSG_OPEN_SPIRIT = 0x1401, UIMSG_OPEN_ATTRIBUTE = 0x1402, UIMSG_OPEN_LIVENESS = 0x1403, UIMSG_OPEN_SEVENDAY = 0x1310;
    public const int UIMSG_OPEN_KAIFU = 0x1405, UIMSG_OPEN_SHENQI = 0x1406, UIMSG_OPEN_JIJIN = 0x1407, UIMSG_OPEN_SHOUCHONG = 0x1408;
    public const int UIMSG_OPEN_CHAOZHI = 0x1409, UIMSG_OPEN_CZJL = 0x140A, UIMSG_OPEN_SIGNIN = 0x140B, UIMSG_OPEN_JYGIFT = 0x140C;
    public const int UIMSG_OPEN_SIHUO = 0x140D, UIMSG_OPEN_TREASURE = 0x140E, UIMSG_OPEN_TREASUREITEM = 0x140F;
    public const int UIMSG_OPEN_CHOUJIANG = 0x1411, UIMSG_OPEN_TEHUI = 0x1412, UIMSG_OPEN_FUFEICHOUJIANG = 0x1413, UIMSG_OPEN_CHAT = 0x1414;
    public const int UIMSG_OPEN_MALL = 0x1415, UIMSG_OPEN_WING = 0x1416, UIMSG_OPEN_JYL = 0x1417, UIMSG_OPEN_MEDAL = 0x1418, UIMSG_OPEN_DEPOT = 0x1419;
    public const int UIMSG_OPEN_IWANTBESTRONG = 0x141A;
    public const int UIMSG_OPEN_CHONGZHI = 5890;
}
