namespace Talretec.Controls.Views
{
    /// <summary>
    /// Asked for a native window under the mouse; a handler sets e.Result to true to have the
    /// frame send the mouse message to that window (FrameWindow.PostProcessInputWnd).
    /// </summary>
    public delegate void PostProcessInputWndHandler(object sender, PostProcessInpuArgs e);
}
