namespace InterMsg
{
    /// <summary>
    /// Skill ids with an effect of their own (job skills are 101-599, 100 and 800 are the normal
    /// attack and auto-pick).
    /// </summary>
    public enum eSkillEffect
    {
        eSkillEffect_Ride = 900,
    }
}
