namespace BrineVo
{
    /// <summary>
    /// A frame's automation site, which the app modules fetch back from the handle the native
    /// frame keeps; no code here calls a member of it.
    /// </summary>
    public interface IFrameAutomationSiteCli
    {
    }
}
