namespace InterSource
{
    /// <summary>
    /// A message between the game's parts: its type (group &lt;&lt; 8 | index, or an eMsg value), a number and an
    /// argument.
    /// </summary>
    public class Msgparam
    {
        public int msgType;
        public int msgDirection;
        public object param;
    }
}
