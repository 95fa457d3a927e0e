/*
 * Turns the numeric value of an ITalretecNumberEditable sender into a parameter set built by the
 * subclass and executes it on the current frame as this command's action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwpAppModule;
using HwpDialogModule;
using BriraTor;

namespace Hwp.Actor
{
    /// <summary>
    /// ITalretecNumberEditable 을 구현한 위젯에서 사용하는 Actor 의 추상 클래스
    /// </summary>
    internal abstract class HwpNumberEditableActor : HwpFrameActor
    {
        #region OnXXX 휹쨦
        override protected bool OnRun(RunEventArgs args)
        {
			// Edit Field에서 Enter나 Tab으로 이전, 다음 항목으로 이동시 동작을 잠시 보류
			if (CommandTypeUtil.IsPrevious(args.CommandType))
				return false;
			
			if (!HwpActorExcutable.IsRealExcutive(args, ActionId))
				return false;
				
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (hwpFrame == null)
                return false;

            ITalretecNumberEditable numericEditable = args.Sender as ITalretecNumberEditable;
            if (numericEditable == null)
                return false;
			
            double value = numericEditable.Value;
			
            // A null set skips execution, but the run still returns true.
            TalretecParameterSet set = OnGetParameterSet(value);
            if (set != null)
            {
                hwpFrame.ExecuteSetAction(ActionId, set);

                set.Dispose();
                set = null;
            }
            return true;
        }

        /// <summary>
        /// Subclasses build the set for the given value and may return null to run nothing; the
        /// caller disposes any set returned.
        /// </summary>
        abstract protected TalretecParameterSet OnGetParameterSet(double value);
		#endregion
    }
}
