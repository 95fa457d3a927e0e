/*
 * Hides the widget when the current document's script type is ScriptType.Script and shows it
 * otherwise.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Tool
{
    class ScriptEditorDlgUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            HclFrame currentFrame = HclApp.Instance.Current;
            // With no frame or DocProxy, the visibility set by the base is kept.
            // VBAEditorDlgUpdater applies the same rule for the VBA type.
            if (null != currentFrame && null != (object)currentFrame.DocProxy)
            {
                if (currentFrame.DocProxy.GetScriptType() == (int)ScriptType.Script)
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
