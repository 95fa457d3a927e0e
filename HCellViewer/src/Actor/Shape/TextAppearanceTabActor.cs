using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hcl;
using Hcl.Actor;
using HclAppModule;
using BriraTor;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Controls.Manager;
using Talretec.Office.Util;

namespace Hcl.Actor.Shape
{
    #region FillTab_TextFill
	/**************************************************************************************
	 * [Action] 채우기(도형효과)-채우기에서 텍스트 채우기 탭을 선택하는 경우를 처리하는 Actor
	 *************************************************************************************/
	class TextFillTabActor : FillTabActor
	{
		#region Overrides

		/// <summary>
		/// Maps the text-fill tab index to an action: 0 clears the fill, 1 to 4 reapply a recent
		/// brush, and 6 is chart auto fill.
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
				return HclApp.ActorManager.Run("TextFillEmpty", Marker);
			}
			else if (save >= 1 && save <= 4)
			{
				// Tabs 3 and 4 are in the opposite order from the brush kinds GetRecentBrush
				// expects, so the two are swapped. Changing the tab layout means changing this
				// swap too.
				if (save == 3)
					save = 4;
				else if (save == 4)
					save = 3;

				BriraTor.TalretecParameterSet recentParam = uiHelper.GetRecentBrush(save, false, true);
				if (recentParam == null)
					return false;

				// The recent brush is passed straight to action 45736 without being wrapped in a
				// pen set, unlike the outline path.
				bool result = frame.ExecuteSetAction(45736, recentParam);
				// The parameter set is disposed after the action has run and whatever the result
				// was.
				recentParam.Dispose();
				recentParam = null;
				return result;
			}
			else if (save == 6 && uiHelper.GetSelectedChartForm() != -1)
			{
                return HclApp.ActorManager.Run( "ChartFillAuto", Marker);
			}
			return false;
		}
        #endregion
    }

    /*************************************************************************
	 * [Action] 채우기(텍스트)-없음: 텍스트 채우기 없음을 적용하는 Actor
	 ************************************************************************/
	class TextFillZoneHeaderColorActor : ColorButtonActor
	{
		public TextFillZoneHeaderColorActor()
			: base(HclAppProperty.Key.BRUSH_COLOR_TEXT, "TextFillEmpty")
		{
		}
	}

	/********************************************************************
	 * [Action] 채우기(텍스트)-색: 테마색이나 표준색을 선택해 적용하는 Actor
	 *******************************************************************/
    class ShapeTextFillColorActor : ColorButtonActor
    {
        public ShapeTextFillColorActor()
            : base(HclAppProperty.Key.BRUSH_COLOR_TEXT, "TextFillEmpty")
        {
        }

    }

    // 글꼴 - 채우기(텍스트) 색 목록을 출력하는 Actor
    class ShapeTextFillColorListActor : ColorPickerActor
    {
        public ShapeTextFillColorListActor()
            : base(HclAppProperty.Key.BRUSH_COLOR_TEXT)
        {

        }
    }
    #endregion

    #region FillTab_Gradient
	/******************************************************************************************
	 * [Action] 채우기(텍스트)-그라데이션색-그라디언트 정지점 컨트롤의 변경을 처리하는 Actor
	 *****************************************************************************************/
	class TextFillGradientStopActor : GradientStopActor
	{
		public TextFillGradientStopActor()
		{
            actionId = 45736;
		}
	}
	#endregion

	#region LineTab_TextOutline

	/*******************************************************************************
	 * [Action] 채우기(도형 윤곽선)-채우기에서 텍스트 윤곽선 탭을 선택하는 경우처리
	 ******************************************************************************/
	class TextOutlineTabActor : LineTabActor
	{
		/// <summary>
		/// Text-outline counterpart of the fill tab: 0 clears the outline, 1 and 2 reapply a recent
		/// pen brush with no index swap, and 3 is chart auto line.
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
				return HclApp.ActorManager.Run("TextOutlineEmpty", Marker);
			}
			else if (save >= 1 && save <= 2)
			{
				BriraTor.TalretecParameterSet recentParam = uiHelper.GetRecentBrush(save, true, true);
				if (recentParam == null)
					return false;
				// Outline brushes must sit inside a 32789 pen set under key 40971 before action
				// 45735 runs. TextFillTabActor passes its brush bare.
				BriraTor.TalretecParameterSet stateParam = new BriraTor.TalretecParameterSet(32789);
				stateParam.SetItemSet(40971, recentParam);
				bool result = frame.ExecuteSetAction(45735, stateParam);
				// Both sets are disposed after the action has run, whatever the result was.
				recentParam.Dispose();
				recentParam = null;
				stateParam.Dispose();
				stateParam = null;
				return result;
			}
			else if (save == 3 && uiHelper.GetSelectedChartForm() != -1)
			{
                return HclApp.ActorManager.Run( "ChartLineAuto",Marker);
			}
			return false;
		}
	}
	#endregion
	#region LineTab_OutlineElement

	/*********************************************************************
	 * [Action] 도형 윤곽선(텍스트)-색: 테마색이나 표준색을 선택해 적용하는 Actor
	 ********************************************************************/
	class TextOutlineZoneHeaderColorActor : ColorButtonActor
	{
		public TextOutlineZoneHeaderColorActor()
			: base(HclAppProperty.Key.PEN_COLOR_TEXT, "TextOutlineEmpty")
		{
		}
	}

	// 글꼴 - 도형 윤곽선(텍스트) 색을 적용하는 Actor
	class TextOutlineColorActor : ColorButtonActor
	{
		public TextOutlineColorActor()
			: base(HclAppProperty.Key.PEN_COLOR_TEXT, "TextOutlineEmpty")
		{
		}
	}
	#endregion
	#region LineTab_TextTransform

	// 글꼴 - 도형 윤곽선(텍스트) 색 목록을 출력하는 Actor
	class TextOutlineColorListActor : ColorPickerActor
	{
		public TextOutlineColorListActor()
			: base(HclAppProperty.Key.PEN_COLOR_TEXT)
		{

		}
	}
    #endregion
    #region LineTab_LineStyle

    /***********************************************************************************
	 * [Action] 도형 윤곽선(텍스트)-대시 종류 목록 컨트롤의 변경을 처리하는 Actor
	 **********************************************************************************/
	class TextDashStyleListActor : DashStyleListActor
	{
		/// <summary>
		/// Item 0 (the first dash entry) goes to its own action 45732. -1 means nothing is selected
		/// and runs no action.
		/// </summary>
		protected override int OnGetActionId(int groupIndex, int itemIndex)
		{
			if (itemIndex == -1)
				return -1;

			if (itemIndex == 0)
				return 45732;

			return base.OnGetActionId(groupIndex, itemIndex);
		}
	}
	#endregion
	#region LineTab_LineStyle
	/*********************************************************************************
	 * [Action] 도형 윤곽선(텍스트)-두깨 목록 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************************/
	class TextPenWidthStyleListActor : PenWidthStyleListActor
	{
	}
    #endregion
    #region LineTab_TextTransform

    /********************************************************************************
     * [Action] 도형 윤곽선(텍스트)-변환 안함 컨트롤의 변경을 처리하는 Actor
     *******************************************************************************/
	class TextTransformNoneActor : HclParamActor
	{
	}
    #endregion
    #region LineTab_TextTransform

    /********************************************************************************
	 * [Action] 도형 윤곽선(텍스트)-변환 목록 컨트롤의 변경을 처리하는 Actor
	 *******************************************************************************/
	class TextTransformListActor : HclSelectEditableActor
	{
		/// <summary>
		/// Only the follow-path list is group 0; every other id, including unknown ones, is treated
		/// as group 1.
		/// </summary>
		protected override int OnGetGroupIndex(string id)
		{
			if (id == "IDC_TextTransformFollowPathList")
				return 0;
			else
				return 1;
		}
	}
    #endregion

    #region EffectTab_TextShadow

    // 도형 효과 - 그림자 헤더의 설정을 처리하는 Actor
    class TextShadowZoneHeaderActor : ShapeShadowZoneHeaderActor
	{
	}

	/********************************************************************************
	 * [Action] 그림자 효과(텍스트)-없음 컨트롤의 변경을 처리하는 Actor
	 *******************************************************************************/
	class TextShadowNoneActor : HclParamActor
	{
	}
	#endregion
    #region EffectTab_Reflection

    // 도형 효과 - 반사 헤더의 설정을 처리하는 Actor
    class TextReflectionZoneHeaderActor : ShapeReflectionZoneHeaderActor
	{
	}
    #endregion
    #region EffectTab_Glow

    // 3D 서식 - 네온 효과 헤더의 설정을 처리하는 Actor
    class TextGlowZoneHeaderActor : ShapeGlowZoneHeaderActor
	{
	}
    #endregion
    #region EffectTab_TextShadow

    /******************************************************************************
	 * [Action] 그림자 종류 목록(텍스트) 컨트롤의 변경을 처리하는 Actor
	 ******************************************************************************/
	class TextShadowListActor : ShapeShadowListActor
	{
	}

	/*********************************************************************
	 * [Action] 도형 효과-그림자 옵션창의 투명도 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextShadowTransparencyActor : ShapeShadowTransparencyActor
	{
		/// <summary>
		/// Each text shadow actor reuses the shape shadow logic and only swaps the parameter type
		/// to TEXT_SHADOW.
		/// </summary>
		protected override ParameterType GetParameterType()
		{
			return ParameterType.TEXT_SHADOW;
		}
	}

	/*********************************************************************
	 * [Action] 도형 효과-그림자 옵션창의 흐림 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextShadowBlurActor : ShapeShadowBlurActor
	{
		protected override ParameterType GetParameterType()
		{
			return ParameterType.TEXT_SHADOW;
		}
	}

	/*********************************************************************
	 * [Action] 도형 효과-그림자 옵션창의 크기 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextShadowSizeActor : ShapeShadowSizeActor
	{
		protected override ParameterType GetParameterType()
		{
			return ParameterType.TEXT_SHADOW;
		}
	}

	/*********************************************************************
	 * [Action] 도형 효과-그림자 옵션창의 기울이기 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextShadowSkewActor : ShapeShadowSkewActor
	{
		protected override ParameterType GetParameterType()
		{
			return ParameterType.TEXT_SHADOW;
		}
	}

	/*********************************************************************
	 * [Action] 도형 효과-그림자 옵션창의 거리 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextShadowDistanceActor : ShapeShadowDistanceActor
	{
		protected override ParameterType GetParameterType()
		{
			return ParameterType.TEXT_SHADOW;
		}
	}

	/*********************************************************************
	 * [Action] 도형 효과-그림자 옵션창의 각도 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextShadowAngleActor : ShapeShadowAngleActor
	{
		protected override ParameterType GetParameterType()
		{
			return ParameterType.TEXT_SHADOW;
		}
	}

	// 도형 효과 - 그림자 색 목록을 출력하는 Actor
	class TextShadowColorListActor : ShapeShadowColorListActor
	{
	}

	// 도형 효과 - 그림자 옵션 창을 출력하는 Actor
	class TextShadowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Same zone as the shape shadow dialog, but opened on tab 3 instead of tab 1.
		/// </summary>
		public TextShadowOptionDlgActor()
		{
			TabIndex = 3;
			ZoneId = "IDC_Shadow";
		}
	}
    #endregion
    #region EffectTab_Reflection

    // 도형 효과 - 반사 종류 목록의 변경을 처리하는 Actor
    class TextReflectionNoneActor : HclParamActor
	{
	}

	class TextReflectionListActor : ShapeReflectionListActor
	{
	}
    
	// 도형 효과 - 반사 옵션창의 투명도 컨트롤의 변경을 처리하는 Actor
	class TextReflectionTransparencyActor : ShapeReflectionTransparencyActor
	{
		
	}

	// 도형 효과 - 반사 옵션창의 크기 컨트롤의 변경을 처리하는 Actor
	class TextReflectionSizeActor : ShapeReflectionSizeActor
	{
		
	}	

	// 도형 효과 - 반사 옵션창의 거리 컨트롤의 변경을 처리하는 Actor
	class TextReflectionDistanceActor : ShapeReflectionDistanceActor
	{
		
	}

	// 도형 효과 - 반사 옵션창의 흐림 컨드롤의 변경을 처리하는 Actor
	class TextReflectionBlurActor : ShapeReflectionBlurActor
	{

	}
    #endregion
    #region EffectTab_Glow

    /*********************************************************************************
	 * [Action] 네온 효과(텍스트)-없음 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************************/
	class TextGlowNoneActor : HclParamActor
	{
	}

	/*********************************************************************
	 * [Action] 네온 효과-네온 옵션창의 투명도 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextGlowTransparencyActor : ShapeGlowTransparencyActor
	{
	}

	/*********************************************************************
	 * [Action] 네온 효과-네온 옵션창의 크기 컨트롤의 변경을 처리하는 Actor
	 ********************************************************************/
	class TextGlowSizeActor : ShapeGlowSizeActor
	{
		
	}

	/******************************************************************************
	 * [Action] 텍스트 효과-네온 종류 목록 컨트롤의 변경을 처리하는 Actor
	 *****************************************************************************/
	class TextGlowListActor : ShapeGlowListActor
	{
	}

	// 3D 서식 - 네온 효과 종류 목록의 색을 출력하는 Actor
	class TextGlowColorListActor : ShapeGlowColorListActor
	{
	}

	// 도형 효과 - 네온 효과 옵션창을 출력하는 Actor
	class TextGlowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the glow zone on tab 3.
		/// </summary>
		public TextGlowOptionDlgActor()
		{
			TabIndex = 3;
			ZoneId = "IDC_Glow";
		}
	}
    // 도형 효과 - 반사 옵션 창을 출력하는 Actor
    class TextReflectionOptionDlgActor : ObjectPropertyWorkspaceBaseActor
	{
		/// <summary>
		/// Opens the reflection zone on tab 3.
		/// </summary>
		public TextReflectionOptionDlgActor()
		{
			TabIndex = 3;
			ZoneId = "IDC_Reflection";
		}
	}
    #endregion
    /******************************************************************************************
     * [단위 Actor 객체] 워크스페이스[도형 효과-변환] 옵션 창을 출력하는 Actor
     *****************************************************************************************/
    class TextTransformOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextTransformOptionDlgActor()
        {
            TabIndex = 3;
            // The zone id is used exactly as spelled; it must match the id in the workspace
            // layout.
            ZoneId = "IDC_Trnasform";
        }
    }
    
}
