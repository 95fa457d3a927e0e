/*
 * Keeps the widget collapsed. IsVisible always returns false, so OnVisible sets Visibility to
 * Collapse every time, after the base OnVisible has run.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    internal class OfficeTalkWorkspaceUpdater : HclUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Enabled only when the base check passes and the framework, if present, is not in OLE
        /// server mode; a null framework skips that check.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
                return false;

            if (HclApp.Framework != null && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }

        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            base.OnVisible(widget);

            if (false == IsVisible(widget))
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }

        public bool IsVisible(Widget widget)
        {
            return false;
        }
    }
}
