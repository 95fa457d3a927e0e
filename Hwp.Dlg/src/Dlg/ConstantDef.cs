namespace Hwp.Dlg
{
    /// <summary>
    /// Engine property ids the dialogs read through HwpEngineSiteCli.GetProperty.
    /// </summary>
    public static class ConstantDef
    {
        /// <summary>
        /// Whether the paragraph dialog shows the text direction pane (editions distributed with
        /// it).
        /// </summary>
        public const int PID_UseDirectionPanel = 157;
    }
}
