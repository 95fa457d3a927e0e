/*
 * Gives the button an Alt+F11 shortcut, and hides it when the current document's script type is
 * ScriptType.VBA.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Tool
{
    class VBAEditorDlgUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            Button button = widget as Button;
            // The shortcut is set on every OnVisible call, before the visibility check, so it is
            // applied whether or not the widget ends up shown.
            button.Shortcut = "Alt+F11";

            HclFrame currentFrame = HclApp.Instance.Current;
            // With no frame or DocProxy, the visibility set by the base is kept. Otherwise the VBA
            // script type collapses the widget and any other type shows it.
            if (null != currentFrame && null != (object)currentFrame.DocProxy)
            {
                if (currentFrame.DocProxy.GetScriptType() == (int)ScriptType.VBA)
                {
                    widget.Visibility = AttrType.Visibility.Collapse;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Show;
                }
            }
        }
    }
}
