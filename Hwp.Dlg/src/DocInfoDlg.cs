/*
 * Defines four dialogs, each bound to an XML layout and a dialog name through its constructor and
 * customized through framework callbacks. The document-info dialog right-aligns two columns of its
 * statistics list and fills that list when the host invokes "UDM_SetStatisticData". On the
 * "UDM_Show..." calls it switches the user-property value input between text, number, yes/no and
 * date controls. The edit-user-property dialog repeats the same switching with its own control
 * ids, and the facename controls in two dialogs get an image data source.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;

namespace Hwp
{
	#region 문서정보 대화상자
	/// <summary>
	/// 문서정보 대화상자
	/// </summary>
	internal sealed class DocInfoDlg : XControl.Dialog
	{
		public DocInfoDlg(Engine engine) : base(engine, "common_docinfo_dlg_hwp.xml", "DocInfoDlg")
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// IDC_DocVolume 리스트 컨트롤의 두 번째, 세 번째 열 우측 정렬
			ListView list_DocVolume = this.Find("DocSummeryStatDlg::IDC_DocVolume", true) as ListView;
			// The guard skips alignment when the list is missing or has fewer than three columns,
			// so indexing Header[1] and Header[2] stays in range.
			if (list_DocVolume != null && list_DocVolume.Header.Count >= 3)
			{
				list_DocVolume.Header[1].TextAlignment = System.Windows.TextAlignment.Right;
				list_DocVolume.Header[2].TextAlignment = System.Windows.TextAlignment.Right;
			}

			// The yes/no and date inputs start collapsed, while the edit box keeps its layout
			// visibility until a UDM_Show call switches inputs.
			UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
			UserPropery_DateVisibility(AttrType.Visibility.Collapse);
		}

		protected override void OnInitControl(View view)
		{
			// Runs once per initialized control; only the two facename controls get a data source,
			// each a fresh instance, and every other control keeps what the layout gave it.
			if (view.Id == "DocSummeryFontDlg::IDC_USE_FACENAME")
			{
				DataSource Use_Facename_Datasource = new DataSource(Engine);
				Use_Facename_Datasource.ImageSource = "dlg_font_type.png";
				// Each item cut from dlg_font_type.png is 15 wide by 14 high.
				Use_Facename_Datasource.ItemHeight = 14;
				Use_Facename_Datasource.ItemWidth = 15;
				SetControlDataSource(view.Id, Use_Facename_Datasource);
			}
			else if (view.Id == "DocSummeryFontDlg::IDC_NOTUSE_FACENAME")
			{
				DataSource Not_Use_Facename_Datasource = new DataSource(Engine);
				Not_Use_Facename_Datasource.ImageSource = "dlg_font_type.png";
				Not_Use_Facename_Datasource.ItemHeight = 14;
				Not_Use_Facename_Datasource.ItemWidth = 15;
				SetControlDataSource(view.Id, Not_Use_Facename_Datasource);
			}
		}

		protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			// Arguments are read by position: item 1 is a flag whose nonzero value drops the
			// IDS_Wongoji200Character row, items 2 to 10 are preformatted count strings, and an
			// optional item set at 12 carries a second column of counts.
			if (method == "UDM_SetStatisticData")
			{
				ListView list_DocVolume = this.Find("DocSummeryStatDlg::IDC_DocVolume", true) as ListView;
				// Unlike OnInitDialog, there is no null check here, so the statistics list must
				// exist when this method is called.
				ListViewImpl impl = (ListViewImpl)list_DocVolume.GetNativeImpl();
				bool bIsMacViewer = args.GetInt(1) != 0;
				string strHanjaCount = args.GetString(2);
				string strCharWithSpaceCount = args.GetString(3);
				string strCharWithoutSpaceCount = args.GetString(4);
				string strWordCount = args.GetString(5);
				string strLineCount = args.GetString(6);
				string strParaCount = args.GetString(7);
				string strPageCount = args.GetString(8);
				string strPaperCount = args.GetString(9);
				string strFrameObjectCount = args.GetString(10);
				// Clearing first makes a repeated call replace the rows rather than append a
				// second set.
				impl.DataTable.Rows.Clear();

				// Without item 12 each row holds a name and one value; with it,
				// AddStatisticDataExt also fills a third column from the same positions in the
				// nested set, keeping the same row order.
				if (!args.ItemExist(12))
				{
					AddStatisticData(list_DocVolume, "IDS_CharacterWithSpace", strCharWithSpaceCount, "IDS_CharCount");
					AddStatisticData(list_DocVolume, "IDS_CharacterNoSpace", strCharWithoutSpaceCount, "IDS_CharCount");
					AddStatisticData(list_DocVolume, "IDS_HanjaCount", strHanjaCount, "IDS_CharCount");
					AddStatisticData(list_DocVolume, "IDS_Word", strWordCount, "IDS_Count");
					AddStatisticData(list_DocVolume, "IDS_Line", strLineCount, "IDS_LineCount");
					AddStatisticData(list_DocVolume, "IDS_Paragraphs", strParaCount, "IDS_Count");
					AddStatisticData(list_DocVolume, "IDS_Page", strPageCount, "IDS_PageCount");
					// Example: with item 1 set to a nonzero value the list gets eight rows instead
					// of nine.
					if (!bIsMacViewer)
					{
						AddStatisticData(list_DocVolume, "IDS_Wongoji200Character", strPaperCount, "IDS_PaperCount");
					}
					AddStatisticData(list_DocVolume, "IDS_TableImageWordBox", strFrameObjectCount, "IDS_Count");
				}
				else
				{
					TalretecParameterSet ExtArgs = args.GetItemSet(12);
					string strExtHanjaCount = ExtArgs.GetString(2);
					string strExtCharWithSpaceCount = ExtArgs.GetString(3);
					string strExtCharWithoutSpaceCount = ExtArgs.GetString(4);
					string strExtWordCount = ExtArgs.GetString(5);
					string strExtLineCount = ExtArgs.GetString(6);
					string strExtParaCount = ExtArgs.GetString(7);
					string strExtPageCount = ExtArgs.GetString(8);

					AddStatisticDataExt(list_DocVolume, "IDS_CharacterWithSpace", strCharWithSpaceCount, strExtCharWithSpaceCount, "IDS_CharCount");
					AddStatisticDataExt(list_DocVolume, "IDS_CharacterNoSpace", strCharWithoutSpaceCount, strExtCharWithoutSpaceCount, "IDS_CharCount");
					AddStatisticDataExt(list_DocVolume, "IDS_HanjaCount", strHanjaCount, strExtHanjaCount, "IDS_CharCount");
					AddStatisticDataExt(list_DocVolume, "IDS_Word", strWordCount, strExtWordCount, "IDS_Count");
					AddStatisticDataExt(list_DocVolume, "IDS_Line", strLineCount, strExtLineCount, "IDS_LineCount");
					AddStatisticDataExt(list_DocVolume, "IDS_Paragraphs", strParaCount, strExtParaCount, "IDS_Count");
					AddStatisticDataExt(list_DocVolume, "IDS_Page", strPageCount, strExtPageCount, "IDS_PageCount");
					if (!bIsMacViewer)
					{
						// Nested item 9 is read only when its row is shown.
						string strExtPaperCount = ExtArgs.GetString(9);
						AddStatisticDataExt(list_DocVolume, "IDS_Wongoji200Character", strPaperCount, strExtPaperCount, "IDS_PaperCount");
					}
					string strExtFrameObjectCount = ExtArgs.GetString(10);
					AddStatisticDataExt(list_DocVolume, "IDS_TableImageWordBox", strFrameObjectCount, strExtFrameObjectCount, "IDS_Count");
				}

				// Returning true marks the method as handled; any name not matched here falls
				// through to false.
				return true;
			}
			else if (method == "UDM_ShowTextEditBox")
			{
				// Each UDM_Show branch shows one input group and collapses the other two, so only
				// one value input is visible at a time.
				UserPropery_EditBoxVisibility(AttrType.Visibility.Show);
				UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
				UserPropery_DateVisibility(AttrType.Visibility.Collapse);
				(this.Find("UserPropertyDlg::IDC_EDIT_USERPROPERTY_VALUE", true) as Edit).IsNumeric = false;
				return true;
			}
			else if (method == "UDM_ShowNumberEditBox")
			{
				// Same layout as the text case; only IsNumeric differs, switching the edit to
				// numeric input.
				UserPropery_EditBoxVisibility(AttrType.Visibility.Show);
				UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
				UserPropery_DateVisibility(AttrType.Visibility.Collapse);
				(this.Find("UserPropertyDlg::IDC_EDIT_USERPROPERTY_VALUE", true) as Edit).IsNumeric = true;
				return true;
			}
			else if (method == "UDM_ShowYesNo")
			{
				UserPropery_EditBoxVisibility(AttrType.Visibility.Collapse);
				UserPropery_YESNOVisibility(AttrType.Visibility.Show);
				UserPropery_DateVisibility(AttrType.Visibility.Collapse);
				return true;
			}
			else if (method == "UDM_ShowDate")
			{
				UserPropery_EditBoxVisibility(AttrType.Visibility.Collapse);
				UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
				UserPropery_DateVisibility(AttrType.Visibility.Show);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The edit is found by a dialog-prefixed id while its label is not, and each control is
		/// null-checked so a missing one is skipped.
		/// </summary>
		private void UserPropery_EditBoxVisibility(AttrType.Visibility visibility)
		{
			Edit edit = this.Find("UserPropertyDlg::IDC_EDIT_USERPROPERTY_VALUE", true) as Edit;
			if (edit != null)
			{
				edit.Visibility = visibility;
			}
			Label label = this.Find("IDC_LABEL_USERPROPERTY_EDIT", true) as Label;
			if (label != null)
			{
				label.Visibility = visibility;
			}
		}

		private void UserPropery_YESNOVisibility(AttrType.Visibility visibility)
		{
			Label label_YESNO = this.Find("IDC_LABEL_USERPROPERTY_YESNO", true) as Label;
			if (label_YESNO != null)
			{
				label_YESNO.Visibility = visibility;
			}

			Radio radio_YES = this.Find("UserPropertyDlg::IDC_RADIO_USERPROPERTY_YES", true) as Radio;
			if (radio_YES != null)
			{
				radio_YES.Visibility = visibility;
			}
			Radio radio_No = this.Find("UserPropertyDlg::IDC_RADIO_USERPROPERTY_NO", true) as Radio;
			if (radio_No != null)
			{
				radio_No.Visibility = visibility;
			}
		}

		private void UserPropery_DateVisibility(AttrType.Visibility visibility)
		{
			Label label_Date = this.Find("IDC_LABEL_USERPROPERTY_DATE", true) as Label;
			if (label_Date != null)
			{
				label_Date.Visibility = visibility;
			}

			DatePicker datepick = this.Find("UserPropertyDlg::IDC_DATEPICK_USERPROPERTY", true) as DatePicker;
			if (datepick != null)
			{
				datepick.Visibility = visibility;
				// Every call, whether showing or collapsing, also turns off IsConvertDateFormat on
				// the picker.
				datepick.IsConvertDateFormat = false;
			}
		}

		private void AddStatisticData(ListView list, string nameResId, string value, string unitResId)
		{
			// Appends one row at the end: the row count taken before Add is the new row's index,
			// so with three rows present the new row is row 3.
			ListViewImpl impl = (ListViewImpl)list.GetNativeImpl();
			int nIndex = impl.DataTable.Rows.Count;
			impl.DataTable.Rows.Add(impl.DataTable.NewRow());
			impl.DataTable.Rows[nIndex][0] = Engine.StringManager.GetString(nameResId, false);
			// Column 1 holds the value, a space and the localized unit text, resolved through the
			// same string manager as the name.
			impl.DataTable.Rows[nIndex][1] = value + " " + Engine.StringManager.GetString(unitResId, false);
		}

		private void AddStatisticDataExt(ListView list, string nameResId, string value, string selectedValue, string unitResId)
		{
			// Same steps as AddStatisticData, plus column 2, which takes selectedValue with the
			// same unit.
			ListViewImpl impl = (ListViewImpl)list.GetNativeImpl();
			int nIndex = impl.DataTable.Rows.Count;
			impl.DataTable.Rows.Add(impl.DataTable.NewRow());
			impl.DataTable.Rows[nIndex][0] = Engine.StringManager.GetString(nameResId, false);
			impl.DataTable.Rows[nIndex][1] = value + " " + Engine.StringManager.GetString(unitResId, false);
			impl.DataTable.Rows[nIndex][2] = selectedValue + " " + Engine.StringManager.GetString(unitResId, false);
		}
	};
	#endregion
	#region 문서정보 - 사용자 속성 편집 대화상자
	/// <summary>
	/// 문서정보 - 사용자 속성 편집 대화상자
	/// </summary>
	internal sealed class EditUserPropertyDlg : XControl.Dialog
	{
		/// <summary>
		/// Mirrors the user-property switching of DocInfoDlg on its own layout, whose control ids
		/// carry an EDIT_ infix and no dialog prefix.
		/// </summary>
		public EditUserPropertyDlg(Engine engine) : base(engine, "hwp_edit_userproperty.xml", "EditUserPropertyDlg")
		{
		}

		protected override void OnInitDialog()
		{
			// Nothing beyond base initialization is done, so unlike DocInfoDlg no input group is
			// collapsed up front.
			base.OnInitDialog();
		}

		protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			// 텍스트 입력만 가능
			if (method == "UDM_ShowTextEditBox")
			{
				// The edit box and its label are shown and the other two groups collapsed;
				// IsNumeric is then reset to false for free text.
				UserPropery_EditBoxVisibility(AttrType.Visibility.Show);
				UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
				UserPropery_DateVisibility(AttrType.Visibility.Collapse);
				(this.Find("IDC_EDIT_EDIT_USERPROPERTY_VALUE", true) as Edit).IsNumeric = false;
				return true;
			}
			// 숫자 입력만 가능
			if (method == "UDM_ShowNumberEditBox")
			{
				// Shows the same edit as the text case with IsNumeric set to true.
				UserPropery_EditBoxVisibility(AttrType.Visibility.Show);
				UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
				UserPropery_DateVisibility(AttrType.Visibility.Collapse);
				(this.Find("IDC_EDIT_EDIT_USERPROPERTY_VALUE", true) as Edit).IsNumeric = true;
				return true;
			}
			// 예/아니오 선택만 가능
			if (method == "UDM_ShowYesNo")
			{
				UserPropery_EditBoxVisibility(AttrType.Visibility.Collapse);
				UserPropery_YESNOVisibility(AttrType.Visibility.Show);
				UserPropery_DateVisibility(AttrType.Visibility.Collapse);
				return true;
			}
			// 날짜 입력만 가능
			if (method == "UDM_ShowDate")
			{
				UserPropery_EditBoxVisibility(AttrType.Visibility.Collapse);
				UserPropery_YESNOVisibility(AttrType.Visibility.Collapse);
				UserPropery_DateVisibility(AttrType.Visibility.Show);
				return true;
			}
			// false tells the caller the method name was not handled here.
			return false;
		}

		private void UserPropery_EditBoxVisibility(AttrType.Visibility visibility)
		{
			Edit edit = this.Find("IDC_EDIT_EDIT_USERPROPERTY_VALUE", true) as Edit;
			if (edit != null)
			{
				edit.Visibility = visibility;
			}
			Label label = this.Find("IDC_LABEL_EDIT_USERPROPERTY_EDIT", true) as Label;
			if (label != null)
			{
				label.Visibility = visibility;
			}
		}

		private void UserPropery_YESNOVisibility(AttrType.Visibility visibility)
		{
			Label label_YESNO = this.Find("IDC_LABEL_EDIT_USERPROPERTY_YESNO", true) as Label;
			if (label_YESNO != null)
			{
				label_YESNO.Visibility = visibility;
			}

			Radio radio_YES = this.Find("IDC_RADIO_EDIT_USERPROPERTY_YES", true) as Radio;
			if (radio_YES != null)
			{
				radio_YES.Visibility = visibility;
			}
			Radio radio_No = this.Find("IDC_RADIO_EDIT_USERPROPERTY_NO", true) as Radio;
			if (radio_No != null)
			{
				radio_No.Visibility = visibility;
			}
		}

		private void UserPropery_DateVisibility(AttrType.Visibility visibility)
		{
			Label label_Date = this.Find("IDC_LABEL_EDIT_USERPROPERTY_DATE", true) as Label;
			if (label_Date != null)
			{
				label_Date.Visibility = visibility;
			}

			DatePicker datepick = this.Find("IDC_DATEPICK_EDIT_USERPROPERTY", true) as DatePicker;
			if (datepick != null)
			{
				datepick.Visibility = visibility;
				// As in DocInfoDlg, the picker's IsConvertDateFormat is turned off on every call.
				datepick.IsConvertDateFormat = false;
			}
		}
	};
	#endregion

	#region 이미지 확장자 바꾸기
	/// <summary>
	/// 이미지 확장자 바꾸기
	/// </summary>
	internal sealed class ChangeImageExtDlg : XControl.Dialog
	{
		/// <summary>
		/// No callbacks are overridden; the class only binds its layout file and dialog name.
		/// </summary>
		public ChangeImageExtDlg(Engine engine) : base(engine, "common_change_image_ext_dlg_hwp.xml", "ChangeImageExtDlg")
		{
		}
	};
	#endregion

	#region 글꼴 종류 바꾸기
	/// <summary>
	/// 글꼴 종류 바꾸기
	/// </summary>
	internal sealed class ChangeFontDlg : XControl.Dialog
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public ChangeFontDlg(Engine engine) : base(engine, "common_change_font_dlg_hwp.xml", "ChangeFontDlg")
		{
		}

		/// <summary>
		/// 콘트롤이 초기화 되었을때 호출합니다.
		/// </summary>
		/// <param name="view">초기화된 컨트롤표현</param>
		protected override void OnInitControl(View view)
		{
			// Only IDC_FACENAME_LIST gets an image data source, built the same way as the facename
			// controls in DocInfoDlg.
			if (view.Id == "IDC_FACENAME_LIST")
			{
				DataSource Facename_Datasource = new DataSource(Engine);
				Facename_Datasource.ImageSource = "dlg_font_type.png";
				Facename_Datasource.ItemHeight = 14;
				Facename_Datasource.ItemWidth = 15;
				SetControlDataSource(view.Id, Facename_Datasource);
			}
		}
	}
	#endregion
}
