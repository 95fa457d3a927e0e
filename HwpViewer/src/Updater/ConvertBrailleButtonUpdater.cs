/*
 * Hides the attached widget while the "TFOffice" framework option is set and shows it otherwise,
 * re-checking the option on each visibility pass.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using Talretec.Office.Util;
using HwpAppModule;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class ConvertBrailleButtonUpdater : HwpUpdater
    {
        /// <summary>
        /// There is no base OnVisible call, so the option alone sets the result.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TFOffice"))
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }
}
