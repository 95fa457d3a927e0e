namespace HwpEngineWrapper
{
    /// <summary>
    /// What the engine calls on the host of a view: its scroll bars and its shortcut keys.
    /// </summary>
    public interface IHwpViewSiteCli
    {
        void GetScrollInfo(int bar, ScrollInfo scInfo);
        void SetScrollInfo(int bar, ScrollInfo scInfo);
        bool ProcessShortCut(int key);
    }
}
