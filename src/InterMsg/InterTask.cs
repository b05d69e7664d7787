namespace InterMsg
{
    /// <summary>
    /// A task as the server describes it.
    /// </summary>
    public class InterTask
    {
        public string mName = "";
        public int mTaskID;
        public int mState;
        public string mShortDesp = "";
        public int mParam_1;
        public int mParam_2;
        public int mParam_3;
        public int mParam_4;
    }
}
