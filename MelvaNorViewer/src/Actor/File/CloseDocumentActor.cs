/*
 * When exactly one frame is open, runs the base close first, then returns true if
 * frame.OpenDocumentDlg() does, otherwise dispatches action 53791; with other frame counts it only
 * closes.
 */
using Talretec.Controls;

namespace Hsl.Actor.File
{
	class CloseDocumentActor : HslActor
	{
		protected override bool OnExecute(BriraTor.TalretecParameterSet set)
		{
			if (HslApp.Instance.GetFrameCount() == 1)
			{
				HslFrame frame = HslApp.Instance.Current;
				HslAppModule.HslMarker marker = frame.GetMarker();
				if (marker == null)
					return false;

				//닫기 명령을 먼저 처리하고

				base.OnExecute(set);

				if (frame.OpenDocumentDlg())
					return true;
					
				HslAppModule.HslActionManager.GetInstance().DoAction(marker, 53791);
				return true;
			}

			return base.OnExecute(set);
		}
	}
}
