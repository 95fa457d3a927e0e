namespace Hwp
{
    /// <summary>
    /// Frame-side constants handed to the engine's widget helpers.
    /// </summary>
    public static class HwpDefine
    {
        /// <summary>
        /// Step direction of a spin widget (HwpFrameWidgetEventHandleHelper.OnSpinChange adds its sign).
        /// </summary>
        public enum SpinDir
        {
            Down = -1,
            Up = 1,
        }
    }
}
