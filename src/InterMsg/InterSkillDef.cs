/*
 * A plain skill table row: need and train values for levels one to three, a level-four need, a
 * level cap, its texts, and one int parameter array per level, each null until assigned.
 */
namespace InterMsg
{
    /// <summary>
    /// A skill's definition as loaded from the skill tables (InterClient.mSkillDesp).
    /// </summary>
    public class InterSkillDef
    {
        public int skill_id;
        public int spell;
        public int spell_def;
        public int L1_need;
        public int L1_train;
        public int L2_need;
        public int L2_train;
        public int L3_need;
        public int L3_train;
        public int L4_need;
        public int maxLevel;
        public string descriptionL0;
        public string descriptionHas;
        public int[] paramL1;
        public int[] paramL2;
        public int[] paramL3;
        public int[] paramL4;
        public string maxGetWay;
    }
}
