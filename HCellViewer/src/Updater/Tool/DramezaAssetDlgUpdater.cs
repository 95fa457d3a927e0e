/*
 * Shows or hides the widget by two framework options, and enables it only when the base allows it,
 * the launcher property is not false, and the app is not in OLE server mode.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Tool
{
    class DramezaAssetDlgUpdater : HclUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Hidden when either DisableOnlineService or TFOffice is set; only when neither option is
        /// on does this return true.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            if (true == widget.Engine.Framework.IsOption("DisableOnlineService") || 
                    true == widget.Engine.Framework.IsOption("TFOffice"))
            {
                return false;
            }

            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // The base runs first, and then the option check overrides whatever visibility it set.
            base.OnVisible(widget);

            if (false == IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }

        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
            {
                return false;
            }

            // ret starts as true and keeps it while the property is not set.
            bool ret = true;
            HclApp.Instance.AppProperty.GetProperty(PublicConstants.HCL_APROPPTY_LAUNCHER_VER, ref ret);
            // Returns false when the property was read as false, or when a framework exists and
            // reports OLE server mode. With no framework, the OLE check is skipped.
            if (false == ret || 
                null != HclApp.Framework && true == HclApp.Framework.IsOleServerMode())
            {
                return false;
            }

            return true;
        }
    }
}
