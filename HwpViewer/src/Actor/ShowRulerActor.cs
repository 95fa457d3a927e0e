/*
 * Toggles both rulers of the current frame together: when both are visible it hides both,
 * otherwise it shows both.
 */
using BriraTor;

namespace Hwp.Actor
{
	class ShowRulerActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			bool bHorzVisible = sFrame.IsVisibleRuler(Hwp.Dlg.HwpDef.Orientation.Horizontal);
			bool bVertVisible = sFrame.IsVisibleRuler(Hwp.Dlg.HwpDef.Orientation.Vertical);

			// A single visible ruler counts as not shown. For example, horizontal on and vertical
			// off turns both on rather than off.
			bool bOrgVisible = (bHorzVisible && bVertVisible);

			if (bOrgVisible)
			{
				sFrame.ShowRuler(Hwp.Dlg.HwpDef.Orientation.Horizontal, false);
				sFrame.ShowRuler(Hwp.Dlg.HwpDef.Orientation.Vertical, false);
			}
			else
			{
				sFrame.ShowRuler(Hwp.Dlg.HwpDef.Orientation.Horizontal, true);
				sFrame.ShowRuler(Hwp.Dlg.HwpDef.Orientation.Vertical, true);
			}

			return true;
		}
	}
}
