/*
 * Enables the open dialog whenever the launcher is showing, even if the frame is not loaded;
 * otherwise only for a loaded frame, and never without a current frame.
 */
using System.Windows;

using HD = Hsl.Define.HslDef;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HslAppModule;

namespace Hsl.Updater.File
{
    /// <summary>
    /// 열기 대화 상자를 실행할수 있는 기능인지 판단 재정의
    /// </summary>
    internal class OpenDlgUpdater : HslUpdater  
    {
        protected override bool OnIsEnabled()
        {
            HslFrame frameUI = HslApp.Instance.Current;
            if (frameUI == null)
                return false;

            if (frameUI.IsShowLauncher)
                return true;

            if (frameUI.IsLoaded == false)
                return false;

            return true;
        }

        /// <summary>
        /// Turns off the layout check for this action.
        /// </summary>
        protected override bool OnIsCheckLayout()
        {
            return false;
        }
    }
}
