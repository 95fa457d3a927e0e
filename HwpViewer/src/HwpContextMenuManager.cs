/*
 * Registers the viewer's context menus with the shared office context menu manager and adjusts a
 * menu before it is shown. OnInit fills the map from menu index to resource ID string, then passes
 * it on to the base OnInit so the base sees the full set. OnModify lets the base class adjust the
 * menu first. It then hides the smart-search-pen entries when the current frame's framework is in
 * OLE server mode. No other menu is changed here.
 */
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Office.Controls.Manager;

namespace Hwp
{
	public sealed class HwpContextMenuManager : OfficeContextMenuManager
	{
		public HwpContextMenuManager(Engine engine)
			: base(engine)
		{
		}

		protected override void OnInit(IDictionary<int, string> menuMap)
		{
			#region Initialize Context Menu
			// A null map also skips the base OnInit, because the return comes before that call.
			if (menuMap == null)
				return;

			// IDictionary.Add throws ArgumentException for a key that is already present, so each
			// ContextMenuIndex value may be registered only once. A new menu needs its own enum
			// value and its own line.
			menuMap.Add((int)ContextMenuIndex.BodyBlock, "IDC_Body_Block");
			menuMap.Add((int)ContextMenuIndex.DrawingObject, "IDC_Drawing_Object");
			menuMap.Add((int)ContextMenuIndex.DrawingObjects, "IDC_Drawing_Objects");
			menuMap.Add((int)ContextMenuIndex.Picture, "IDC_Picture");
			menuMap.Add((int)ContextMenuIndex.Pictures, "IDC_Pictures");
			menuMap.Add((int)ContextMenuIndex.CellBlock, "IDC_Cell_Block");
			menuMap.Add((int)ContextMenuIndex.EditBody, "IDC_Edit_Body");
			menuMap.Add((int)ContextMenuIndex.Table, "IDC_Table");
			menuMap.Add((int)ContextMenuIndex.Textbox, "IDC_Textbox");
			menuMap.Add((int)ContextMenuIndex.MasterPage, "IDC_Master_Page");
			menuMap.Add((int)ContextMenuIndex.Notes, "IDC_Notes");
			menuMap.Add((int)ContextMenuIndex.HeaderFooter, "IDC_Header_Footer");
			menuMap.Add((int)ContextMenuIndex.Caption, "IDC_Caption");
			menuMap.Add((int)ContextMenuIndex.Field, "IDC_Field");
			menuMap.Add((int)ContextMenuIndex.Memo, "IDC_Memo");
			// Resource IDs do not all follow the enum names, so each string must match its menu
			// resource exactly, as here and for Translate below.
			menuMap.Add((int)ContextMenuIndex.MiscellaneousFrames, "IDC_Edit_Miscellaneous_Frames");
			menuMap.Add((int)ContextMenuIndex.DistanceView, "IDC_DistanceView");
			menuMap.Add((int)ContextMenuIndex.Preview, "IDC_Preview");
			menuMap.Add((int)ContextMenuIndex.StatusBar, "IDC_StatusBar");
			menuMap.Add((int)ContextMenuIndex.Present, "IDC_Present");
			menuMap.Add((int)ContextMenuIndex.PresentFreeDraw, "IDC_Present_FreeDraw");
			menuMap.Add((int)ContextMenuIndex.PreviewStatusBar, "IDC_Preview_StatusBar");
			// The chart menus use one index each per chart element, and each resource ID ends in
			// "Menu".
			menuMap.Add((int)ContextMenuIndex.ChartArea, "IDC_ChartAreaMenu");
			menuMap.Add((int)ContextMenuIndex.ChartTitle, "IDC_ChartTitleMenu");
			menuMap.Add((int)ContextMenuIndex.ChartAxisTitle, "IDC_ChartAxisTitleMenu");
			menuMap.Add((int)ContextMenuIndex.ChartSeries, "IDC_ChartSeriesMenu");
			menuMap.Add((int)ContextMenuIndex.ChartLegend, "IDC_ChartLegendMenu");
			menuMap.Add((int)ContextMenuIndex.ChartAxis, "IDC_ChartAxisMenu");
			menuMap.Add((int)ContextMenuIndex.ChartDataLabel, "IDC_ChartDataLabelMenu");
			menuMap.Add((int)ContextMenuIndex.ChartGrid, "IDC_ChartGridMenu");
			menuMap.Add((int)ContextMenuIndex.ChartLine, "IDC_ChartLineMenu");
			menuMap.Add((int)ContextMenuIndex.ChartPanel, "IDC_ChartPanelMenu");
			menuMap.Add((int)ContextMenuIndex.ChartFloor, "IDC_ChartFloorMenu");
			menuMap.Add((int)ContextMenuIndex.ChartSideWall, "IDC_ChartSideWallMenu");
			menuMap.Add((int)ContextMenuIndex.ChartBackWall, "IDC_ChartBackWallMenu");
			menuMap.Add((int)ContextMenuIndex.ChartWall, "IDC_ChartWallMenu");
			menuMap.Add((int)ContextMenuIndex.ChartTrendline, "IDC_ChartTrendlineMenu");
			menuMap.Add((int)ContextMenuIndex.ChartTrendlineLabel, "IDC_ChartTrendlineLabelMenu");
			menuMap.Add((int)ContextMenuIndex.ChartUpBar, "IDC_ChartUpBarMenu");
			menuMap.Add((int)ContextMenuIndex.ChartDownBar, "IDC_ChartDownBarMenu");
			menuMap.Add((int)ContextMenuIndex.ChartDropLine, "IDC_ChartDropLineMenu");
			menuMap.Add((int)ContextMenuIndex.ChartHiLowLine, "IDC_ChartHiLowLineMenu");
			menuMap.Add((int)ContextMenuIndex.ChartSeriesLine, "IDC_ChartSeriesLineMenu");
			menuMap.Add((int)ContextMenuIndex.ChartErrorBar, "IDC_ChartErrorBarMenu");
			// The older chart area keeps its own menu, separate from ChartArea.
			menuMap.Add((int)ContextMenuIndex.OldChartArea, "IDC_Old_ChartAreaMenu");
			menuMap.Add((int)ContextMenuIndex.Ruler, "IDC_Ruler");
			menuMap.Add((int)ContextMenuIndex.XmlSchema, "IDC_XmlSchema");
			menuMap.Add((int)ContextMenuIndex.XmlInstance, "IDC_XmlInstance");
			menuMap.Add((int)ContextMenuIndex.Translate, "IDC_TranslateAccount");
			menuMap.Add((int)ContextMenuIndex.MetaTagView, "IDC_MetaTagView");
			menuMap.Add((int)ContextMenuIndex.MetaTagViewDoc, "IDC_MetaTagView_DOC");
			menuMap.Add((int)ContextMenuIndex.WsMetaTag, "IDC_WS_MetaTag");
			menuMap.Add((int)ContextMenuIndex.WsMetaTagViewDoc, "IDC_WS_MetaTagView_DOC");
			#endregion Initialize Context Menu

			// The base runs after the map is complete, so it can rely on every entry above being
			// present.
			base.OnInit(menuMap);
		}

		protected override void OnModify(ContextMenu menu, int id, ulong style)
		{
			// The base adjusts the menu first, so the hiding below cannot be undone by it.
			base.OnModify(menu, id, style);

			// With no current frame, the menu is left as the base class made it.
			var frame = (HwpFrame)HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			if (frame != null)
			{
				// 문서 편집이 모드에서는 AdvSmartSearch 의 스마트펜 항목을 보여주지 않도록 한다.
				if (frame.FrameWindow.Engine.Framework.IsOleServerMode() == true)
				{
					// The separator and the command are hidden together, so neither shows without
					// the other.
					menu.HideMenuItem("IDC_SmartSearchPenSeparator", true);
					menu.HideCommandItem("SmartSearchPen", true);
				}
			}
		}
	}
}
