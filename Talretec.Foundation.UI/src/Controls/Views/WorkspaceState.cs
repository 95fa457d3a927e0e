namespace Talretec.Controls.Views
{
    /// <summary>
    /// 작업창을 끄는 동안의 상태
    /// </summary>
    public enum WorkspaceState
    {
        None,
        PreMerging,
        PreDocking,
        Overlapping
    }
}
