namespace Talretec.Controls.Native
{
    /// <summary>
    /// native 창(HwndHost)을 품은 뷰. 끄는 동안 등에는 native 창을 숨긴다.
    /// </summary>
    public interface INativeHostedView
    {
        void EnableNativeViews(bool enable);
    }
}
