namespace InterMsg
{
    /// <summary>
    /// Message types of InterSource.Msgparam, group &lt;&lt; 8 | index like the numbered ones
    /// (0x1301 closes a panel, 0x0D03 the skill panel, ...). Group 0x25 carries the server notices
    /// InterClientEvent hands to its listeners.
    /// </summary>
    public enum eMsg
    {
        eMsg_PlayerSkill_ShowAndHide_ShortcutBar = 0x0D05,
        eMsg_UI_Event_0 = 0x1500,
        eMsg_UI_Event_1 = 0x1501,
        eMsg_UI_Event_3 = 0x1503,
        eMsg_UI_Event_5 = 0x1505,
        eMsg_UI_Event_6 = 0x1506,
        eMsg_UI_Event_22 = 0x1516,
        eMsg_UI_ShowAndHide_smelter = 0x1601,
        eMsg_UIToNet_RequestNewHandGuide = 0x1801,

        eMsg_Net_INJURY = 0x2501,
        eMsg_Net_DIE = 0x2502,
        eMsg_Net_NOTIFY_DISCONNECT = 0x2503,
        eMsg_Net_NOTIFY_ITEM_STRONG_INFO = 0x2504,
        eMsg_Net_NOTIFY_GEM_FUSION_INFO = 0x2505,
        eMsg_Net_NOTIFY_SHOW_GIFT_LIST = 0x2506,
        eMsg_Net_NOTIFY_WORLDLEVEL_EFFECT = 0x2507,
        eMsg_Net_ITEM_CHANGE = 0x2508,
        eMsg_Net_CONSIGN_ITEM_CHANGE = 0x2509,
        eMsg_Net_CONSIGN_BUY_ITEM_CHANGE = 0x250A,
        eMsg_Net_TRADE_INFO = 0x250B,
        eMsg_Net_MAP_ENTER = 0x250C, eMsg_Net_MAP_LEAVE = 0x250D, eMsg_Net_MAP_MOVE = 0x250E, eMsg_Net_MAP_SKILL = 0x250F, eMsg_Net_MAP_HP = 0x2510, eMsg_Net_MAP_MOUNT = 0x2511,

        // the UI's notices (InterClient.Core.cs, DispatchUI)
        eMsg_Net_NPC_TALK_WINDOW = 0x2540, eMsg_Net_NPC_TALK, eMsg_Net_PLAYER_TALK, eMsg_Net_TASK, eMsg_Net_NAME_ADD, eMsg_Net_NEW_FUNCTION,
        eMsg_Net_SEVENDAY_WINDOW, eMsg_Net_OPEN_GUI_PANEL, eMsg_Net_ACTIVITY_LEVEL, eMsg_Net_MAIN_POWER, eMsg_Net_SUIT_SKILL, eMsg_Net_ADD_ROTARY,
        eMsg_Net_OTHER_PLAYER, eMsg_Net_PLAYER_INFO, eMsg_Net_TRADE_INVITE, eMsg_Net_CHINA_LIMIT, eMsg_Net_VIP_INFO, eMsg_Net_SLOT_ADD,
        eMsg_Net_SKILL_ADD, eMsg_Net_REBORN, eMsg_Net_GUIDE,
    }
}
