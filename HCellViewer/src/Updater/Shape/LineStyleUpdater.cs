/*
 * Shows or hides a line-style panel and fills its dash, width, cap, join, compound and arrow
 * controls from the current pen parameter set. OnUpdate first derives a pen type from the
 * UIHelper; for types 0 and 3 it hides every child of the panel and stops without fetching the pen
 * set. Otherwise it shows the children, fetches the set through the overridable GetPenSet, copies
 * each existing item into its control or clears the control when the item is missing, and disposes
 * the set at the end. On 3D charts a helper flag decides whether the cap, join and compound combos
 * are enabled.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;

using BriraTor;
using HclAppModule;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Shape
{
	internal class LineStyleUpdater : HclUpdater
	{
		/// <summary>
		/// When true, the pen type comes from GetTextBrushType(true) instead of GetPenBrushType;
		/// the constructor sets it false.
		/// </summary>
		protected bool isTextTab;

		public LineStyleUpdater()
		{
			isTextTab = false;
		}

		/// <summary>
		/// Returns the LINE parameter set of the current frame's UIHelper, or null when there is no
		/// frame or helper; OnUpdate disposes whatever it gets back, and being virtual lets a
		/// derived class supply a different set.
		/// </summary>
		protected virtual TalretecParameterSet GetPenSet()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return null;
			}

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null)
			{
				return null;
			}

			return helper.GetParameterSet(HclAppModule.ParameterType.LINE, -1, -1);
		}

		protected override void OnUpdate(Widget widget, Int32 flag)
		{
			//widget이 없으면 return;
			if (widget == null)
			{
				return;
			}

			Talretec.Controls.Panels.Linear panel = widget as Talretec.Controls.Panels.Linear;
			if (panel == null)
			{
				return;
			}

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null)
			{
				return;
			}

			Int32 penType = -1;
			if (isTextTab)
			{
				penType = helper.GetTextBrushType(true);
			}
			else
			{
				penType = helper.GetPenBrushType();
			}

			Int32 iSelectedChartForm = helper.GetSelectedChartForm();
			// With a chart form selected (anything but -1), type 7 is treated like 3 and so also
			// takes the hide branch below; with no chart form selected, 7 keeps the panel shown.
			if (iSelectedChartForm != -1)
			{
				if (penType == 7)
				{
					penType = 3;
				}
			}

			// Types 0 and 3 hide all direct children and return before any pen set is fetched;
			// every other type shows them again, undoing an earlier hide.
			if (penType == 0 || penType == 3)
			{
				foreach (Widget child in panel.Children)
				{
					child.Visibility = AttrType.Visibility.Hide;
				}

				return;
			}
			else
			{
				foreach (Widget child in panel.Children)
				{
					child.Visibility = AttrType.Visibility.Show;
				}
			}

			TalretecParameterSet pPenSet = GetPenSet();
			if (pPenSet == null)
			{
				return;
			}

			Widget pWidget_DashStyleCombo = panel.Find("IDC_DashStyleCombo", true) as Widget;
			if (pWidget_DashStyleCombo != null)
			{
				Combo pCombo_DashStyleCombo = pWidget_DashStyleCombo as Combo;
				if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.PenDash))
				{
					// The combo index is the stored dash value plus one, so a stored 0 selects
					// item 1; -1 clears the selection when the item is missing.
					pCombo_DashStyleCombo.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.PenDash) + 1;
				}
				else
				{
					pCombo_DashStyleCombo.SelectedIndex = -1;
				}
			}

			Widget pWidget_ShapeLinePenWidth = panel.Find("IDC_ShapeLinePenWidth", true) as Widget;
			if (pWidget_ShapeLinePenWidth != null)
			{
				SpinCombo pSpinCombo_ShapeLinePenWidth = pWidget_ShapeLinePenWidth as SpinCombo;
				if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.PenWidth))
				{
					pSpinCombo_ShapeLinePenWidth.Value = (Double)pPenSet.GetFloat((Int32)ParameterType.PenWidth);
				}
				else
				{
					pSpinCombo_ShapeLinePenWidth.IsDontCare = true;
				}
			}

			//자신이 참조하는 프레임의 IsSupportPenEnablePropertyt값에 따라 펜 리스트를 비활성화해야한다. 우리쪽에서는 CanCustomDesign순으로 표현한다.
			Nullable<Boolean> bSupportPenEnableProperty = null;
			// Stays null unless the chart is 3D; when set, its value overrides the enabled state
			// of the cap, join and compound combos below, and when null their enabled state is
			// left as it was, apart from the join combo's chart-form rule.
			if( helper.Is3DChart() )
				bSupportPenEnableProperty = new Nullable<Boolean>( helper.Is3DChartPenEnable() );

			Widget pWidget_PenCapCombo = panel.Find("IDC_PenCapCombo", true) as Widget;
			if (pWidget_PenCapCombo != null)
			{
				// CanCustomDesign순의 표현
				if( bSupportPenEnableProperty != null )
					pWidget_PenCapCombo.IsEnabled = (Boolean)bSupportPenEnableProperty;

				Combo pCombo_PenCapCombo = pWidget_PenCapCombo as Combo;
				if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.PenCap))
				{
					pCombo_PenCapCombo.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.PenCap);
				}
				else
				{
					pCombo_PenCapCombo.SelectedIndex = -1;
				}
			}

			Widget pWidget_PenCombo = panel.Find("IDC_LineJoinStyleCombo", true) as Widget;
			if (pWidget_PenCombo != null)
			{
				// Chart form 15 disables the join combo and any other form enables it; on a 3D
				// chart the flag applied next replaces this choice, so form 15 with
				// Is3DChartPenEnable true ends up enabled.
				if (iSelectedChartForm == 15)
				{
					//펜 리스트를 비활성화 한다.
					pWidget_PenCombo.IsEnabled = false;
				}
				else
				{
					//펜 리스트를 활성화 한다.
					pWidget_PenCombo.IsEnabled = true;
				}

				// CanCustomDesign순의 표현
				if( bSupportPenEnableProperty != null )
					pWidget_PenCombo.IsEnabled = (Boolean)bSupportPenEnableProperty;

				Combo pCombo_PenCombo = pWidget_PenCombo as Combo;

				if (pPenSet.ItemExist((Int32)ParameterType.PenJoin))
				{
					// Maps the stored join value to a combo index: 0 selects 2, 1 selects 0, 2
					// selects 1; the stored value must lie in 0..2 because it indexes this array
					// directly.
					Int32[] JoinType = new Int32[] { 2, 0, 1 };
					pCombo_PenCombo.SelectedIndex = JoinType[pPenSet.GetUInt((Int32)ParameterType.PenJoin)];
				}
				else
				{
					pCombo_PenCombo.SelectedIndex = -1;
				}
			}

			Widget pWidget_LineCompoundListCombo = panel.Find("IDC_LineCompoundListCombo", true) as Widget;
			if (pWidget_LineCompoundListCombo != null)
			{
				// CanCustomDesign순의 표현
				if( bSupportPenEnableProperty != null )
					pWidget_LineCompoundListCombo.IsEnabled = (Boolean)bSupportPenEnableProperty;

				Combo pCombo_LineCompoundListCombo = pWidget_LineCompoundListCombo as Combo;
				if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.PenCompoundListCombo))
				{
					pCombo_LineCompoundListCombo.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.PenCompoundListCombo);
				}
				else
				{
					pCombo_LineCompoundListCombo.SelectedIndex = -1;
				}
			}

			// Fallback image shared by all four arrow buttons whenever the arrow action is
			// unchecked or the button's arrow item is missing.
			Talretec.Controls.Image pImage = HclApp.ImageManager.GetImage("sm_arrowstylelist.png");
			// Only when this action is checked are the four arrow buttons enabled and synced to
			// the pen set; otherwise each is disabled and shows the fallback image while its
			// nested list is left untouched.
			Boolean bIsCheckActivate = helper.IsCheckedAction((Int32)TalretecFormActionDefine.kActionShapeSpPrArrows);

			Widget pWidget_LineBeginStyleButton = panel.Find("IDC_LineBeginStyleButton", true) as Widget;
			if (pWidget_LineBeginStyleButton != null)
			{
				pWidget_LineBeginStyleButton.IsEnabled = bIsCheckActivate;

				if (bIsCheckActivate)
				{
					Button pButton_LineBeginStyleButton = pWidget_LineBeginStyleButton as Button;
					List pList_LineBeginStyleList = pWidget_LineBeginStyleButton.Find("IDC_LineBeginStyleList", true) as List;

					// The nested list's selection is set from the stored head type, then the
					// button copies the image and caption of the item at that index so it mirrors
					// the list; a missing item clears the list selection and restores the fallback
					// image.
					if (pPenSet.ItemExist((Int32)ParameterType.BeginHeadType))
					{
						pList_LineBeginStyleList.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.BeginHeadType);
						pButton_LineBeginStyleButton.Image = pList_LineBeginStyleList.GetItemAt(pList_LineBeginStyleList.SelectedIndex).GetImage() as Talretec.Controls.Image;
						pButton_LineBeginStyleButton.ToolTip = pList_LineBeginStyleList.GetItemAt(pList_LineBeginStyleList.SelectedIndex).Caption;
					}
					else
					{
						pList_LineBeginStyleList.SelectedIndex = -1;
						pButton_LineBeginStyleButton.Image = pImage;
					}
				}
				else
				{
					Button pButton_LineBeginStyleButton = pWidget_LineBeginStyleButton as Button;
					pButton_LineBeginStyleButton.Image = pImage;
				}
			}

			Widget pWidget_LineBeginSizeButton = panel.Find("IDC_LineBeginSizeButton", true) as Widget;
			if (pWidget_LineBeginSizeButton != null)
			{
				pWidget_LineBeginSizeButton.IsEnabled = bIsCheckActivate;

				if (bIsCheckActivate)
				{
					Button pButton_LineBeginSizeButton = pWidget_LineBeginSizeButton as Button;
					List pList_pList_LineBeginSizeList = pWidget_LineBeginSizeButton.Find("IDC_LineBeginSizeList", true) as List;

					if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.BeginHeadSize))
					{
						pList_pList_LineBeginSizeList.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.BeginHeadSize);
						pButton_LineBeginSizeButton.Image = pList_pList_LineBeginSizeList.GetItemAt(pList_pList_LineBeginSizeList.SelectedIndex).GetImage() as Talretec.Controls.Image;
						pButton_LineBeginSizeButton.ToolTip = pList_pList_LineBeginSizeList.GetItemAt(pList_pList_LineBeginSizeList.SelectedIndex).Caption;
					}
					else
					{
						pList_pList_LineBeginSizeList.SelectedIndex = -1;
						pButton_LineBeginSizeButton.Image = pImage;
					}
				}
				else
				{
					Button pButton_LineBeginSizeButton = pWidget_LineBeginSizeButton as Button;
					pButton_LineBeginSizeButton.Image = pImage;
				}
			}

			Widget pWidget_LineEndStyleButton = panel.Find("IDC_LineEndStyleButton", true) as Widget;
			if (pWidget_LineEndStyleButton != null)
			{
				pWidget_LineEndStyleButton.IsEnabled = bIsCheckActivate;
				if (bIsCheckActivate)
				{
					Button pButton_LineEndStyleButton = pWidget_LineEndStyleButton as Button;
					List pList_LineEndStyleList = pWidget_LineEndStyleButton.Find("IDC_LineEndStyleList", true) as List;

					if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.EndHeadType))
					{
						pList_LineEndStyleList.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.EndHeadType);
						pButton_LineEndStyleButton.Image = pList_LineEndStyleList.GetItemAt(pList_LineEndStyleList.SelectedIndex).GetImage() as Talretec.Controls.Image;
						pButton_LineEndStyleButton.ToolTip = pList_LineEndStyleList.GetItemAt(pList_LineEndStyleList.SelectedIndex).Caption;
					}
					else
					{
						pList_LineEndStyleList.SelectedIndex = -1;
						pButton_LineEndStyleButton.Image = pImage;
					}
				}
				else
				{
					Button pButton_LineEndStyleButton = pWidget_LineEndStyleButton as Button;
					pButton_LineEndStyleButton.Image = pImage;
				}
			}

			Widget pWidget_LineEndSizeButton = panel.Find("IDC_LineEndSizeButton", true) as Widget;
			if (pWidget_LineEndSizeButton != null)
			{
				pWidget_LineEndSizeButton.IsEnabled = bIsCheckActivate;
				if (bIsCheckActivate)
				{
					Button pButton_LineEndSizeButton = pWidget_LineEndSizeButton as Button;
					List pList_LineEndSizeList = pWidget_LineEndSizeButton.Find("IDC_LineEndSizeList", true) as List;

					if (pPenSet != null && pPenSet.ItemExist((Int32)ParameterType.EndHeadSize))
					{
						pList_LineEndSizeList.SelectedIndex = (Int32)pPenSet.GetUInt((Int32)ParameterType.EndHeadSize);
						pButton_LineEndSizeButton.Image = pList_LineEndSizeList.GetItemAt(pList_LineEndSizeList.SelectedIndex).GetImage() as Talretec.Controls.Image;
						pButton_LineEndSizeButton.ToolTip = pList_LineEndSizeList.GetItemAt(pList_LineEndSizeList.SelectedIndex).Caption;
					}
					else
					{
						pList_LineEndSizeList.SelectedIndex = -1;
						pButton_LineEndSizeButton.Image = pImage;
					}
				}
				else
				{
					Button pButton_LineEndSizeButton = pWidget_LineEndSizeButton as Button;
					pButton_LineEndSizeButton.Image = pImage;
				}
			}
			// No path returns between the fetch and this point, so the fetched set is disposed
			// here once every control has been filled.
			pPenSet.Dispose();
			pPenSet = null;
		}
	}
}
