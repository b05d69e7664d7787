namespace InterSource
{
    /// <summary>
    /// A message to a receiver's queue or dispatcher (uiToui, interToui): its id, its direction and
    /// its data.
    /// </summary>
    public class Msgparam
    {
        public int msgType;
        public int msgDirection;
        public object param;
    }
}
