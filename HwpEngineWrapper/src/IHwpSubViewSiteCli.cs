namespace HwpEngineWrapper
{
    /// <summary>
    /// What the engine calls on the host of a sub view (the outline list) when its content changes.
    /// </summary>
    public interface IHwpSubViewSiteCli
    {
        void OnUpdateUI(int code);
    }
}
