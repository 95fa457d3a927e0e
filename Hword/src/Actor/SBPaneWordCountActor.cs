using Talretec.Controls;
using Talretec.Controls.Widgets;


namespace Hword.Actor
{
	// 단어수 정보(10단어) 버튼 클릭 시
	// 문서통계 정보 대화 상자가 열리도록 함
    internal class SBPaneWordCountActor : HwordFrameActor
    {
		/// <summary>
		/// Opens the document information dialog, which holds the statistics, from the word-count
		/// status pane.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			HwordApp.ActorManager.Run("DocInfoDlg");
			return true;
		}
    }
}
