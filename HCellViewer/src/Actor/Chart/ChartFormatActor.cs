/*
 * Chart formatting actors turn the sender's check state or numeric value into a nested parameter
 * set and pass it to the current frame's ExecuteSetAction. Each one builds an outer set with the
 * actor's SetId and fills one inner domain set with a single value. It attaches that set under the
 * same domain id, executes, and then disposes the inner set before the outer one.
 * ColumnShapeRadioActor differs: it only builds and returns the set, and running and disposing it
 * are left to its caller. In the OnRun actors, a null argument or no current frame returns false
 * before any set is created, and so does a wrong sender type in the check-based ones.
 */
using System;
using HclAppModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using BriraTor;

namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Toggle actor: the sender's check state becomes 1 or 0 under key 40966 of the 40969 domain.
    /// </summary>
    internal class ChartSeriesVaryColorsByPointsActor : HclFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
		{
			// 인자 예외처리
			if (args == null)
				return false;

			// 현재 프레임 얻기
            HclFrame frame = HclApp.Instance.Current;
			if( frame == null )
				return false;

			// 객체에 대한 체크 속성을 얻어온다.
            ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

			// 파라미터셋 최상위 도메인을 생성한다.
			TalretecParameterSet ps = new TalretecParameterSet(SetId);

			// 파라미터셋 차트 도메인을 생성한다.
			TalretecParameterSet psChart = new TalretecParameterSet(40969);

			// Only a state of exactly true sends 1; false and any other state send 0.
			psChart.SetUInt(40966, 6, (checkable.IsChecked == true) ? 1 : 0);
			ps.SetItemSet(40969, psChart);
			
			// The result is kept and returned after cleanup, so both sets are disposed whether the
			// frame reports success or failure.
			bool result = frame.ExecuteSetAction(ActionId, ps);

			// The inner set is released first, then the outer one, only after ExecuteSetAction has
			// received them.
			psChart.Dispose();
            psChart = null;

			ps.Dispose();
			ps = null;

			return result;
		}
    }

    /// <summary>
    /// Same check-to-flag pattern as the actor above, but the flag goes under key 40986 instead of
    /// 40966.
    /// </summary>
    internal class ChartLineSmoothedLineActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            // Frame을 얻어온다.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            // 선택한 객체에 대한 체크상태를 얻어온다.
            ITalretecCheckable chk = args.Sender as ITalretecCheckable;
            if (chk == null)
                return false;

            //
            // 각종 값 설정
            //

            // 파라미터셋 도메인을 생성한다.
            TalretecParameterSet shapePS = new TalretecParameterSet(SetId);

            TalretecParameterSet psChart = new TalretecParameterSet(40969);
            psChart.SetUInt(40986, 6, (chk.IsChecked == true) ? 1 : 0);
            shapePS.SetItemSet(40969, psChart);

            // 도형의 설정된 속성 값을 사용한다.
            bool result = frame.ExecuteSetAction(ActionId, shapePS);

            psChart.Dispose();
            psChart = null;

            shapePS.Dispose();
            shapePS = null;

            return result;
        }
    }

    /// <summary>
    /// The set built here has the same domain, key, type tag and value as in
    /// ChartSeriesVaryColorsByPointsActor, so what the frame does with it depends on this actor's
    /// SetId and ActionId.
    /// </summary>
    internal class ChartAreaRoundedCornersActor : HclFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
		{
			if( args == null )
				return false;

			// Frame을 얻어온다.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
				return false;

			// 선택한 객체에 대한 체크상태를 얻어온다.
            ITalretecCheckable chk = args.Sender as ITalretecCheckable;
            if (chk == null)
				return false;   

			//
			// 각종 값 설정
			//

			// 파라미터셋 도메인을 생성한다.
            TalretecParameterSet shapePS = new TalretecParameterSet(SetId);

			TalretecParameterSet psChart = new TalretecParameterSet(40969);
			psChart.SetUInt(40966, 6, (chk.IsChecked == true) ? 1 : 0);
			shapePS.SetItemSet(40969, psChart);

			// 도형의 설정된 속성 값을 사용한다.
			bool result = frame.ExecuteSetAction(ActionId, shapePS);

			psChart.Dispose();
            psChart = null;

			shapePS.Dispose();
            shapePS = null;

            return result;
		}
    }

    /// <summary>
    /// Radio-group actor that maps the chosen item to a shape value and returns the filled set
    /// instead of executing it.
    /// </summary>
    internal class ColumnShapeRadioActor : HclSelectEditableActor
    {
        /// <summary>
        /// An itemIndex of -1 means no item is chosen, and returning null produces no set.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // 기본 적으로 잘못된 args에 대해서는 처리하지 않음
            if (itemIndex == -1)
                return null;

            TalretecParameterSet shapePS = new TalretecParameterSet(SetId);

            // Items 0 to 3 map to 0, 4, 3 and 1; for example, itemIndex 2 writes 3. Any other
            // index keeps the default 0, the same as item 0.
            int nSeriesShape = 0;
            if (itemIndex == 0)
            {
                nSeriesShape = 0;
            }
            else if (itemIndex == 1)
            {
                nSeriesShape = 4;
            }
            else if (itemIndex == 2)
            {
                nSeriesShape = 3;
            }
            else if (itemIndex == 3)
            {
                nSeriesShape = 1;
            }

            TalretecParameterSet psChart = new TalretecParameterSet(40969);
            psChart.SetInt(40971, 9, nSeriesShape);
            shapePS.SetItemSet(40969, psChart);

            // Only the inner set is disposed here; the outer set is returned and its disposal is
            // left to whoever receives it.
            psChart.Dispose();
            psChart = null;

            return shapePS;
        }
    }

	/// <summary>
	/// Sends a rotation value from a numeric editor: this X actor writes key 40965, and the Y actor
	/// below writes 40966 in the same 40972 domain.
	/// </summary>
	internal class Chart3DRotationXActor : HclFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
		{
            if (args == null)
				return false;

			// Frame을 얻어온다.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
				return false;


			// A sender that isn't a number editor doesn't stop the action; the value stays 0.0 and
			// is still sent.
			ITalretecNumberEditable numberEditable = args.Sender as ITalretecNumberEditable;

			float fValue = 0.0f;
			if( numberEditable != null)
			{
				// Convert.ToSingle turns a null Value into 0 and throws for a value it can't
				// convert, such as a non-numeric string.
				fValue = Convert.ToSingle(numberEditable.Value);
			}

			//
			// 각종 값 설정
			//

			// 파라미터셋 도메인을 생성한다.
			TalretecParameterSet chartPS = new TalretecParameterSet(SetId);

			TalretecParameterSet psChart = new TalretecParameterSet(40972);
			// No range clamping happens here, so a value such as 400 or -10 reaches the frame
			// unchanged.
			psChart.SetFloat(40965, 10, fValue);
			chartPS.SetItemSet(40972, psChart);

			// 차트의 설정된 속성 값을 사용한다.
			bool result = frame.ExecuteSetAction(ActionId, chartPS);

			psChart.Dispose();
            psChart = null;

			chartPS.Dispose();
			chartPS = null;

			return result;
		}

    }

	internal class Chart3DRotationYActor : HclFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
		{
			if( args == null )
				return false;

			// Frame을 얻어온다.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
				return false;


			// As with X, a missing editor sends 0.0.
			ITalretecNumberEditable numberEditable = args.Sender as ITalretecNumberEditable;

			float fValue = 0.0f;
			if( numberEditable != null)
			{
				fValue = Convert.ToSingle(numberEditable.Value);
			}

			//
			// 각종 값 설정
			//

			// 파라미터셋 도메인을 생성한다.
			TalretecParameterSet chartPS = new TalretecParameterSet(SetId);

			TalretecParameterSet psChart = new TalretecParameterSet(40972);
			psChart.SetFloat(40966, 10, fValue);
			chartPS.SetItemSet(40972, psChart);

			// 차트의 설정된 속성 값을 사용한다.
			bool result = frame.ExecuteSetAction(ActionId, chartPS);

			psChart.Dispose();
            psChart = null;

			chartPS.Dispose();
			chartPS = null;

			return result;
		}
	}

    /// <summary>
    /// Unlike the other toggles, the sender must be the concrete Check widget, so any other
    /// checkable sender returns false.
    /// </summary>
    internal class RightAngleAxesActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            // Frame을 얻어온다.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            Talretec.Controls.Widgets.Check chk = args.Sender as Talretec.Controls.Widgets.Check;
            if (chk == null)
                return false;

            //
            // 각종 값 설정
            //

            // 파라미터셋 도메인을 생성한다.
            TalretecParameterSet shapePS = new TalretecParameterSet(SetId);

            TalretecParameterSet psChart = new TalretecParameterSet(40972);
            // The flag goes into the 40972 domain used by the rotation actors, with type tag 9
            // rather than the 6 used for the 40969 toggles.
            psChart.SetUInt(40964, 9, (chk.IsChecked == true) ? 1 : 0);
            shapePS.SetItemSet(40972, psChart);

            // 도형의 설정된 속성 값을 사용한다.
            bool result = frame.ExecuteSetAction(ActionId, shapePS);

            psChart.Dispose();
            psChart = null;

            shapePS.Dispose();
            shapePS = null;

            return result;
        }
    }
}
