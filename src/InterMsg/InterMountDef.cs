namespace InterMsg
{
    /// <summary>
    /// A mount: its type and its index among the owner's mounts.
    /// </summary>
    public class InterMountDef
    {
        public int mTypeId;
        public int mIndexId;
    }
}
