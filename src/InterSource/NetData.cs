namespace InterSource
{
    /// <summary>
    /// A finished download (NetLoaderMaster.LoadData): its file type and its url relative to the web server.
    /// </summary>
    public class NetData
    {
        public int type;
        public string url;
    }
}
