namespace HwpAppModule
{
    /// <summary>
    /// What the engine's compare manager calls on the app: the compared views, the split and
    /// scroll modes, the title.
    /// </summary>
    public interface IHwpFrameCompMgrSiteCli
    {
        HwpFrameCompViewCli OnGetLeftView();
        HwpFrameCompViewCli OnGetMergeView();
        HwpFrameCompViewCli OnGetRightView();
        void OnChangeSplitMode(int mode);
        void OnSetActiveView(bool bMergeView);
        void OnUpdateTitle(string title, int type);
        void OnDoSameAlignment();
        void OnSetSyncScroll(bool isSync);
        void OnSetViewStyle(bool isSplitView);
    }
}
