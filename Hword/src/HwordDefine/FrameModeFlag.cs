namespace HwordDefine
{
    /// <summary>
    /// The mode a frame is created in.
    /// </summary>
    public enum FrameModeFlag
    {
        Normal = 0,
        NormalNoRuncher = 1,
        FileOpen = 2,
        ViewerOpen = 3,
        Preview = 4,
        OleView = 5,
        OleServerView = 6,
        HwordCtrl = 7,
    }
}
