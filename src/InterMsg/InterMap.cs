using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// The current map: the characters on it and those being inspected.
    /// </summary>
    public class InterMap
    {
        public Dictionary<string, InterGhost> mGhosts = new Dictionary<string, InterGhost>();
        public Dictionary<uint, InterGhost> mMiniGhosts = new Dictionary<uint, InterGhost>();
        public int mNotmount;
    }
}
