/*
 * Go-to dialog in which the user picks a target kind (page, section, line, bookmark, footnote,
 * endnote or memo) and then types a number or chooses a bookmark. InitComponent runs from
 * OnInitDialog, finds the controls from the layout file and wires their handlers; after that, the
 * kind list, the edit box and the buttons keep each other in step. The Next button's caption
 * doubles as state: while it reads the IDS_Next text a press raises onNext, and otherwise it
 * raises onGoto. Previous always raises onPrev. The caller subscribes to these events and reads
 * SelectedIndexOfList, InputedText or SelectedBookmarkName to act.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System.Windows;
using Talretec.Foundation.Interface;
using System;
using HwordAppModule;

namespace Hword.Dlg
{
	public class GotoDlg : ParameterSetDlg
	{
		private bool disposed = false;
		//Default Value
		private int mGotoWhatListIndex;
		private List mGotoWhatList;
		private Label mGotoNumberLabel;
		private Edit mGotoEdit;
		private Combo mGotoBookmarkCombo;
		private Label mGotoMsgLabel;
		private DialogButton mPreviousButton;
		private DialogButton mNextButton;

		public int SelectedIndexOfList
		{
			get
			{
				return mGotoWhatList.SelectedIndex;
			}
		}

		/// <summary>
		/// Caption of the selected bookmark entry, or null when nothing is selected (SelectedIndex
		/// is -1).
		/// </summary>
		public string SelectedBookmarkName
		{
			get
			{
				int nSelectedIndex = mGotoBookmarkCombo.SelectedIndex;
				if(nSelectedIndex != -1)
				{
					return mGotoBookmarkCombo.ItemsSource.GetAt(nSelectedIndex).Caption;
				}

				return null;
			}
		}

		public string InputedText
		{
			get
			{
				return mGotoEdit.Text;
			}
		}

		/// <summary>
		/// Must be set before the dialog initializes, because InitComponent copies these names into
		/// the bookmark combo only once.
		/// </summary>
		public string[] BookmarkNames
		{
			get;
			set;
		}

		public Talretec.Controls.IActor EventHandlerOwner
		{
			get;
			set;
		}
	
		public event RoutedEventHandler onPrev;
		public event RoutedEventHandler onNext;
		public event RoutedEventHandler onGoto;

		#region Private Method

		public GotoDlg(Engine engine)
			: base(engine, "hword_goto_dlg.xml")
		{

		}

		/// <summary>
		/// The disposed flag turns repeated calls into no-ops; clearing the events drops references
		/// to the subscribers before the base dispose runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// Native Resource
				UnregisterEvent();
				EventHandlerOwner = null;
			}

			base.Dispose(disposing);

			disposed = true;
		}

		private void UnregisterEvent()
		{
			onPrev = null;
			onNext = null;
			onGoto = null;
		}

		
		#region overrided Method
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			InitComponent();
		
		}

		private void InitComponent()
		{
			// List 컨트롤
			List goToWhatList = Find("IDC_LIST_Goto") as List;
			if (goToWhatList != null)
			{
				// Page is the starting kind. List positions are cast straight to GotoWhat, so the
				// list's item order must follow the enum.
				mGotoWhatListIndex = (int)GotoWhat.Page;
				mGotoWhatList = goToWhatList;
				mGotoWhatList.SelectedIndex = mGotoWhatListIndex;
				goToWhatList.Commanding += GotoWhatList_Commanding;
			}

			// Label 컨트롤
			Label GotoLabel = Find("IDC_LABEL_Goto") as Label;
			if(GotoLabel != null)
			{
				mGotoNumberLabel = GotoLabel;
				GotoLabel.Caption = ChangeGotoNumberLabel(mGotoWhatList.SelectedIndex); 
			}

			// Edit 컨트롤
			Edit GotoEdit = Find("IDC_EDIT_Goto") as Edit;
			if(GotoEdit != null)
			{
				mGotoEdit = GotoEdit;
				mGotoEdit.MaxLength = 255;
				GotoEdit.TextChanged += GotoEdit_TextChanged;
			}

			// 이전 이동 할 페이지 번호(범위)
			Label LabelGotoExample = Find("IDC_LABEL_GoToExample") as Label;
			if(LabelGotoExample != null)
				mGotoMsgLabel = LabelGotoExample;

			// Combo 컨트롤
			Combo BookmarkCombo = Find("IDC_COMBO_Goto_Bookmark") as Combo;
			if(BookmarkCombo != null)
			{
				mGotoBookmarkCombo = BookmarkCombo;
				if(BookmarkNames != null && BookmarkNames.Length > 0)
				{
					foreach(string strBMName in BookmarkNames)
					{
						BookmarkCombo.Add(new Data(strBMName, null) as ITalretecData);
					}

					// The first bookmark is preselected only when at least one name was supplied;
					// otherwise SelectedBookmarkName returns null.
					BookmarkCombo.SelectedIndex = 0;
				}
			}

			DialogButton previousButton = Find("IDC_Previous", false) as DialogButton;
			if(previousButton != null)
			{
				mPreviousButton = previousButton;
				previousButton.Commanding += PreviousButton_Commanding;
			}

			DialogButton nextButton = Find("IDC_Next", false) as DialogButton;
			if(nextButton != null)
			{
				mNextButton = nextButton;
				nextButton.Commanding += NextButton_Commanding;
			}

			// Close 컨트롤
			DialogButton CloseButton = Find("IDC_Close", false) as DialogButton;
			if(CloseButton != null)
			{
				CloseButton.Commanding += CloseButton_Commanding;
			}
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();

			// Focus goes to the number box once the window has loaded.
			mGotoEdit.Focus();
		}

		#endregion

		private void GotoWhatList_Commanding(object sender, EventArgs e)
		{
			GotoWhat emSelectedWhat = (GotoWhat)mGotoWhatList.SelectedIndex;

			// Switching to a different kind clears the typed text; reselecting the same kind keeps
			// it.
			if(mGotoWhatListIndex != mGotoWhatList.SelectedIndex)
			{
				mGotoEdit.Text = "";
			}

			mGotoWhatListIndex = mGotoWhatList.SelectedIndex;


			// Bookmark mode hides the number box and its hint and shows the combo. The Next button
			// is recaptioned as Go, so a press raises onGoto, and Previous is disabled.
			if(emSelectedWhat == GotoWhat.BookmarkName)
			{
				mGotoEdit.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
				mGotoMsgLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
				mGotoBookmarkCombo.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
				mNextButton.Caption = Engine.StringManager.GetString("IDS_GOTO");

				// Prev 버튼 비활성화
				mPreviousButton.IsEnabled = false;
			}
			else
			{
				mGotoEdit.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
				mGotoMsgLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
				mGotoBookmarkCombo.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
				mNextButton.Caption = Engine.StringManager.GetString("IDS_Next");

				// Leaving bookmark mode reapplies the button state for the current text, which was
				// just cleared if the kind changed.
				GotoEdit_TextChanged(null, null);
			}

			// Label title
			string strChangeText = ChangeGotoNumberLabel(mGotoWhatListIndex);
			// A null label, as for Hyperlink, which has no case in ChangeGotoNumberLabel, keeps
			// the previous caption.
			if(null != strChangeText)
			{
				mGotoNumberLabel.Caption = strChangeText; 
			}
		}

		/// <summary>
		/// Goto Edit Change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GotoEdit_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// get selected Index
			int nSelectedIndex = mGotoWhatList.SelectedIndex;
			if(nSelectedIndex ==(int) GotoWhat.BookmarkName)
			{
				// 북마크 이름으로 이동인 경우 비지니스 로직 없음
				return;
			}

			// Empty text means browsing: Previous is enabled and the button reads Next. Any typed
			// text switches the button to a direct Go and disables Previous.
			if(mGotoEdit.Text.Length == 0)
			{
				mPreviousButton.IsEnabled = true;
				mNextButton.Caption = Engine.StringManager.GetString("IDS_Next");
			}
			else
			{
				mPreviousButton.IsEnabled = false;
				mNextButton.Caption = Engine.StringManager.GetString("IDS_GOTO");
			}
		}

		private void PreviousButton_Commanding(object sender, EventArgs e)
		{
			onPrev?.Invoke(this, null);
		}

		private void NextButton_Commanding(object sender, EventArgs e)
		{
			Button pButton = sender as Button;

			// The caption set by the other handlers decides which event fires.
			if(pButton.Caption.CompareTo(Engine.StringManager.GetString("IDS_Next")) == 0)
			{
				// Next 이벤트 호출
				onNext?.Invoke(this, null);
			}
			else
			{
				// goto Call
				onGoto?.Invoke(this, null);
			}

		}

		private void CloseButton_Commanding(object sender, EventArgs e)
		{
			OnCancel();
		}


		/// <summary>
		/// 기능 list에 따라 기능 숫자 입력 Label을 변경하여 표시
		/// 쪽 : 이동할 페이지 입력
		/// 구역 : 이동할 구역 입력
		/// 줄 : 이동할 줄 입력
		/// 주석 : 이동할 주석 입력
		/// 미주 : 이동할 미주 입력
		/// 메모 : 이동항 메모 입력
		/// </summary>
		/// <param name="selected"></param>
		private string ChangeGotoNumberLabel(int selected)
		{
			string strChangeLabel = null;

			switch(selected)
			{
				// 쪽
				case (int)GotoWhat.Page:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_GotoSBPanePageInfo");
					}
					break;

				case (int)GotoWhat.Section:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_GotoSection");
					}
					break;

				// 줄
				case (int)GotoWhat.Line:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_GotoRow");
					}
					break;

				// 이동할 북마크 이름 입력
				case (int)GotoWhat.BookmarkName:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_InputBookmarkName");
					}
					break;

				// 주석
				case (int)GotoWhat.Footnote:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_GotoFootnotes");
					}
					break;

				// 미주
				case (int)GotoWhat.Endnote:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_GotoEndnotes");
					}
					break;

				// 메모
				case (int)GotoWhat.Memo:
					{
						strChangeLabel = Engine.StringManager.GetString("IDS_GotoMEMO");
					}
					break;
			}

			// Bookmark labels are used as they are, and so are memo labels under the es-XL
			// culture. Every other label is inserted into the IDS_InputGotoNumber format string.
			if(strChangeLabel != null)
			{
				if(GotoWhat.BookmarkName == (GotoWhat)selected)
				{
					return strChangeLabel;
				}

				if (GotoWhat.Memo == (GotoWhat)selected)
				{
					//멕스,스페니시
					if (HwordApp.ControlEngine.Framework.GetCulture() == "es-XL")
					{
						return strChangeLabel;
					}
					
				}

				StringBuilder sbTitle = new StringBuilder();
				sbTitle.AppendFormat(Engine.StringManager.GetFormatString("IDS_InputGotoNumber"), strChangeLabel);

				return sbTitle.ToString();
			}
			else
			{
				return null;
			}
		}


		#endregion
	}

	/// <summary>
	/// Values match item positions in the kind list; Hyperlink and MAX get no label text in
	/// ChangeGotoNumberLabel.
	/// </summary>
	public enum GotoWhat
	{
		Page = 0,
		Section,
		Line,
		BookmarkName,
		Footnote,
		Endnote,
		Memo,
		Hyperlink,

		MAX,
	}
}
