namespace InterSource
{
    /// <summary>
    /// A message between the network, game and UI sides: its type, a direction or small number, and
    /// its argument.
    /// </summary>
    public class Msgparam
    {
        public int msgType;
        public int msgDirection;
        public object param;
    }
}
