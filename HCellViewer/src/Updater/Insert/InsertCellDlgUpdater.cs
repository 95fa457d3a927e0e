/*
 * Declares updater classes for insert commands: cells, rows, sheets, pictures, auto text, hanja,
 * hyperlinks, forms, charts, memos, screenshots, symbols, diagrams, WordArt and equations. Most
 * are empty and inherit everything from their base updater. The non-empty ones read the current
 * frame from HclApp.Instance.Current and return false or do nothing when there is none. They then
 * do one of three things: take enablement from frame.IsEnabledAction with a fixed action id, swap
 * captions and tooltips depending on document state, or fill list widgets. The filled lists are
 * the open-window screenshots, the recent symbols and the owner-drawn equation images.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Util;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using BriraTor;
using BrineVo;
using Hcl.Dlg;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hcl.Updater.Insert
{
    using Data = Talretec.Controls.Data;
	class InsertCellDlgUpdater : HclUpdater
	{}

	class InsertRowUpdater : HclUpdater
	{}
	class InsertColUpdater : HclUpdater
	{}
	class InsertSheetUpdater : HclUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			// The insert-sheet widget is collapsed unconditionally each time its visibility is
			// evaluated.
			widget.Visibility = AttrType.Visibility.Collapse;
		}
	}

	class InsertPasteCellsDlgUpdater : HclActionUpdater
	{
	}
	class InsertPasteRowUpdater : HclActionUpdater
	{}
	class InsertPasteColUpdater : HclActionUpdater
	{}
	class InsertPictureTemplateDlgUpdater : HclUpdater
	{}
	class InsertPictureDlgUpdater : HclUpdater
	{}
	class CameraUpdater : HclUpdater
	{}
	class AutoTextDlgUpdater : HclUpdater
	{}
	class RegisterAutoTextDlgUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			// An action is created for this updater's own ActionId. Its GetDefault result becomes
			// the enabled state.
			TalretecAction action = frame.CreateAction(ActionId);

			TalretecParameterSet paramSet = new TalretecParameterSet(1304);
			bool getResult = action.GetDefault(paramSet);
			// The parameter set is only needed for the GetDefault call, so it is disposed before
			// the boolean result is returned.
			paramSet.Dispose();
			paramSet = null;

			return getResult;
		}
	}
	class AutoTextLastSaveDateUpdater : HclUpdater
	{}
	class AutoTextLastSavePeopleUpdater : HclUpdater
	{}
	class AutoTextLastPrintDateUpdater : HclUpdater
	{}

	class AutoTextCreateDateUpdater : HclUpdater
	{}
	class AutoTextCreatePeopleUpdater : HclUpdater
	{}
	class AutoTextCreatePeopleCurrentSheetCreateDateUpdater : HclUpdater
	{}

	class AutoTextDocTitleUpdater : HclUpdater
	{}
	class AutoTextDocTopicUpdater : HclUpdater
	{}
	class AutoTextDocCommentUpdater : HclUpdater
	{}
	class AutoTextCentralWordUpdater : HclUpdater
	{}
	class AutoTextFileNamePathUpdater : HclUpdater
	{}
	class AutoTextFileNameUpdater : HclUpdater
	{}

	class IdiomUpdater : HclUpdater
	{}

	class HyperlinkDlgUpdater : HclUpdater
	{}

	class HyperlinkEditDlgUpdater : HclUpdater
	{}
	class HyperlinkOpenUpdater : HclUpdater
	{}
	class HyperlinkRemoveUpdater : HclUpdater
	{
		protected override void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
		{
			// This replaces the base enable check entirely. The widget's state is whatever
			// CheckDRMEnable returns for this command, flag and FrameManager's current frame.
			widget.IsEnabled = HclApp.CommandManager.CheckDRMEnable(command, flag, HclApp.FrameManager.CurrentFrame);
		}
	}

	class ConvertHanjaDlgUpdater : HclTFOHideUpdater
	{}
	class RegisterHanjaWordDlgUpdater : HclUpdater
	{}
	class HanjaBusuDlgUpdater : HclUpdater
	{}
	class HanjaMeanDlgUpdater : HclUpdater
	{}
	class InsertHelperButtonUpdater : HclTFOHideUpdater
	{}
	class FindForeignWordDlgUpdater : HclUpdater
	{}
	class ChangeRomanDlgUpdater : HclUpdater
	{}
	class RegisterRomanDlgUpdater : HclUpdater
	{}

	class DateTimeStringUpdater : HclUpdater
	{}
	class DateTimeFormatDlgUpdater : HclUpdater
	{}

	class InsertOLEDlgUpdater : HclUpdater
	{}

	class InsertFormButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			// Enablement depends only on whether the frame reports this fixed action id as
			// enabled. The same pattern is used for the chart, symbol, shape and WordArt buttons
			// below.
			return frame.IsEnabledAction(54971);
		}
	}
	class InsertFormCommandButtonUpdater : HclUpdater
	{}
	class InsertFormCheckUpdater : HclUpdater
	{}
	class InsertFormRadioUpdater : HclUpdater
	{}
	class InsertFormComboUpdater : HclUpdater
	{}
	class InsertFormListUpdater : HclUpdater
	{}
	class InsertFormScrollUpdater : HclUpdater
	{}
	class InsertFormSpinUpdater : HclUpdater
	{}
	class InsertFormLabelUpdater : HclUpdater
	{}
	class InsertFormGroupBoxUpdater : HclUpdater
	{}

	class FormObjectPropertyDlgUpdater : HclUpdater
	{}

	class CodeDlgUpdater : HclUpdater
	{}

	class InsertChartButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(53810);
		}
	}

	class InsertChartListUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			// Returning -1 reports no selected item, so opening the chart gallery highlights
			// nothing.
			return -1;
		}
	}

	class InsertChartToolBoxListUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}

	class InsertMemoUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			// Without a document there is no memo state to test, so the widget is left unchanged.
			HclAppModule.HclDocProxy doc = frame.DocProxy;
			if (doc == null)
				return;

			if (widget is Talretec.Controls.Widgets.Button)
			{
				// 캡션이 다른 것은 Action이 바뀌게 되서 따로 변경해줌
				string caption, shortDesc;
				// A selection that already carries a memo gets the edit-memo caption and
				// description. Any other selection gets the insert-memo strings.
				if (doc.IsSelectionHasMemo())
				{
					caption = HclApp.StringManager.GetString("IDS_EditMemo");
					shortDesc = HclApp.StringManager.GetString("IDS_EditMemo_Desc",
							Talretec.Controls.ContainerType.HelpToolTip);
				}
				else
				{
					caption = HclApp.StringManager.GetString("IDS_InsertMemo");
					shortDesc = HclApp.StringManager.GetString("IDS_InsertMemo_Desc",
						Talretec.Controls.ContainerType.HelpToolTip);
				}

				// The caption is only rewritten on menu-text buttons whose parent's runtime type
				// name is exactly "Button". Other menu-text buttons keep their own caption.
				if ((widget as Talretec.Controls.Widgets.Button).ContainerType == Talretec.Controls.ContainerType.MenuText &&
					widget.Parent.GetType().Name == "Button")
				{
					//case 4376: 셀에 메모 달기, 수정 에서 <메모넣기> 가 반복 출력됨
					(widget as Talretec.Controls.Widgets.Button).Caption = caption;
				}

				// Toolbar buttons keep their caption. The caption and short description are
				// applied as their help tooltip instead.
				if ((widget as Talretec.Controls.Widgets.Button).ContainerType == Talretec.Controls.ContainerType.ToolBar)
				{
					Talretec.Util.HelpToolTipUtil.SetHelpToolTip(widget, caption, shortDesc);
				}
			}
		}
	}

	/// <summary>
	/// Shares the memo caption and tooltip switching with InsertMemoUpdater unchanged.
	/// </summary>
	class EditMemoUpdater : InsertMemoUpdater
	{
	}

	class ShowHideMemoUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			// 캡션이 다른 것은 Action이 바뀌게 되서 따로 변경해줌
			string caption, shortDesc;
			// The checked state of this updater's action picks the strings. Checked shows the
			// hide-memo text; unchecked shows the show-memo text.
			if (frame.IsCheckedAction(ActionId))
			{
				caption = HclApp.StringManager.GetString("IDS_HideMemo");
				shortDesc = HclApp.StringManager.GetString("IDS_HideMemo_Desc",
					Talretec.Controls.ContainerType.HelpToolTip);
			}
			else
			{
				caption = HclApp.StringManager.GetString("IDS_ShowMemo");
				shortDesc = HclApp.StringManager.GetString("IDS_ShowMemo_Desc",
					Talretec.Controls.ContainerType.HelpToolTip);
			}

			// Only menu items receive the caption. The short description read above is not applied
			// anywhere in this method.
			if (widget is MenuItemBase)
			{
				(widget as MenuItemBase).Caption = caption;
			}
		}
	}

	class ToggleMemoUpdater : HclCheckableUpdater
	{
	}

	class ToggleMemoAllUpdater : HclCheckableUpdater
	{
	}

	class PrevMemoUpdater : HclUpdater
	{}

	class NextMemoUpdater : HclUpdater
	{}

	class MemoObjOrderFirstUpdater : HclUpdater
	{
	}

	class MemoObjOrderFrontUpdater : HclUpdater
	{
	}

	class MemoObjOrderLastUpdater : HclUpdater
	{
	}

	class MemoObjOrderBackUpdater : HclUpdater
	{
	}

	class RomanGeneralUpdater : HclUpdater
	{}
	class RomanAddressUpdater : HclUpdater
	{}
	class RomanPersonNameUpdater : HclUpdater
	{}
	class RomanRestoreKoreanUpdater : HclUpdater
	{}

	class InsertClipartDlgUpdater : HclLightSizeUpdater
	{}

	class InsertScreenShotListUpdater : HclListOwnerDrawUpdater
	{
		/// <summary>
		/// The window titles and handles are filled by OnInitList. Every other override indexes
		/// this field, so OnInitList must run before item counts, captions or images are requested.
		/// </summary>
		IList<KeyValuePair<string, IntPtr>> windows;
		protected override IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int hashCode = 0)
		{
			// The item index selects the window directly, and the group index is ignored because
			// OnGetGroupIndex always reports group 0. A fresh screenshot of that window handle is
			// returned as the item image.
			return ScreenShotUtil.CreateWindowScreenShot(windows[itemIndex].Value);
		}

		protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
		{
			return windows[itemIndex].Key;
		}
		protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
		{
			// The list's items are cleared every time its item count is checked.
			list.Clear();
		}
		protected override void OnInitList(Talretec.Controls.Widgets.List list)
		{
			base.OnInitList(list);
			// Windows are re-enumerated on every list initialisation, after the base setup, so the
			// gallery reflects the windows open at that moment.
			windows = ScreenShotUtil.EnumWindows();
		}
		protected override int OnGetItemCount(string id)
		{
			return windows.Count;
		}
		protected override int OnGetGroupIndex(string id)
		{
			return 0;
		}
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}
	class InsertScreenShotButtonUpdater : HclUpdater, IOptionalVisibility
	{
		public bool IsVisible(Widget widget)
		{
			// The DisableScreenshot framework option hides the screenshot button. Without that
			// option it is visible.
			if (widget.Engine.Framework.IsOption("DisableScreenshot"))
				return false;

			return true;
		}

		protected override void OnVisible(Widget widget)
		{
			// Both branches set Visibility explicitly, so the button is shown again once the
			// option no longer applies.
			if (!IsVisible(widget))
			{
				widget.Visibility = AttrType.Visibility.Collapse;
				return;
			}
			widget.Visibility = AttrType.Visibility.Show;
		}
	}

	class InsertRecentSymbolUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(53793);
		}
	}

	class InsertRecentSymbolListUpdater : HclUpdater
	{
		/// <summary>
		/// Caps how many recent symbols the list shows.
		/// </summary>
		readonly int maxCount = 30;

		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(53793);
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is Talretec.Controls.Widgets.Symbol))
				return;

			Talretec.Controls.Widgets.Symbol list = widget as Talretec.Controls.Widgets.Symbol;
			if (list == null)
				return;

			// The previous items are disposed before new ones are built, so repeated updates do
			// not keep old item sets alive.
			if (list.Items != null)
			{
				list.Items.Dispose();
				list.Items = null;
			}

			List<string> recentSymbols = HclApp.RecentManager.GetRecentSymbols(HclApp.PathManager.AppName);
			if (recentSymbols == null)
			{
				// A missing recent-symbol list is treated as empty. The code below then builds a
				// list with no items.
				recentSymbols = new List<string>();
			}

			if (maxCount < recentSymbols.Count)
			{
				// Keeps only the first maxCount entries. For example, with 45 recent symbols,
				// RemoveRange(30, 15) leaves entries 0 to 29.
				recentSymbols.RemoveRange(maxCount, recentSymbols.Count - maxCount);
			}

			// If there is no frame or UI helper, the method returns after the old items were
			// already disposed and set to null. The Symbol widget is then left without items.
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null)
				return;
			// The symbols are built with the current font so they render the way they would be
			// inserted.
			string font = helper.GetCurrentFont();
			SymbolItems items = new SymbolItems(HclApp.ControlEngine, SymbolItems.ConvertToSymbolItems(recentSymbols), font);
			list.Items = items;
			// The first symbol is preselected only when the list is non-empty. Setting index 0 on
			// an empty list is avoided.
			if (list.Items.Count != 0)
			{
				list.SelectedIndex = 0;
			}
		}
	}

	class InsertSymbolDlgUpdater : HclUpdater
	{}

	class InsertScreenShotUpdater : HclUpdater
	{}

	class UnitConvertDlgUpdater : HclUpdater
	{}

	class ImportCharactersFromPictureDlgUpdater : HclUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			// Under the TFOffice framework option the picture-to-text command is collapsed;
			// otherwise it is shown.
			if (widget.Engine.Framework.IsOption("TFOffice"))
			{
				widget.Visibility = AttrType.Visibility.Collapse;
			}
			else
			{
				widget.Visibility = AttrType.Visibility.Show;
			}
		}
	}

	class InsertShapeButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45586);
		}
	}

	class ObjectInsertTextUpdater : HclUpdater
	{}

	class ObjectDeleteTextUpdater : HclUpdater
	{}

	class InsertDiagramButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			// The base updater's checks must pass first. Only then is the diagram action id
			// consulted.
			if (!base.OnIsEnabled())
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(47741);
		}
	}

	class InsertDiagramListUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}

	class InsertWordshopButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(55005);
		}
	}

	class InsertWordshopListUpdater : Hcl.Updater.Shape.TextStyleListUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}

		/// <summary>
		/// Always enabled, which overrides whatever the text style list base class would decide.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			return true;
		}
	}

	class InsertEquationButtonDlgUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled())
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(53835);
		}
	}

	class EquationEditorDlgUpdater : HclUpdater
	{}

	class InsertEquationLinearUpdater : HclOwnerDrawUpdater
	{
		/// <summary>
		/// The number of placeholder items created in the equation list. The list itself is laid
		/// out with one column.
		/// </summary>
		const int m_ColCount = 9;

		public InsertEquationLinearUpdater()
		{
			// Each equation preview is a 320 by 95 image. ApplyDPI is set together with this size.
			ImageWidth = 320;
			ImageHeight = 95;
			ApplyDPI = true;
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;

			Linear linear = widget as Linear;
			if (linear == null)
				return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			// The list is built only while the container is empty. If the math editor is
			// unavailable, RearrangeControl leaves it empty, so building is attempted again on the
			// next update.
			if (linear.Count == 0)
			{
				RearrangeControl(linear);
			}

			List list = null;
			// The first List child receives the selection reset to -1, so no equation stays
			// highlighted between openings.
			foreach (Widget childWidget in linear.Children)
			{
				list = childWidget as List;
				if (list != null)
				{
					list.SelectedIndex = -1;
					break;
				}
			}

			if (list == null)
				return;

			{	// 현재 상태가 계속 유지된다..
				// The loop body runs once for the single list, so groupIndex stays 0. It matches
				// the group index used when the items were created.
				int groupIndex = 0;
				if (list != null)
				{
					int itemIndex = 0;
					foreach (Data data in list.ItemsSource)
					{
						// An item is only redrawn when the frame reports that its owner-drawn
						// image for this action, position and size must be reset. Other items keep
						// their cached image.
						if (frame.IsResetOwnerDraw(ActionId, groupIndex, itemIndex, ImageWidth, ImageHeight))
						{
							// The cached drawing is reset first. The item then gets a new null
							// image whose Tag carries the drawing info and whose RequestSource
							// handler draws the content when the image is next needed.
							HclApp.ControlEngine.ImageManager.ResetOwnerDraw(ActionId, groupIndex, itemIndex,
								list.ItemsSource.GetAt(itemIndex), new HclOwnerDrawingInfo(groupIndex, null, 0, null),
								ImageWidth, ImageHeight, Image_RequestSource);

							data.Image = Talretec.Controls.Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
							data.Image.Tag = new HclOwnerDrawingInfo(groupIndex, data, 0, null);
							data.Image.RequestSource += Image_RequestSource;
						}
						++itemIndex;
					}
					++groupIndex;
				}
			}
		}

		private void RearrangeControl(Linear linear)
		{
			// The container is cleared first, so repeated calls never add a second list.
			linear.Clear();

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null)
				return;

			if (!helper.IsEnableMathEditor())
				return;

			// Gen List
			int groupIndex = 0;
			List groupList = List.Create(HclApp.ControlEngine, null);

			groupList.Width = -2;
			groupList.Height = -2;
			// The list Id is the group index as a string, here "0". It matches the group index
			// stored in every item's drawing info.
			groupList.Id = groupIndex.ToString();
			// Clicks on list items go to the InsertEquationList command rather than to this
			// updater's own command.
			groupList.CommandRef = HclApp.CommandManager.GetCommand("InsertEquationList");
			groupList.ColCount = 1;
			groupList.ContainerType = Talretec.Controls.ContainerType.MenuText;
			groupList.ItemsAlign = default(Talretec.Controls.Native.ItemsAlignType);

			// Creates m_ColCount items, 9 in total, with empty captions. Each item starts as a
			// blank image of the configured size and is drawn lazily through Image_RequestSource.
			for (int itemIndex = 0; itemIndex < m_ColCount; ++itemIndex)
			{
				Data data = new Data();
				data.Caption = "";
				data.Image = Talretec.Controls.Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
				data.Image.Tag = new HclOwnerDrawingInfo(groupIndex, data, 0, null);
				data.Image.RequestSource += Image_RequestSource;
				groupList.Add(data);
			}

			linear.Add(groupList);
			++groupIndex;
		}
	}
}
