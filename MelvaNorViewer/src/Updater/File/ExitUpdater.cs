/*
 * Sets a button caption to the IDS_OleServerExitFormat string filled in with the OLE client
 * application's name, when the current frame has one.
 */
using System.Text;

using Talretec.Controls.Widgets;
using HslAppModule;

using HD = Hsl.Define.HslDef;

namespace Hsl.Updater.File
{
    /// <summary>
    /// 닫기 기능의 업데이트 로직
    /// </summary>
    internal class ExitUpdater : HslUpdater  
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            var frameUI = HslApp.Instance.Current;
            if (frameUI == null)
                return;

            // Without a client app name the caption is not changed.
            string clientAppName = frameUI.GetOLEClientAppName();
            if (string.IsNullOrEmpty(clientAppName))
                return;

            System.Text.StringBuilder text = new System.Text.StringBuilder();
            string formatString = HslApp.StringManager.GetFormatString("IDS_OleServerExitFormat");
            // A missing format string gives an empty caption instead of skipping the update.
            if (string.IsNullOrEmpty(formatString) == false)
            {
                text.AppendFormat(formatString, clientAppName);
            }

            if (widget is Talretec.Controls.Widgets.Button)
            {
                (widget as Talretec.Controls.Widgets.Button).Caption = text.ToString();
            }
        }
    }
}
