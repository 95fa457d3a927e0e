using BriraTor;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hsl.Define;

namespace Hsl.Actor.StatusBar
{
	/// <summary>
	/// The status bar's zoom slider: zooms to the slider's value with the zoom set (the set of the
	/// status bar's zoom dialog, which runs the same action), as the user's percent.
	/// </summary>
	class StatusBarZoomSliderActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			ITalretecNumberEditable slider = args.Sender as ITalretecNumberEditable;
			HslFrame frame = HslApp.Instance.Current;
			if (slider == null || frame == null)
			{
				return false;
			}
			using (TalretecParameterSet set = new TalretecParameterSet(HslActSetID.HSLSETID_SCREEN_ZOOM))
			{
				set.SetUInt((int)ZoomDlg.ItemId.ZoomType, Def.PIT_UI4, (int)ZoomType.ZoomUser);
				set.SetFloat((int)ZoomDlg.ItemId.ZoomValue, Def.PIT_F, (float)slider.Value);
				return frame.ExecuteSetAction(ActionId, set);
			}
		}
	}
}
