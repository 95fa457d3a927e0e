namespace HwordAppModule
{
    /// <summary>
    /// A scroll bar's range, page and position, as the engine view reports them to its frame view.
    /// </summary>
    public class ScrollInfo
    {
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;
    }
}
