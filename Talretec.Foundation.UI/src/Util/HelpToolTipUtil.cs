namespace Talretec.Util
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// Help tooltips set from code (the loaders build them from the UX XML).
    /// </summary>
    public static class HelpToolTipUtil
    {
        /// <summary>
        /// Gives a toolbar widget a help tooltip with this caption and description.
        /// </summary>
        public static void SetHelpToolTip(Widget widget, string caption, string description)
        {
            HelpToolTip helpToolTip = new HelpToolTip(widget.Engine);
            helpToolTip.DataContext = widget.GetNativeImpl();
            helpToolTip.Caption = caption;
            helpToolTip.Description = description;
            helpToolTip.HelpText = widget.Engine.StringManager.HelpText;
            helpToolTip.Load(widget.GetNativeImpl(), ContainerType.ToolBar);
        }
    }
}
