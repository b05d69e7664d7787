    /// <summary>
    /// Holds process-wide static settings and state: a server name, log level, orientation and
    /// login-UI switch, plus counters and flags named for initialization and login.
    /// </summary>
    public static class UCConfig
{
    public static int cpid = 0;
    public static int gameid = 0;
    public static string servername = "kuanzhantianxia";
    public static int logLevel = 2;
    public static bool debugMode = false;

    public static bool enablePayHistory = false;
    public static bool enableLogout = false;

    public static int orientation = 1; 
    //登录界面 
    public static int loginUISwitch = 1;

    public static int serverid = 0;

    public static bool inited = false;
    public static int initRetryTimes = 0;

    public static bool logined = false;
}
