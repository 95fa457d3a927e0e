/*
 * Window-list dialog that lists the open documents of the viewer frames and switches to the one
 * the user picks. GetWindowList adds the active frame's document first, marked as selected, and
 * then the documents of the other frames. OnOK maps the chosen entry back to a frame tab by path
 * or caption and activates it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using System;
using System.Collections.Generic;
using System.Linq;

using HwordAppModule;

namespace Hword.Dlg
{
	public class WindowListDlg : CommonWindowListDlg
	{
		public WindowListDlg(Engine engine)
			: base(engine, "common_windowlist_dlg.xml")
		{

		}

		protected override WindowList GetWindowList()
		{
			WindowList windowList = WindowList.Create(Engine);
			windowList.Clear();
			AddTab(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView, windowList, true);
			int count = HwordApp.FrameManager.GetCount();
			HwordFrame frame = null; 
			for (int i = 0; i < count; i++) {
				frame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(i);
				if (frame != null && frame != HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame)
					AddTab(frame.FrameView, windowList);
				}
			return windowList;
		}

		public void AddTab(HwordFrameView tab, WindowList windowList, bool isSelected = false)
		{
			// Views without a document proxy are left out of the list.
			if (tab.DocProxy != null){
				windowList.SetWindowList(tab.DocProxy.GetFilePath(), tab.DocProxy.GetTitle(), isSelected);
			}
		}

		protected override void OnOK()
		{
			// Automatic activation is turned off before base.OnOK runs.
			HwordApp.FrameManager.IsEnabledAutoActivate = false;

			base.OnOK();

			if (this.list.SelectedIndex < windowList.Children.Count)
			{
				WindowListItem selectedItem = windowList.Children[list.SelectedIndex];
				// The item Id holds the path when it is set; otherwise the caption is used.
				string strSelectDocPathName = string.IsNullOrEmpty(selectedItem.Id) ? selectedItem.Caption : selectedItem.Id;
				// 들여짜기 문서는 "  ┗" 가 붙어서 들어옴
				int idx = strSelectDocPathName.IndexOf("  ┗");
				if (-1 < idx)
				{
					// Only the first marker is removed; for example, "  ┗Doc1" loses its three
					// marker characters and becomes "Doc1".
					strSelectDocPathName = strSelectDocPathName.Remove(idx, "  ┗".Length);
				}

				string choiceDocName = strSelectDocPathName;

				HwordFrame choiceFrame = null;
				for (int i = 0; i < HwordApp.FrameManager.GetCount(); ++i)
				{
					choiceFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(i);
					for (int idex = 0; idex < choiceFrame.FrameView.TabCount; idex++)
					{
						// Every tab whose path or caption matches activates its frame and selects
						// that tab, so when there are several matches the last one found stays
						// active.
						if (choiceFrame.FrameView.GetTabPathName(idex) == choiceDocName || choiceFrame.FrameView.GetAt(idex).Caption == choiceDocName)
						{
							HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(i).FrameWindow.ActivateFrame();
							HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(i).FrameView.SelectedIndex = idex;
						}
					}
				}
			}
        }
    }
}
