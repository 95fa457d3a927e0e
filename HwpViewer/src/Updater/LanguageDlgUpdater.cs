/*
 * Shows and enables the widget only while the "TFOffice" framework option is set, and hides and
 * disables it otherwise. This is the reverse of the TFOffice rule in the neighbouring updaters.
 */
using Talretec.Foundation.Interface;
using HwpAppModule;
using Talretec.Office.Util;
using HwpEngineWrapper;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class LanguageDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            // Looked up before the branch so both arms can copy the widget's visibility onto it; a
            // null result leaves only the widget changed.
            ITalretecView viw = widget.Parent.Find("IDC_LanguageDlgSeparator", false);

            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Show;
                widget.IsEnabled = true;

                if (viw != null)
                {
                    viw.Visibility = AttrType.Visibility.Show;
                }
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
                widget.IsEnabled = false;

                if (viw != null)
                {
                    viw.Visibility = AttrType.Visibility.Hide;
                }
            }
        }
    }
}
