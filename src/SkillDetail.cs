/// <summary>
/// One skill as the skill panel shows it: learned (mIsActive) or not, with its level and exp, or
/// the level at which it is learned automatically (mNeedLevel). mSkillType 0 is an active skill.
/// </summary>
public class SkillDetail
{
    public int mSkillID;
    public string mSkillName;
    public bool mIsActive;
    public int mSkillLevel;
    public int mCurExp;
    public int mMaxExp;
    public int mNeedLevel;
    public int mSkillType;
}
