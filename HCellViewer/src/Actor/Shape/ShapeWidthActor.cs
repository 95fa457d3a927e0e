/*
 * Handles the shape workspace controls: the width and height spins, the position list, the picture
 * save dialog, fill and outline tab selection, and solid and gradient brush sets. The width and
 * height actors each find the opposite spin in their parent view. They then ask
 * ShapeWidthValueRestrict whether the new value keeps the other dimension within its maximum under
 * a locked ratio, apply the value through the base number actor, record a macro entry when
 * recording is on, and refresh the other spin. The remaining actors either map a selected index to
 * an action id or actor name, or build a nested TalretecParameterSet and run it on the current
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hcl;
using Hcl.Actor;
using HclAppModule;
using BriraTor;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Office.Util;

namespace Hcl.Actor.Shape
{
    //도형 상황별 width, height 값제한 
    class ShapeWidthValueRestrict
    {
        //도형의 height width 값 제한
        public static bool IsActionValue(Spin current, Spin other)
        {
            // With no current frame, or below with no UI helper, the value is rejected rather than
            // passed unchecked.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            BriraTor.TalretecParameterSet nvPr = null;

            // The ratio lock counts as on only when the helper returns a property set and its
            // check flag under 40963 is set; a null set means no lock, so the value passes.
            bool lockAspRatio
            = (nvPr = uiHelper.GetNvPrSet()) != null
            && NvPrUtil.GetCheck(nvPr, 40963) == true;

            if (lockAspRatio == true)
            {
                // baseAspectRatio takes the frame's stored value for the dimension being edited,
                // read with id 45494 for the height spin and 45493 for any other spin.
                double baseAspectRatio = 0;

                // 비율이 알고 싶을 때는 width/height이어야 함.
                if (current.Id == "IDC_ShapeHeight")
                {
                    KeyValuePair<bool, float> height = uiHelper.GetValue(45494);
                    baseAspectRatio = height.Value;
                }
                else
                {
                    KeyValuePair<bool, float> width = uiHelper.GetValue(45493);
                    baseAspectRatio = width.Value;
                }

                // A zero or negative stored value falls back to 1 to avoid dividing by zero, so
                // the ratio then equals the typed value itself.
                if (baseAspectRatio <= 0)
                    baseAspectRatio = 1;

                double ratio = ((double)current.Value) / baseAspectRatio;

                // Example: a width of 200 typed against a stored width of 100 gives ratio 2; with
                // the height spin at 150 and its Max at 250, 150 × 2 = 300 exceeds 250, so the
                // current spin is updated with -1 and false is returned.
                if (((double)other.Value) * ratio > other.Max)
                {
                    (current as ITalretecView).Update(-1);
                    return false;
                }
            }

            // Reached when the lock is off or when the scaled other value fits within its maximum.
            return true;
        }
    }

    /// <summary>
    /// Width spin actor: OnRun gates the edit with the ratio check, lets the base number actor
    /// apply it, records it for a macro and refreshes the height spin; previous-type commands stop
    /// right after the check, before anything is applied or recorded.
    /// </summary>
    class ShapeWidthActor : HclNumberEditableActor
    {
        /// <summary>
        /// Cached height spin, looked up from the sender's parent on the first run that brings a
        /// Spin sender with a parent; once found it is reused and not searched again.
        /// </summary>
        private ITalretecView ShapeHeightWidget = null;

        // Default Action 실행
        protected override bool OnRun(RunEventArgs args)
        {
            // 반대편에 있는 widget 구하기
            Spin spin = args.Sender as Spin;
            if (spin != null && ShapeHeightWidget == null && (spin as Talretec.Controls.Views.View).Parent != null)
            {
                // The plain id is tried first, then the one ending in WS, so the same actor works
                // in either layout that holds one of the two.
                ShapeHeightWidget = (spin as Talretec.Controls.Views.View).Parent.Find("IDC_ShapeHeight", true);
                if (ShapeHeightWidget == null)
                {
                    ShapeHeightWidget = (spin as Talretec.Controls.Views.View).Parent.Find("IDC_ShapeHeightWS", true);
                }
            }
            // Without an opposite spin there is nothing to check the ratio against, so the edit is
            // dropped.
            Spin otherSpin = ShapeHeightWidget as Spin;
            if (otherSpin == null)
                return false;
            //입력값 제한
            if (ShapeWidthValueRestrict.IsActionValue(spin, otherSpin) == false)
            {
                (spin as ITalretecView).Update(-1);
                return false;
            }

            // previous 이벤트만 들어오므로 바로 종료
            if (CommandTypeUtil.IsPrevious(args.CommandType))
                return false;

            // The base actor applies the value; if it reports failure, nothing is recorded and the
            // height spin is not refreshed.
            if (base.OnRun(args) == false)
                return false;

            // Recording takes two paths: an edit from the workspace spin is stored in the frame's
            // ModifiedControlDic under the width key, while an edit from any other spin is
            // recorded at once through RecordSetWidthMacro.
            FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
            if (frame != null
                && HclApp.Instance.Current.DocProxy.IsMacroRecord())
            {
                string workSpaceStr = "IDC_ShapeWidthWS";
                double defaultWidth = 0;
                bool hasData = frame.WorkspaceManager.ModifiedControlDic.TryGetValue(WorkspaceManager.ModifiedControl.EnumShapeWidth, out defaultWidth);

                //아이디가 workSpaceStr와 일치하면 기존 값 삭제하고 새로운 값 추가
                if ((spin as Talretec.Controls.Widgets.Widget).Id.Equals(workSpaceStr))
                {
                    // An existing entry is removed before Add, so the entry always holds only the
                    // latest width.
                    if (hasData == true)
                    {
                        frame.WorkspaceManager.ModifiedControlDic.Remove(WorkspaceManager.ModifiedControl.EnumShapeWidth);
                    }
                    frame.WorkspaceManager.ModifiedControlDic.Add(WorkspaceManager.ModifiedControl.EnumShapeWidth, spin.Value);
                }
                else
                {
                    HclApp.Instance.Current.DocProxy.RecordSetWidthMacro(spin.Value);
                }
            }
            // The height spin is refreshed with Update(-1) only after a successful, non-previous
            // apply.
            if (ShapeHeightWidget != null)
                ShapeHeightWidget.Update(-1);
            return true;
        }

        // ActionData 설정
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // OnGetParameterSet is an override, so the base actor calls it for the set it applies:
            // the spin value as a float under 28672 in a set of this actor's SetId.
            TalretecParameterSet size_param = new TalretecParameterSet(SetId);
            size_param.SetFloat(28672, 10, (float)value);
            return size_param;
        }
    }

    /// <summary>
    /// Mirror of ShapeWidthActor for the height spin, with a different order: previous-type
    /// commands still pass through base.OnRun and macro recording, and only the width refresh at
    /// the end is skipped for them.
    /// </summary>
    class ShapeHeightActor : HclNumberEditableActor
    {
        /// <summary>
        /// Cached width spin, found on first use by searching the sender's parent for
        /// IDC_ShapeWidth, then IDC_ShapeWidthWS.
        /// </summary>
        private ITalretecView ShapeWidthWidget = null;

        // Default Action 실행
        protected override bool OnRun(RunEventArgs args)
        {
            // 반대편에 있는 widget 구하기
            Spin spin = args.Sender as Spin;
            if (spin != null && ShapeWidthWidget == null && (spin as Talretec.Controls.Views.View).Parent != null)
            {
                ShapeWidthWidget = (spin as Talretec.Controls.Views.View).Parent.Find("IDC_ShapeWidth", true);
                if (ShapeWidthWidget == null)
                {
                    ShapeWidthWidget = (spin as Talretec.Controls.Views.View).Parent.Find("IDC_ShapeWidthWS", true);
                }
            }
            Spin otherSpin = ShapeWidthWidget as Spin;
            if (otherSpin == null)
                return false;
            //입력값 제한
            if (ShapeWidthValueRestrict.IsActionValue(spin, otherSpin) == false)
            {
                (spin as ITalretecView).Update(-1);
                return false;
            }

            if (base.OnRun(args) == false)
                return false;

            FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
            if (frame != null
                && HclApp.Instance.Current.DocProxy.IsMacroRecord())
            {
                // Same two-path recording as the width actor, keyed by EnumShapeHeight and matched
                // against the height workspace id.
                string workSpaceStr = "IDC_ShapeHeightWS";
                double defaultWidth = 0;
                bool hasData = frame.WorkspaceManager.ModifiedControlDic.TryGetValue(WorkspaceManager.ModifiedControl.EnumShapeHeight, out defaultWidth);

                //아이디가 workSpaceStr와 일치하면 기존 값 삭제하고 새로운 값 추가
                if ((spin as Talretec.Controls.Widgets.Widget).Id.Equals(workSpaceStr))
                {
                    if (hasData == true)
                    {
                        frame.WorkspaceManager.ModifiedControlDic.Remove(WorkspaceManager.ModifiedControl.EnumShapeHeight);
                    }
                    frame.WorkspaceManager.ModifiedControlDic.Add(WorkspaceManager.ModifiedControl.EnumShapeHeight, spin.Value);
                }
                else
                {
                    HclApp.Instance.Current.DocProxy.RecordSetHeightMacro(spin.Value);
                }
            }
            //previous 이벤트인 경우 ShapeWidth를 업데이트하지 않는다.
            if (args.CommandType == CommandType.Previous)
                return false;

            if (ShapeWidthWidget != null)
                ShapeWidthWidget.Update(-1);

            return true;
        }

        // ActionData 설정
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // Same layout as the width set: the value as a float under 28672.
            TalretecParameterSet size_param = new TalretecParameterSet(SetId);
            size_param.SetFloat(28672, 10, (float)value);
            return size_param;
        }
    }

    /******************************************************************************************
	 * [단위 Actor 객체] 워크스페이스[개체 위치 지정] 목록 컨트롤의 변경을 처리하는 Actor
	 *****************************************************************************************/
	class ObjectPositionActor : HclSelectEditableActor
	{
		/// <summary>
		/// Returns false for a sender that is not select-editable, whose id the group lookup
		/// rejects with -1, or that has no selection.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
			if (sender == null)
				return false;

			if (OnGetGroupIndex(sender.Id) == -1)
				return false;

			// 진짜 선택된 인덱스 값
			int index = sender.SelectedIndex;
			if (index == -1)
				return false;

			// Indexes 0, 1 and 2 map to actions 54913, 54914 and 54915; any higher index keeps the
			// initial 54913.
			int actionId = 54913;
			if (index == 0)
			{
				actionId = 54913;
			}
			else if (index == 1)
			{
				actionId = 54914;
			}
			else if (index == 2)
			{
				actionId = 54915;
			}

			int result = 0;
			if (actionId != -1)
				result = HclAppModule.HclActionManager.GetInstance().DoAction(Marker, actionId);

			// Only a DoAction result of exactly 1 counts as success; any other value, 0 included,
			// yields false.
			if (result == 1)
				return true;

			return false;
		}
    }

    /********************************************************************************
	 * [Action] 그림 저장 대화상자를 출력해 선택한 파일로 그림을 저장하는 Actor
	 *******************************************************************************/
	class SavePictureDlgActor : HclFrameActor
	{
		/// <summary>
		/// Opens the image save dialog owned by the current frame window and, on confirmation,
		/// executes this actor's ActionId with the chosen path.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			//attach
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			// 공통적으로 사용할 파일 이름 다이얼로그 객체.
			HclFileDialogManager.HclFileDialogInfo info = null;
			// The suggested file name is the localized IDS_Picture text followed by 01.
			string fileName = HclApp.StringManager.GetString("IDS_Picture", false) + "01";
			// OnPopupDialog fills info through ref; even when it returns true, info must be
			// non-null and have a non-empty FileName before anything is saved.
			if (HclFileDialogManager.Instance.OnPopupDialog(ref info, Marker, frame.FrameWindow.GetWindowHandle(true), HclFileDialogManager.Type.SAVE_IMAGE, 0, fileName))
			{
				// 파일이 열리지 않은 경우
				if (info == null)
					return false;

				// 파일이름이 없는 경우. 파일처럼 지정을 했을 때
				if (string.IsNullOrEmpty(info.FileName) == true)
					return false;

				// The path is carried as a one-element string array stored under 28672 in a set
				// with id 2153.
				BriraTor.TalretecParameterSet param = new BriraTor.TalretecParameterSet(2153);
				BriraTor.TalretecParameterArray array = new BriraTor.TalretecParameterArray(1);
				array.SetString(0, info.FileName);
				param.SetItemArray(28672, array);

				bool result = frame.ExecuteSetAction(ActionId, param);
				// Both parameter objects are disposed after ExecuteSetAction returns and before
				// its result is handed back.
				array.Dispose();
				array = null;
				param.Dispose();
				param = null;
				return result;
			}

			return false;
		}
    }

    /*************************************************************************
	 * [Action] 채우기(도형)-없음: 도형 채우기 없음을 적용하는 Actor
	 ************************************************************************/
    class FillZoneHeaderColorActor : ColorButtonActor
    {
        /// <summary>
        /// Passes the brush colour key and the actor name FillEmpty, the same name FillTabActor
        /// runs when its first tab is chosen.
        /// </summary>
        public FillZoneHeaderColorActor()
            : base(HclAppProperty.Key.BRUSH_COLOR, "FillEmpty")
        {
        }
    }

    /**********************************************************************
	 * [Action] 윤곽선(도형)-없음: 윤곽선 채우기 없음을 적용하는 Actor
	 *********************************************************************/
    class OutlineZoneHeaderColorActor : ColorButtonActor
    {
        /// <summary>
        /// Same pattern for the outline colour key with OutlineEmpty, the name LineTabActor runs
        /// for its first tab.
        /// </summary>
        public OutlineZoneHeaderColorActor()
            : base(HclAppProperty.Key.OUTLINE_COLOR, "OutlineEmpty")
        {
        }
    }

    /************************************************************************************
     * [Action] 워크스페이[채우기 효과]-그라디언트 미리 설정 색 선택을 처리하는 Actor
     ***********************************************************************************/
    class GradientPresetListActor : HclSelectEditableActor
    {
    }
    /*************************************************************************************
     * [Action] 워크스페이[채우기 윤곽선]-그라디언트 미리 설정 색 선택을 처리하는 Actor
     ************************************************************************************/
    class OutlineGradientPresetListActor : HclSelectEditableActor
    {
    }

	/**********************************************************************
	 * [Action] 채우기(그림)-채우기에서 그림 채우기/질감 채우기 탭을 선택하는 경우를 처리하는 Actor
	 *********************************************************************/
	class FillTabActor : HclFrameActor
	{
		/// <summary>
		/// Maps the selected fill tab to an action. Tab 0 runs FillEmpty, tabs 1 to 4 reapply the
		/// most recent brush of that kind, and tab 6 runs ChartFillAuto only when a chart form is
		/// selected. Any other index, 5 included, returns false.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			//Sender
			Tab tab = args.Sender as Tab;
			if (tab == null)
				return false;

			//Attach
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			int save = tab.SelectedIndex;
			if (save == 0)
			{
				return HclApp.ActorManager.Run("FillEmpty", Marker);
			}
			else if (save >= 1 && save <= 4)
			{
				// Tabs 3 and 4 swap before the brush lookup: tab 3 asks GetRecentBrush for kind 4
				// and tab 4 for kind 3, while tabs 1 and 2 pass through unchanged.
				if (save == 3)
					save = 4;
				else if (save == 4)
					save = 3;

				BriraTor.TalretecParameterSet recentParam = uiHelper.GetRecentBrush(save, false, false);
				if (recentParam == null)
					return false;

				// The recent brush set is executed as it is under action 45448 and then disposed;
				// a missing brush returns false without running anything.
				bool result = frame.ExecuteSetAction(45448, recentParam);
				recentParam.Dispose();
				recentParam = null;
				return result;
			}
			else if (save == 6 && uiHelper.GetSelectedChartForm() != -1)
			{
                return HclApp.ActorManager.Run("ChartFillAuto", Marker);
			}
			return false;
		}
	}

	/***********************************************************
     * [Action] 채우기(도형 윤곽선)-채우기에서 선 탭을 선택한 경우
	 **********************************************************/
	class LineTabActor : HclFrameActor
	{
		/// <summary>
		/// Same scheme for the outline tabs with fewer choices: 0 runs OutlineEmpty, 1 and 2
		/// reapply the recent brush with the second flag true, and 3 runs ChartLineAuto when a
		/// chart form is selected.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			//Sender
			Tab tab = args.Sender as Tab;
			if (tab == null)
				return false;

			//Attach
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			//클릭 위치에 따라 다음 액션을 진행 한다.
			int save = tab.SelectedIndex;
			if (save == 0)
			{
				// 투명
				return HclApp.ActorManager.Run("OutlineEmpty", Marker);
			}
			else if (save >= 1 && save <= 2)
			{
				BriraTor.TalretecParameterSet recentParam = uiHelper.GetRecentBrush(save, true, false);
				if (recentParam == null)
					return false;
				// Unlike the fill path, the recent brush is nested under 40971 in a 32789 set
				// before action 45455 runs; GradientTypeActor uses the same wrapping when isPen is
				// set.
				BriraTor.TalretecParameterSet stateParam = new BriraTor.TalretecParameterSet(32789);
				stateParam.SetItemSet(40971, recentParam);
				bool result = frame.ExecuteSetAction(45455, stateParam);
				recentParam.Dispose();
				recentParam = null;
				stateParam.Dispose();
				stateParam = null;
				return result;
			}
			else if (save == 3 && uiHelper.GetSelectedChartForm() != -1)
			{
                return HclApp.ActorManager.Run("ChartLineAuto", Marker);
			}

			return false;
		}
	}

	/**************************************************************************************
	 * [Action] 채우기(단색)-색 : 색 선택 팔레트에 클릭 한 색에 따라 그림의 채우기 브러쉬와 펜을 설정
	 *************************************************************************************/
    class SolidBrushActor : HclNumberEditableActor
    {
        // ActionData 설정
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // 불투명도 값을 0.00~1.00 의 값으로 바꿔주어야 적용됨
            TalretecParameterSet param = new TalretecParameterSet(SetId);
            {
                TalretecParameterSet screen_param = new TalretecParameterSet(32783);
                // The control value is scaled by 0.01, so 75 becomes 0.75 and 100 becomes 1.0; it
                // is stored as a float under 40961 in a 32783 set nested under 40963.
                screen_param.SetFloat(40961, 10, Convert.ToSingle(value * 0.01));
                param.SetItemSet(40963, screen_param);
                param.SetUInt(40962, 6, 1);//도형 채우기 - 단색의 색 선택팔레트 항목 클릭 시 도형 채우기 모드가 단색으로 바뀌도록 함

				// The inner set is disposed once attached; only the outer set is returned to the
				// caller.
				screen_param.Dispose();
				screen_param = null;
            }
            return param;
        }
    }

    /**************************************************************************************
	 * [Action] 윤곽선(단색)-색 : 색 선택 팔레트에 클릭 한 색에 따라 그림의 채우기 브러쉬와 펜을 설정
	 *************************************************************************************/
    class OutlineSolidBrushActor : HclNumberEditableActor
    {
        // ActionData 설정
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // 불투명도 값을 0.00~1.00 의 값으로 바꿔주어야 적용됨
            TalretecParameterSet param = new TalretecParameterSet(SetId);
            {
                // Builds the same scaled value as SolidBrushActor but one level deeper, inside a
                // 32788 set that is placed under 40971 of the returned set.
                TalretecParameterSet penstyle = new TalretecParameterSet(32788);
                {
                    TalretecParameterSet screen_param = new TalretecParameterSet(32783);
                    screen_param.SetFloat(40961, 10, Convert.ToSingle(value * 0.01));
                    penstyle.SetItemSet(40963, screen_param);
                    penstyle.SetUInt(40962, 6, 1);
                    param.SetItemSet(40971, penstyle);

					screen_param.Dispose();
					screen_param = null;
                }

				penstyle.Dispose();
				penstyle = null;
            }
            return param;
        }
    }

    /**********************************************************************
	 * [Action] 채우기(그림)-채우기 방향선-종류 목록 컨트롤의 변경을 처리하는 Actor
	 *********************************************************************/
    class GradientTypeActor : HclFrameActor
    {
        protected ParameterType parameterType { get; set; }
        /// <summary>
        /// When true, OnRun wraps the gradient set under 40971 in a 32789 set before executing it;
        /// each subclass sets it in its constructor.
        /// </summary>
        protected bool isPen { get; set; }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Sender == null)
                return false;

            //attach
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            Talretec.Controls.Widgets.Widget button = args.Sender as Talretec.Controls.Widgets.Widget;
            if (button == null)
                return false;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            // The sender's widget id selects the gradient kind through widgetMap; an empty or
            // unmapped id stops here.
            GradationType gradationType = GetGradationType(button.Id);
            if (gradationType == GradationType.None)
                return false;

            bool result = false;

            BriraTor.TalretecParameterSet workSet = null;
            BriraTor.TalretecParameterSet pathSet = null;

            // The path kind is built locally as a 32788 set holding a 32785 set, with 3 under
            // 40961 and 2 under the outer 40962. Linear, radar and square come from
            // GetDefaultGradientSet, called with their enum values 0, 1 and 2.
            if (gradationType == GradationType.Path)
            {
                workSet = new BriraTor.TalretecParameterSet(32788);
                pathSet = new BriraTor.TalretecParameterSet(32785);
                pathSet.SetInt(40961, 6, 3);

				workSet.SetItemSet(40964, pathSet);
                workSet.SetUInt(40962, 6, 2);
            }
            else
            {
                workSet = uiHelper.GetDefaultGradientSet((int)gradationType);
            }

            // On a null workSet, any local pathSet is disposed before false is returned.
            if (workSet == null)
            {
                if (pathSet != null)
                {
                    pathSet.Dispose();
                }
                return false;
            }

            if (isPen)
            {
                BriraTor.TalretecParameterSet penParam = new BriraTor.TalretecParameterSet(32789);
                penParam.SetItemSet(40971, workSet);
                result = frame.ExecuteSetAction(ActionId, penParam);
                penParam.Dispose();
                penParam = null;
            }
            else
            {
                result = frame.ExecuteSetAction(ActionId, workSet);
            }

            // Cleanup runs for both branches, including the set returned by GetDefaultGradientSet.
            if (pathSet != null)
            {
                pathSet.Dispose();
            }
            if (workSet != null)
            {
                workSet.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Linear starts at 0, and the enum value is the index passed to GetDefaultGradientSet;
        /// None at -1 marks an unknown widget.
        /// </summary>
        private enum GradationType { None = -1, Linear, Radar, Square, Path };
        
        /// <summary>
        /// Per-instance map from gradient button ids to kinds; any id not listed resolves to None.
        /// </summary>
        Dictionary<string, GradationType> widgetMap = new Dictionary<string, GradationType>()
        { 	{ "IDC_Gradient_Linear", GradationType.Linear}, 
		    { "IDC_Gradient_Radar", GradationType.Radar}, 
		    { "IDC_Gradient_Square", GradationType.Square},
            { "IDC_Gradient_Path", GradationType.Path}
        };

        private GradationType GetGradationType(string id)
        {
            if (string.IsNullOrEmpty(id) || widgetMap.ContainsKey(id) == false)
            {
                return GradationType.None;
            }

            return widgetMap[id];
        }
    }

    /**************************************************
     * [Action] 도형 채우기-그라디언트 타입 변경 Action
     *************************************************/
    class FillGradientTypeActor : GradientTypeActor
    {
        /// <summary>
        /// Shape fill: the gradient set is executed directly, without a pen wrapper.
        /// </summary>
        public FillGradientTypeActor()
        {
            isPen = false;
            parameterType = ParameterType.FILL;
        }
    }
    /*******************************************************
     * [Action] 도형 윤곽선-그라디언트 타입 변경 Action
     *******************************************************/
    class OutlineGradientTypeActor : GradientTypeActor
    {
        /// <summary>
        /// Shape outline: isPen makes OnRun wrap the gradient set in a pen set before executing it.
        /// </summary>
        public OutlineGradientTypeActor()
        {
            isPen = true;
            parameterType = ParameterType.BORDER; 
        }
    }
    /**********************************************
     * [Action] 텍스트 채우기-그라디언트 타입 변경
     **********************************************/
    class TextGradientTypeActor : GradientTypeActor
    {
        public TextGradientTypeActor()
        {
            isPen = false;
            parameterType = ParameterType.TEXT_FILL;
        }
    }
    /********************************************************
     * [Action] 텍스트 채우기 윤곽선-그라디언트 타입 변경 Action
     *******************************************************/
    class TextOutlineGradientTypeActor : GradientTypeActor
    {
        public TextOutlineGradientTypeActor()
        {
            isPen = true;
            parameterType = ParameterType.TEXT_BORDER;
        }
    }
    /*********************************************************************************
     * [Action] MarkerItem 그라디언트 채우기 - 그라디언트 종류 목록의 변경을 처리하는 Actor
     ********************************************************************************/
    class MarkerFillGradientTypeActor : GradientTypeActor
    {
        public MarkerFillGradientTypeActor()
        {
            isPen = false;
            parameterType = ParameterType.MARKER_FILL;
        }
    }
    /*********************************************************************************
     * [Action] MarkerItem 그라디언트 윤곽선 - 그라디언트 종류 목록의 변경을 처리하는 Actor
     ********************************************************************************/
    class MarkerOutlineGradientTypeActor : GradientTypeActor
    {
        public MarkerOutlineGradientTypeActor()
        {
            isPen = true;
            parameterType = ParameterType.MARKER_BORDER;
        }
    }

	// 도형 채우기-그라디언트 - 그라디언트 방향 목록의 변경을 처리하는 Actor
	class GradationDirectionListActor : FillGradationListActor
	{
	}

    /**********************************************************************
	 * [Action] 채우기(그림)-채우기 방향선-각도 컨트롤의 변경을 처리하는 Actor
	 *********************************************************************/
	class GradientBrushAngleActor : HclNumberEditableActor
	{
        // ActionData 설정
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // Stores the angle as a float under 40962 in a 32785 set nested under 40964, with the
            // outer 40962 set to 2, the same outer layout GradientTypeActor builds for the path
            // kind.
            TalretecParameterSet workSet = new TalretecParameterSet(SetId);

            TalretecParameterSet pathSet = new TalretecParameterSet(32785);
            pathSet.SetFloat(40962, 10, (float)value);
            workSet.SetItemSet(40964, pathSet);
            workSet.SetUInt(40962, 6, 2);

            // The nested set is disposed after attaching; the outer set is returned for the base
            // actor to apply.
            pathSet.Dispose();
            pathSet = null;

            return workSet;
        }
	}

}
