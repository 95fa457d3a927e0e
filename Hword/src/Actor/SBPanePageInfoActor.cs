using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;
using System.Windows;

namespace Hword.Actor
{
	// 페이지 정보(1페이지, 총 2페이지) 버튼 클릭 시
	// 쪽 이동 대화 상자가 열리도록 함
    internal class SBPanePageInfoActor : HwordFrameActor
    {
        /// <summary>
        /// Opens the go-to-page dialog when the page-info status pane is clicked.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            Command targetCommand = HwordApp.CommandManager.GetCommand("GotoDlg");
            if (targetCommand == null)
                return true;

            // 다이얼로그는 BeginInvoke 형태로 호출되어야 함!
            if(targetCommand.Name.EndsWith("Dlg"))
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => HwordApp.ActorManager.Run(targetCommand)),
                    System.Windows.Threading.DispatcherPriority.Send);
            else
                HwordApp.ActorManager.Run(targetCommand);
                                
            return true;
        }
	}
}
