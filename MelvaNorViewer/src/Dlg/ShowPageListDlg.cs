/*
 * Shows the slide titles in a list and moves the current frame's show to the chosen slide. On
 * init, the list is filled from the title array in the parameter set. Its selection is then bound
 * to the set, it takes focus, and the OK and Cancel buttons are wired to OnOK and OnCancel. OnOK
 * reads the selected index and sends it with the go-to-page action in a new parameter set, then
 * closes. With no selection it only closes.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using System;
using Hsl.Define;

namespace Hsl.Dlg
{
	internal class ShowPageListDlg : ShowParameterSetDlg
	{
		public enum SetId
		{
			Main
		}

		public enum ItemId
		{
			IDC_SlideTitle = 0,
			IDC_SlideTitleData,
			None = -1
		}
		public ShowPageListDlg(Engine engine)
			   : base(engine, "hshowviewer_show_page_list_dlg.xml")
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			InitCtrl();
			// The list is filled by InitCtrl before its selection is bound to the parameter set.
			SetupBinder();
			SetFocusCtrl();
			InitCommanding();
		}

		protected override void OnOK()
		{
			List listCtrl = Find("IDC_SlideTitle", true) as List;
			if (listCtrl == null)
			{
				return;
			}
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null)
			{
				return;
			}

			int iSel = listCtrl.SelectedIndex;
			if (iSel != -1)
			{
				// The using block disposes the set once the action call has returned.
				using (BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(534))
				{
					// The chosen zero-based list index is sent as the slide to jump to. It matches
					// the slide because every title is listed.
					set.SetUInt(16385, BriraTor.Def.PIT_UI4, iSel);
					hslFrame.ExecuteSetAction(HslAID.HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_INDEX, set);
				}
			}
			// Close is reached after a jump and also when nothing was selected; the two early
			// returns above leave the dialog open instead.
			base.Close();
		}
		protected override void OnCancel()
		{
			base.OnCancel();
		}

		/// <summary>
		/// 移动按钮
		/// </summary>
		private void MoveButton_Commanding(object sender, EventArgs e)
		{
			OnOK();
		}

		/// 取消按钮's EXECUTE
		private void CancelButton_Commanding(object sender, EventArgs e)
		{
			OnCancel();
		}

		#region member function
		private void InitCtrl()
		{
			InitSlideTitleList();
		}

		private void SetupBinder()
		{
			ITalretecSelectEditable i = Find("IDC_SlideTitle", true) as ITalretecSelectEditable;
			if (i != null)
			{
				// Binds the list's selection to item IDC_SlideTitle, index 0, of the dialog's
				// parameter set.
				Binder.BindSelect(i, Set, 8, (int)ItemId.IDC_SlideTitle);
			}
		}
		private void SetFocusCtrl()
		{
			List listCtrl = (Find("IDC_SlideTitle", true) as List);
			if (listCtrl != null)
			{
				listCtrl.Focus();
			}
		}
		// 初始化幻灯片标题栏
		private void InitSlideTitleList()
		{
			List slideTitleList = Find("IDC_SlideTitle", true) as List;
			if (slideTitleList == null)
			{
				return;
			}
			// Clearing first means a repeated call rebuilds the list instead of appending the
			// titles a second time.
			slideTitleList.Clear();

			// Without a title data item the list stays empty.
			if (!Set.ItemExist((int)ItemId.IDC_SlideTitleData))
				return;

			BriraTor.TalretecParameterArray ary = Set.GetItemArray((int)ItemId.IDC_SlideTitleData);
			int nPageNum = ary.GetCount();
			// Every array entry is listed, so list index equals slide index;
			// empty or null titles are listed as blank entries.
			for (int i = 0; i < nPageNum; i++)
			{
				String strPageTitle = ary.GetString(i);
				if (!string.IsNullOrEmpty(strPageTitle))
				{
					slideTitleList.Add(new Data(strPageTitle));
				}
				else
				{
					slideTitleList.Add(new Data(string.Empty));
				}
			}
		}

		private void InitCommanding()
		{
			// Either button may be absent from the layout; a missing one is simply left unwired.
			Button MoveButton = Find("IDC_Ok", true) as Button;
			if (MoveButton != null)
				MoveButton.Commanding += new EventHandler(MoveButton_Commanding);

			Button CancelButton = Find("IDC_Cancel", true) as Button;
			if (CancelButton != null)
				CancelButton.Commanding += new EventHandler(CancelButton_Commanding);
		}
		#endregion member function
	}
}
