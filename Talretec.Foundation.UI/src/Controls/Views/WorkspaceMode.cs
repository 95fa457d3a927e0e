namespace Talretec.Controls.Views
{
    /// <summary>
    /// 작업창이 항목을 담는 방식. Single은 한 항목만, MultiSingle은 여러 항목을 탭으로.
    /// </summary>
    public enum WorkspaceMode
    {
        Single,
        MultiSingle
    }
}
