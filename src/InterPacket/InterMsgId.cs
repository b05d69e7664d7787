namespace InterPacket
{
    /// <summary>
    /// Command ids of the game protocol that are not written as plain numbers at their use. A
    /// request and its reply are neighbours (reply = request + 1), as with the numbered requests.
    /// </summary>
    public enum InterMsgId
    {
        // client -> server
        ID_CMD_PING = 16400,
        ID_CMD_PING_ACK = 16401,
        ID_CMD_ICON_TALK = 16402,
        ID_CMD_USE_SKILL = 16404,
        ID_CMD_NPC_TALK = 16406,
        ID_CMD_ITEM_TALK = 16408,
        ID_CMD_BAG_USE_ITEM = 16410,
        ID_CMD_GET_ITEM_DESP = 16412,
        ID_CMD_ITEM_DESP = 16413,
        ID_CMD_VCOIN_SHOP_LIST = 16414,
        ID_CMD_NEW_HAND_GUIDE = 16416,

        // server -> client
        ID_CMD_INJURY = 16421,
        ID_CMD_DIE = 16423,
        ID_CMD_ITEM_CHANGE = 16425,
        ID_CMD_CONSIGN_ITEM_CHANGE = 16427,
        ID_CMD_TRADE_ITEM_CHANGE = 16429,
        ID_CMD_ITEM_STRONG_INFO = 16431,
        ID_CMD_GEM_FUSION_INFO = 16433,
        ID_CMD_SHOW_GIFT_LIST = 16435,
        ID_CMD_WORLDLEVEL_EFFECT = 16437,
        ID_CMD_MAIN_CHARACTER = 16439,
        ID_CMD_SKILL_LIST = 16441, // count, then (type id, level, exp) per skill
        ID_CMD_SUIT_SET_DESP = 16443,
        ID_CMD_MAP_ENTER = 16445, ID_CMD_MAP_LEAVE = 16447, ID_CMD_MAP_MOVE = 16449, ID_CMD_MAP_SKILL = 16451, ID_CMD_MAP_HP = 16453, ID_CMD_MAP_MOUNT = 16455,

        // server -> client, to the UI (InterClient.Core.cs, DispatchUI)
        ID_CMD_VIP_INFO = 16263, ID_CMD_NPC_TALK_WINDOW = 16461, ID_CMD_NPC_TALK_MSG = 16463, ID_CMD_PLAYER_TALK = 16465, ID_CMD_TASK = 16467,
        ID_CMD_NAME_ADD = 16469, ID_CMD_NEW_FUNCTION = 16471, ID_CMD_SEVENDAY_WINDOW = 16473, ID_CMD_OPEN_GUI_PANEL = 16475,
        ID_CMD_ACTIVITY_LEVEL = 16477, ID_CMD_MAIN_POWER = 16479, ID_CMD_SUIT_SKILL = 16481, ID_CMD_ADD_ROTARY = 16483, ID_CMD_OTHER_PLAYER = 16485,
        // PLAYER_INFO: id, name, job, gender, level, reborn level, mount type, mount index, worn item count, then
        // (position, type id) per worn item
        ID_CMD_PLAYER_INFO = 16487, ID_CMD_TRADE_INVITE = 16489, ID_CMD_TRADE_TARGET = 16491, ID_CMD_CHINA_LIMIT = 16493, ID_CMD_SLOT_ADD = 16495,
        ID_CMD_SKILL_ADD = 16497, ID_CMD_REBORN = 16499, ID_CMD_GUIDE = 16501,
    }
}
