namespace HwordAppModule
{
    /// <summary>
    /// What the engine asks of a frame view: the last scroll range of a bar.
    /// </summary>
    public interface IHwordFrameViewSiteProxy
    {
        void GetScrollInfo(int bar, ScrollInfo scInfo);
    }
}
