namespace InterMsg
{
    /// <summary>
    /// A skill the main character has learnt.
    /// </summary>
    public class InterSkill
    {
        public int mTypeID;
        public int mLevel;
        public int mExp;
    }
}
