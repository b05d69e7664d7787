using InterPacket;

namespace InterMsg
{
    public partial class InterClient
    {
        /// <summary>
        /// Reports a finished new-hand guide (its GuildTips.GuildType) to the server.
        /// </summary>
        public void RequestNewHandGuide(int guideType)
        {
            ByteArray b = BuildBA((int)InterMsgId.ID_CMD_NEW_HAND_GUIDE);
            b.writeInt(guideType);
            SendMsg(b);
        }
    }
}
