/*
 * Shows the help widget only for paying users outside the TFOffice option, and collapses it
 * otherwise. The alias binds TranslateUtil to HCell.Actor, not to the class in this namespace.
 */
using TranslateUtil = HCell.Actor.TranslateUtil;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Translate
{
    class TranslateWSHelpUpdater : HclUpdater
    {
        #region protected 메소드

        #region OnVisible
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            widget.Visibility = (TranslateUtil.IsPayment() == true && widget.Engine.Framework.IsOption("TFOffice") == false) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
        }
        #endregion

        #endregion
    }
}
