/*
 * Toggles the horizontal ruler of the current viewer frame by reading its visibility and asking
 * ShowRuler for the opposite; the vertical ruler is left as it is.
 */
using BriraTor;
using Hwp.Dlg;

namespace Hwp.Actor
{
    ///<summary>
    /// 수평 눈금자 보이기/감추기 액터
    ///</summary>
    class HorizRulerActor : HwpActionImplFrameActor
    {
        ///<summary>
        /// 실행시 호출
        ///</summary>
        public override bool OnExecute(TalretecParameterSet set)
        {
			HwpViewerFrame viewerFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

			bool isVisible = viewerFrame.IsVisibleRuler(HwpDef.Orientation.Horizontal);
			viewerFrame.ShowRuler(HwpDef.Orientation.Horizontal, !isVisible);
			
            return true;
        }
    }
}
