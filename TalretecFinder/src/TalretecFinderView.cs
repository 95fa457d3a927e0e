/*
 * Builds the main search window of a file finder: it wires the search box, the folder list, a
 * four-tab set of result list views and a preview box to a native-backed finder proxy. Create
 * loads the layout and then runs Init, which looks up controls, hooks events and applies saved
 * column visibility. A search fetches four result categories from the proxy, one per list view.
 * Indexing runs through a progress dialog whose events lock and unlock the controls and can start
 * the search. Tab switches change CurTab and CurListView, which the sorting, preview, open and
 * context-menu code all read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Runtime;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Util;
using TalretecFinder.Dlg;
using TextChangedEventArgs = System.Windows.Controls.TextChangedEventArgs;

namespace TalretecFinder
{
	internal class TalretecFinderView : View
    {
		/// <summary>
		/// Column order shared by every result list view; each value is used as a column index for
		/// hiding and checking columns and as the position in the saved visibility list.
		/// </summary>
		public enum ListViewHeader
		{
			name,
			size,
			foramt,
			date,
			author,
			path,
		}
		/// <summary>
		/// CurTab and CurListView always change together in tab_Commanding, and most handlers act
		/// on the active list view through them.
		/// </summary>
		public ListViewHeader CurHeader { get; set; }
		public ListView CurListView;
		public TabType CurTab { get; private set; }
		/// <summary>
		/// Sort menu item currently shown as checked, kept so UpdateSortContextMenu can uncheck it
		/// before checking another.
		/// </summary>
		private MenuItemBase CurSortMenuItem;

		/// <summary>
		/// IsSearched is false while results are loaded and true once all four lists are filled;
		/// IsSearching must be set true by a caller before ShowSearchData will run.
		/// </summary>
		public bool IsSearched { get; set; }
		public bool IsSearching { get; set; }

		private Button indexButton;
		private Button reIndexButton;
		private Button openFileButton;
		private Button openFolderButton;
		private Button addButton;
		private Button deleteButton;
		private Button searchButton;
		private Combo searchCombo;
		private List list;
		private Tab tab;
		private ListView docListView;
		private ListView fileListView;
		private ListView folderListView;
		private ListView totalListView;
		private ITalretecTextEditable previewEdit;
		
		private ContextMenu contextMenu;
		private ContextMenu headerContextMenu;

		private View view;
		public View ViewPanel => view;

		/// <summary>
		/// Loads the view's own layout as a dialog container; Find and Update on this object are
		/// forwarded to it.
		/// </summary>
		protected TalretecFinderView(Engine engine) : base(engine)
		{
			view = TalretecFinderApp.Instance.FrameEngine.UxXmlLoader.LoadView(
				"hncfinder_view.xml", ContainerType.Dialog);
		}

		/// <summary>
		/// Init runs here and not in the constructor, so the object returned already has its
		/// controls found and its events hooked.
		/// </summary>
		public static TalretecFinderView Create(Engine engine)
		{
			var view = new TalretecFinderView(engine);
			view.Init();
			return view;
		}

        private bool disposed = false;

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; handlers are removed before the
        /// controls are released so no event reaches a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    UnregisterEvent();
                    if (addButton != null) { addButton.Dispose(); addButton = null; }
                    if (deleteButton != null) { deleteButton.Dispose(); deleteButton = null; }
                    if (searchButton != null) { searchButton.Dispose(); searchButton = null; }
                    if (searchCombo != null) { searchCombo.Dispose(); searchCombo = null; }
                    if (list != null) { list.Dispose(); list = null; }
                    if (tab != null) { tab.Dispose(); tab = null; }
                    if (docListView != null) { docListView.Dispose(); docListView = null; }
                    if (fileListView != null) { fileListView.Dispose(); fileListView = null; }
                    if (folderListView != null) { folderListView.Dispose(); folderListView = null; }
                    if (totalListView != null) { totalListView.Dispose(); totalListView = null; }
                    if (contextMenu != null) { contextMenu.Dispose(); contextMenu = null; }
                    if (headerContextMenu != null) { headerContextMenu.Dispose(); headerContextMenu = null; }
                }

                base.Dispose(disposing);
            }
            disposed = true;
        }
		/// <summary>
		/// Undoes exactly the subscriptions made in Init, with the same null checks, so it is
		/// harmless on a partly initialized view.
		/// </summary>
		private void UnregisterEvent()
		{
			if (fileListView != null)
			{
				fileListView.ItemDbClicked -= listView_ItemDbClicked;
				fileListView.HeaderClicked -= ListView_HeaderClicked;
			}
			if (folderListView != null)
			{
				folderListView.ItemDbClicked -= listView_ItemDbClicked;
				folderListView.HeaderClicked -= ListView_HeaderClicked;
			}
			if (docListView != null)
			{
				docListView.ItemClicked -= listView_ItemClicked;
				docListView.ItemDbClicked -= listView_ItemDbClicked;
				docListView.HeaderClicked -= ListView_HeaderClicked;
			}
			if (totalListView != null)
			{
				totalListView.ItemClicked -= listView_ItemClicked;
				totalListView.ItemDbClicked -= listView_ItemDbClicked;
				totalListView.HeaderClicked -= ListView_HeaderClicked;
			}
			if(searchCombo != null)
			{
				searchCombo.TextChanged -= searchCombo_TextChanged;
				searchCombo.EditGotFocused -= searchCombo_EditGotFocused;
				searchCombo.EditLostFocused -= searchCombo_EditLostFocused;
				searchCombo.PreviewKeyDown -= searchCombo_PreviewKeyDown;
			}
			if(list != null)
			{
				list.Commanding -= list_Commanding;
			}
			if(tab != null)
			{
				tab.Commanding -= tab_Commanding;
			}
		}
		/// <summary>
		/// Searches only inside the loaded layout, not the whole frame; Init uses the frame
		/// directly for the toolbar buttons.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			return Find(id, descendant, view);
		}
        public override void Update(int flag)
		{
			view.Update(flag);
		}

		public override FrameworkElement GetNativeImpl()
		{
			if(view == null)
			{
				return null;
			}

			return view.GetNativeImpl();
		}
		/// <summary>
		/// Delete is enabled only while at least one folder in the list is selected.
		/// </summary>
		public void UpdateDeleteButton()
        {
			if(deleteButton == null || list == null)
			{
				return;
			}

            deleteButton.IsEnabled = ((list.SelectedIndexes.Count == 0) ? false : true);
        }

		/// <summary>
		/// Indexing needs at least one folder in the list.
		/// </summary>
		public void UpdateIndexButton()
		{
			if(indexButton == null || list == null)
			{
				return;
			}

			indexButton.IsEnabled = ((list.Count == 0) ? false : true);
		}

		/// <summary>
		/// Both open buttons follow the selection of the active list view: no selection (-1)
		/// disables both.
		/// </summary>
		public void UpdateOpenFileFolderButton()
		{
			if (CurListView == null || openFileButton == null || openFolderButton == null)
			{
				return;
			}

			openFileButton.IsEnabled = (CurListView.SelectedIndex == -1) ? false : true;
			openFolderButton.IsEnabled = (CurListView.SelectedIndex == -1) ? false : true;

		}
		/// <summary>
		/// Null or empty text is ignored, so the status label keeps its old caption; a frame
		/// without an IDC_Status label is skipped.
		/// </summary>
		public void UpdateStatus(string statusText)
        {
			if(string.IsNullOrEmpty(statusText))
			{
				return;
			}

			if (!(TalretecFinderApp.FrameManager.CurrentFrame.Find("IDC_Status", true) is Label status))
			{
				return;
			}

			status.Caption = statusText;
		}
		/// <summary>
		/// Runs a search for the combo text and fills all four list views; it is also hooked to the
		/// progress dialog's ShowSearchData event.
		/// </summary>
		public void ShowSearchData()
		{
			if (IsSearching == false)
			{
				return;
			}

			if (searchCombo == null || list == null || totalListView == null ||
				docListView == null || fileListView == null || folderListView == null || previewEdit == null)
			{
				return;
			}

			var searchWord = searchCombo.Text;
			if (string.IsNullOrEmpty(searchWord))
			{
				return;
			}

			var searchedWord = searchWord;
			// Length is checked after trimming: "  a " becomes "a" (1 character) and gets the
			// warning; 2 to 20 characters inclusive are accepted.
			searchWord = searchWord.Trim();
			if (searchWord.Length < 2 || searchWord.Length > 20)
			{
				TalretecFinderApp.ControlEngine.Framework.WarningMessageUsingKey("IDS_NeedSearchWord");
				return;
			}

			// Keeps the combo's history free of duplicates by moving a repeated word to the top
			// instead of adding it twice.
			int foundWord = searchCombo.FindString(searchWord);
			if(foundWord != -1)
			{
				searchCombo.RemoveAt(foundWord);
			}
			searchCombo.Insert(0, new Data(searchWord));
			// Puts back the text exactly as typed, with its spaces, while the history entry and
			// the search use the trimmed word.
			searchCombo.Text = searchedWord;

			nint windowHandler = TalretecFinderApp.FrameManager.CurrentFrame.GetWindowHandle(true);
			// The tab number and the frame's window handle are passed along with the trimmed word.
			TalretecFinderApp.Instance.FinderManagerProxy.Search(searchWord, (int)CurTab, windowHandler);

			// All old results and the preview are cleared before the new rows are added, so the
			// lists show only this search.
			previewEdit.Text = "";
			totalListView.Clear();
			docListView.Clear();
			fileListView.Clear();
			folderListView.Clear();

			IsSearched = false;
			List<string> nameList = new List<string>();
			List<string> pathList = new List<string>();
			List<string> modifiedDateList = new List<string>();
			List<string> sizeList = new List<string>();
			List<string> formatList = new List<string>();
			List<string> authorList = new List<string>();
			List<string> tooltipList = new List<string>();
			List<nint> imgHBitmapList = new List<nint>();
			// Category 0 fills the total list; categories 1, 2 and 3 below fill the document, file
			// and folder lists. The same lists are emptied before each later call so each fetch
			// starts from empty lists.
			TalretecFinderApp.Instance.FinderManagerProxy.GetResultList(0, nameList, sizeList, formatList, authorList,
				tooltipList, pathList, modifiedDateList, imgHBitmapList);

			for(int i = 0; i < nameList.Count; ++i)
			{
				var fileName = nameList[i];
				var modifiedDate = modifiedDateList[i];
				var fileDir = pathList[i];
				var tooltip = tooltipList[i];
				var fileFormat = formatList[i];
				var author = authorList[i];
				var size = sizeList[i];
				var imgHbitmap = imgHBitmapList[i];
				// A row with any null text field is skipped; the icon handle is not checked.
				if (fileName == null || modifiedDate == null || fileDir == null || tooltip == null ||
					author == null || fileFormat == null || size == null)
				{
					continue;
				}
				var img = Image.CreateFromTransparentHBitmap(TalretecFinderApp.ControlEngine, imgHbitmap);
				// The hover text lists name, size, format and modified date, each under its
				// localized label, one per line.
				string toolTipCaption = $"{TalretecFinderApp.StringManager.GetString("IDS_FindResultName")}: {fileName}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_Size")}: {size}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_FileFotmat")}: {fileFormat}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_DateModified")}: {modifiedDate}";
				totalListView.AddRow(new ToolTipData(toolTipCaption, fileName, img, tooltip), size,
										fileFormat, modifiedDate, author, fileDir);
			}

			nameList.Clear();
			pathList.Clear();
			modifiedDateList.Clear();
			sizeList.Clear();
			formatList.Clear();
			authorList.Clear();
			tooltipList.Clear();
			imgHBitmapList.Clear();
			TalretecFinderApp.Instance.FinderManagerProxy.GetResultList(1, nameList, sizeList, formatList, authorList,
				tooltipList, pathList, modifiedDateList, imgHBitmapList);
			for (int i = 0; i < nameList.Count; ++i)
			{
				var fileName = nameList[i];
				var modifiedDate = modifiedDateList[i];
				var fileDir = pathList[i];
				var tooltip = tooltipList[i];
				var fileFormat = formatList[i];
				var author = authorList[i];
				var size = sizeList[i];
				var imgHbitmap = imgHBitmapList[i];
				if (fileName == null || modifiedDate == null || fileDir == null || tooltip == null
					|| author == null || size == null || fileFormat == null)
				{
					continue;
				}
				var img = Image.CreateFromTransparentHBitmap(TalretecFinderApp.ControlEngine, imgHbitmap);
				string toolTipCaption = $"{TalretecFinderApp.StringManager.GetString("IDS_FindResultName")}: {fileName}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_Size")}: {size}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_FileFotmat")}: {fileFormat}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_DateModified")}: {modifiedDate}";
				docListView.AddRow(new ToolTipData(toolTipCaption, fileName, img, tooltip), size,
										fileFormat, modifiedDate, author, fileDir);
			}

			nameList.Clear();
			pathList.Clear();
			modifiedDateList.Clear();
			sizeList.Clear();
			formatList.Clear();
			authorList.Clear();
			tooltipList.Clear();
			imgHBitmapList.Clear();
			TalretecFinderApp.Instance.FinderManagerProxy.GetResultList(2, nameList, sizeList, formatList, authorList,
				tooltipList, pathList, modifiedDateList, imgHBitmapList);
			for (int i = 0; i < nameList.Count; ++i)
			{
				var fileName = nameList[i];
				var modifiedDate = modifiedDateList[i];
				var fileDir = pathList[i];
				var fileFormat = formatList[i];
				var author = authorList[i];
				var size = sizeList[i];
				var imgHbitmap = imgHBitmapList[i];
				// File and folder results do not check the tooltip list and pass null as the row's
				// tooltip, unlike the total and document rows.
				if (fileName == null || modifiedDate == null || fileDir == null || fileFormat == null
					|| size == null || author == null)
				{
					continue;
				}
				var img = Image.CreateFromTransparentHBitmap(TalretecFinderApp.ControlEngine, imgHbitmap);
				string toolTipCaption = $"{TalretecFinderApp.StringManager.GetString("IDS_FindResultName")}: {fileName}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_Size")}: {size}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_FileFotmat")}: {fileFormat}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_DateModified")}: {modifiedDate}";
				fileListView.AddRow(new ToolTipData(toolTipCaption, fileName, img, null), size,
										fileFormat, modifiedDate, author, fileDir);
			}

			nameList.Clear();
			pathList.Clear();
			modifiedDateList.Clear();
			sizeList.Clear();
			formatList.Clear();
			authorList.Clear();
			tooltipList.Clear();
			imgHBitmapList.Clear();
			TalretecFinderApp.Instance.FinderManagerProxy.GetResultList(3, nameList, sizeList, formatList, authorList,
				tooltipList, pathList, modifiedDateList, imgHBitmapList);
			for (int i = 0; i < nameList.Count; ++i)
			{
				var fileName = nameList[i];
				var modifiedDate = modifiedDateList[i];
				var fileDir = pathList[i];
				var fileFormat = formatList[i];
				var author = authorList[i];
				var size = sizeList[i];
				var imgHbitmap = imgHBitmapList[i];
				if (fileName == null || modifiedDate == null || fileDir == null || fileFormat == null
					|| size == null || author == null)
				{
					continue;
				}
				var img = Image.CreateFromTransparentHBitmap(TalretecFinderApp.ControlEngine, imgHbitmap);
				string toolTipCaption = $"{TalretecFinderApp.StringManager.GetString("IDS_FindResultName")}: {fileName}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_Size")}: {size}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_FileFotmat")}: {fileFormat}" +
					$"\n{TalretecFinderApp.StringManager.GetString("IDS_DateModified")}: {modifiedDate}";
				folderListView.AddRow(new ToolTipData(toolTipCaption, fileName, img, null), size,
										fileFormat, modifiedDate, author, fileDir);
			}
			string statusText = string.Empty;
			// The zero-result message depends only on the total list, whichever tab is open.
			if (totalListView.RowCount == 0)
			{
				statusText = TalretecFinderApp.StringManager.GetString("IDS_StatusResultZero");
			}
			else
			{
				statusText = TalretecFinderApp.StringManager.GetString("IDS_StatusCompletingSearch");
			}
			UpdateStatus(statusText);

			IsSearched = true;
			IsSearching = false;
			UpdateOpenFileFolderButton();
		}
		/// <summary>
		/// With isConfirmed false the user is first asked; cancel stops before any dialog opens. An
		/// empty folder list warns and stops either way.
		/// </summary>
		public void Index(bool isConfirmed)
		{
			if (list == null)
			{
				return;
			}

			if (list.Count == 0)
			{
				TalretecFinderApp.ControlEngine.Framework.WarningMessageUsingKey("IDS_NotExistFolder");
				return;
			}

			if (isConfirmed == false)
			{
				if (TalretecFinderApp.ControlEngine.Framework.WarningMessageUsingKey(
					"IDS_IndexingAddingFolder", "IDS_AppName", 1)
					== (int)StaticTask.CommandResult.cancel)
				{
					return;
				}
			}

			ShowProgressDlg(false);
		}
		public void ShowProgressDlg(bool isReIndexing)
		{
			// Re-indexing first asks the proxy to flush the old index; if that fails an error is
			// shown and no progress dialog opens.
			if (isReIndexing == true &&
				TalretecFinderApp.Instance.FinderManagerProxy.FlushForReIndex() == false)
			{
				TalretecFinderApp.ControlEngine.Framework.WarningMessageUsingKey("IDS_DeleteError");
				return;
			}

			var progressDlg = new TalretecFinderProgressDlg(TalretecFinderApp.ControlEngine);
			// The dialog drives this view through these three events: lock controls, unlock them,
			// and show search results.
			progressDlg.ChangeToIndexing += ChangeToIndexing;
			progressDlg.ChangeToIndexingFinished += ChangeToIndexingFinished;
			progressDlg.ShowSearchData += ShowSearchData;
			progressDlg.Show();
		}
		/// <summary>
		/// Locks every control while indexing runs; if any of them was not found nothing is
		/// disabled, though the status is also left unchanged.
		/// </summary>
		public void ChangeToIndexing()
		{
			if (indexButton == null || reIndexButton == null || openFileButton == null || 
				openFolderButton == null || addButton == null || deleteButton == null ||
				searchButton == null || searchCombo == null || list == null || tab == null)
			{
				return;
			}

			indexButton.IsEnabled = false;
			reIndexButton.IsEnabled = false;
			openFileButton.IsEnabled = false;
			openFolderButton.IsEnabled = false;
			addButton.IsEnabled = false;
			deleteButton.IsEnabled = false;
			searchButton.IsEnabled = false;
			searchCombo.IsEnabled = false;
			list.IsEnabled = false;
			tab.IsEnabled = false;
			UpdateStatus(TalretecFinderApp.StringManager.GetString("IDS_StatusIndexing"));
		}
		/// <summary>
		/// Re-enables every control, then narrows some of them: search needs text in the combo,
		/// delete needs a selected folder, and the open buttons need a selected row.
		/// </summary>
		public void ChangeToIndexingFinished(object sender)
		{
			if (indexButton == null || reIndexButton == null || openFileButton == null ||
				openFolderButton == null || addButton == null || deleteButton == null ||
				searchButton == null || searchCombo == null || list == null || tab == null)
			{
				return;
			}

			indexButton.IsEnabled = true;
			reIndexButton.IsEnabled = true;
			openFileButton.IsEnabled = true;
			openFolderButton.IsEnabled = true;
			addButton.IsEnabled = true;
			deleteButton.IsEnabled = true;
			searchButton.IsEnabled = ((String.IsNullOrEmpty(searchCombo.Text) == false) ? true : false);
			searchCombo.IsEnabled = true;
			list.IsEnabled = true;
			tab.IsEnabled = true;
			UpdateDeleteButton();

			// When the progress dialog finished and no search has filled the lists, the status
			// tells whether indexing completed or was suspended; in every other case it shows
			// waiting.
			if (sender is TalretecFinderProgressDlg dlg && TalretecFinderApp.Instance.View.IsSearched == false)
			{
				if (dlg.IsSuspended == false)
				{
					UpdateStatus(TalretecFinderApp.StringManager.GetString("IDS_StatusIndexCompletion"));
				}
				else
				{
					UpdateStatus(TalretecFinderApp.StringManager.GetString("IDS_StatusWaiting"));
				}
			}
			else
			{
				UpdateStatus(TalretecFinderApp.StringManager.GetString("IDS_StatusWaiting"));
			}
			
			UpdateOpenFileFolderButton();
			// Focus goes back to the search box so the user can type right away.
			searchCombo.Focus();
		}
		/// <summary>
		/// Menus are reloaded on each call because the folder tab uses its own header menu. The
		/// early return needs both menus from Init to exist.
		/// </summary>
		public void ChangeContextMenu()
		{
			if (contextMenu == null || headerContextMenu == null || CurListView == null)
			{
				return;
			}

			contextMenu = TalretecFinderApp.ControlEngine.ContextMenuManager.Load("IDC_ListView");
			if (CurTab == TabType.FolderTab)
			{
				contextMenu.HideCommandItem("OpenFolder", true);
				headerContextMenu = TalretecFinderApp.ControlEngine.ContextMenuManager.Load("IDC_FolderTabHeader");
			}
			else
			{
				contextMenu.HideCommandItem("OpenFolder", false);
				headerContextMenu = TalretecFinderApp.ControlEngine.ContextMenuManager.Load("IDC_ListViewHeader");
			}

			// Sort items are hidden for hidden columns and header items are checked for visible
			// ones; the name header item is always checked.
			contextMenu.HideCommandItem("SortName", CurListView.IsHiddenColumn((int)ListViewHeader.name) == true);
			headerContextMenu.CheckCommandItem("HeaderName", true);

			contextMenu.HideCommandItem("SortSize", CurListView.IsHiddenColumn((int)ListViewHeader.size) == true);
			headerContextMenu.CheckCommandItem("HeaderSize", !(CurListView.IsHiddenColumn((int)ListViewHeader.size) == true));

			contextMenu.HideCommandItem("SortType", CurListView.IsHiddenColumn((int)ListViewHeader.foramt) == true);
			headerContextMenu.CheckCommandItem("HeaderType", !(CurListView.IsHiddenColumn((int)ListViewHeader.foramt) == true));

			contextMenu.HideCommandItem("SortDate", CurListView.IsHiddenColumn((int)ListViewHeader.date) == true);
			headerContextMenu.CheckCommandItem("HeaderDate", !(CurListView.IsHiddenColumn((int)ListViewHeader.date) == true));

			contextMenu.HideCommandItem("SortAuthor", CurListView.IsHiddenColumn((int)ListViewHeader.author) == true);
			headerContextMenu.CheckCommandItem("HeaderAuthor", !(CurListView.IsHiddenColumn((int)ListViewHeader.author) == true));

			contextMenu.HideCommandItem("SortDir", CurListView.IsHiddenColumn((int)ListViewHeader.path) == true);
			headerContextMenu.CheckCommandItem("HeaderDir", !(CurListView.IsHiddenColumn((int)ListViewHeader.path) == true));

			CurListView.SetContextMenu(contextMenu);
			CurListView.SetHeaderContextMenu(headerContextMenu);

			// Called last because it searches the newly loaded context menu for the sort item to
			// check.
			UpdateSortContextMenu();
		}
		/// <summary>
		/// Saves the current column visibility of each list view under its tab, the reverse of
		/// SetListViewHeader.
		/// </summary>
		public void SetHeaderVisibility()
		{
			if (docListView == null || totalListView == null || fileListView == null || folderListView == null)
			{
				return;
			}

			SetVisibilityList((int)TabType.TotalTab, totalListView);
			SetVisibilityList((int)TabType.DocTab, docListView);
			SetVisibilityList((int)TabType.FileTab, fileListView);
			SetVisibilityList((int)TabType.FolderTab, folderListView);
		}

		/// <summary>
		/// Sorts the active list by the column whose caption matches; a missing caption or a column
		/// without a binding name does nothing.
		/// </summary>
		public void SortHeaderColumn(string headerColumnText)
		{
			if (CurListView == null || string.IsNullOrEmpty(headerColumnText))
			{
				return;
			}

			var listViewHeader = CurListView.Header;
			if (listViewHeader == null)
			{
				return;
			}

			int headerIndex = 0;
			for (; headerIndex < listViewHeader.Count; ++headerIndex)
			{
				if (listViewHeader[headerIndex].Caption.Equals(headerColumnText))
				{
					break;
				}
			}
			if (headerIndex == listViewHeader.Count ||
				string.IsNullOrEmpty(listViewHeader[headerIndex].BindingName))
			{
				return;
			}

			var dataTable = CurListView.dataTable;
			if (dataTable == null)
			{
				return;
			}

			var dataView = dataTable.DefaultView;
			if(dataView == null)
			{ 
				return; 
			}

			// The selected row is remembered as a DataRow so it can be found again and re-selected
			// after the sort changes the order.
			var selectedIndex = CurListView.SelectedIndex;

			DataRow[] dataRows;
			DataRow dataRow = null;
			if (selectedIndex != -1)
			{
				dataRows = CurListView.dataTable.Select();
				dataRow = dataRows != null ? dataRows[selectedIndex] : null;
			}

			CurListView.SelectedIndex = -1;
			// The direction toggles on the whole current sort string, not per column: with "Name
			// ASC" in place, clicking any header gives that column DESC; with no sort or a DESC
			// sort, it gives ASC.
			if (dataView.Sort.Contains("ASC"))
			{
				dataView.Sort = String.Format("{0} DESC", listViewHeader[headerIndex].BindingName);
			}
			else
			{
				dataView.Sort = String.Format("{0} ASC", listViewHeader[headerIndex].BindingName);
			}

			dataRows = CurListView.dataTable.Select();
			if (dataRows == null)
			{
				return;
			}

			// If no row was selected, or the row is not found, index stays -1 and the list ends
			// with nothing selected.
			int index = -1;
			for (int i = 0; i < dataRows.Count(); ++i)
			{
				var row = dataRows[i];
				if (dataRow != null && row == dataRow)
				{
					index = i; 
				}
			}
			
			CurListView.SelectedIndex = index;
		}

		/// <summary>
		/// Finds the directory column by its localized caption and opens that cell's path with the
		/// shell; isFolder opens the path that PathUtil.ParseFolderName gives instead. Returns
		/// false whenever a step fails.
		/// </summary>
		public bool OpenFileOrFolder(bool isFolder)
		{
			if (CurListView == null || CurListView.SelectedIndex == -1)
			{
				return false;
			}

			var listViewHeader = CurListView.Header;
			int fullpathIndex = 0;
			for (; fullpathIndex < listViewHeader.Count; ++fullpathIndex)
			{
				if (listViewHeader[fullpathIndex].Caption.Equals(
					TalretecFinderApp.StringManager.GetString("IDS_Directory")))
				{
					break;
				}
			}

			if (fullpathIndex == listViewHeader.Count)
			{
				return false;
			}

			var dataTable = CurListView.dataTable;
			if (dataTable == null)
			{
				return false;
			}

			var dataRows = dataTable.Select();
			// The row count and cell count must match the list view and its header, so the column
			// index found above points at the same cell in the row data.
			if (dataRows == null ||
				dataRows.Count() != CurListView.RowCount)
			{
				return false;
			}

			var itemArray = dataRows[CurListView.SelectedIndex].ItemArray;
			if (itemArray == null ||
				itemArray.Count() != listViewHeader.Count)
			{
				return false;
			}

			var fullPath = itemArray[fullpathIndex].ToString();
			if (string.IsNullOrEmpty(fullPath))
			{
				return false;
			}

			if (isFolder == true)
			{
				fullPath = PathUtil.ParseFolderName(fullPath);
			}

			if(string.IsNullOrEmpty(fullPath))
			{
				return false;
			}

			// Returns true once the call is made; the shell's result is not read.
			NativeMethods.ShellExecute(new IntPtr(0), "open", fullPath, null, null, ShowCommands.SW_SHOWNORMAL);

			return true;
		}
		/// <summary>
		/// Checks the sort menu item for the column the active list is sorted by. The old check is
		/// cleared first, so any early return below leaves nothing checked.
		/// </summary>
		public void UpdateSortContextMenu()
		{
			if (contextMenu == null || CurListView == null) 
			{ 
				return;
			}

			var dataTable = CurListView.dataTable;
			if (dataTable == null)
			{
				return;
			}

			var dataView = dataTable.DefaultView;
			if (dataView == null)
			{
				return;
			}

			if (CurSortMenuItem != null)
			{
				CurSortMenuItem.IsChecked = false;
			}

			var strMsg = dataView.Sort;
			if (string.IsNullOrEmpty(strMsg)) 
			{ 
				return; 
			}

			// The sort string is expected as "Binding DIR", e.g. "Size ASC" splits into ["Size",
			// "ASC"]; a string that splits into more than two parts is not matched.
			var strValue = strMsg.Split(' ');
			if (strValue.Count() > 2)
			{
				return;
			}

			var listViewHeader = CurListView.Header;
			if (listViewHeader == null)
			{
				return;
			}

			int headerIndex = 0;
			for(; headerIndex < listViewHeader.Count; ++headerIndex )
			{
				if (listViewHeader[headerIndex].BindingName
					.Equals(strValue[0]))
				{
					break;
				}
			}
			if(headerIndex == listViewHeader.Count)
			{
				return;
			}

			var sortMenuItem = contextMenu.FindMenuItem("IDC_Sort");
			if (sortMenuItem == null ||
				string.IsNullOrEmpty(listViewHeader[headerIndex].Caption))
			{
				return;
			}

			// The menu item is matched by the header caption, so sort item captions must equal the
			// column captions.
			var curSortMenuItem = sortMenuItem.FindByCaption(listViewHeader[headerIndex].Caption);
			if(curSortMenuItem == null)
			{
				return;
			}

			CurSortMenuItem = curSortMenuItem;
			CurSortMenuItem.IsChecked = true;

		}

		/// <summary>
		/// The four toolbar buttons are looked up in the current frame, the rest in this view's own
		/// layout.
		/// </summary>
		private bool Init()
		{
			indexButton = TalretecFinderApp.FrameManager.CurrentFrame.Find("IDC_Indexing", true) as Button;
			reIndexButton = TalretecFinderApp.FrameManager.CurrentFrame.Find("IDC_ReIndexing", true) as Button;
			openFileButton = TalretecFinderApp.FrameManager.CurrentFrame.Find("IDC_OpenFile", true) as Button;
			openFolderButton = TalretecFinderApp.FrameManager.CurrentFrame.Find("IDC_OpenFolder", true) as Button;
			addButton = Find("IDC_AddDir", true) as Button;
			deleteButton = Find("IDC_DeleteButton", true) as Button;
			searchButton = Find("IDC_SearchButton", true) as Button;
			searchCombo = Find("IDC_SearchCombo", true) as Combo;
			list = Find("IDC_FolderList", true) as List;
			tab = Find("IDC_Tab", true) as Tab;

			contextMenu = TalretecFinderApp.ControlEngine.ContextMenuManager.Load("IDC_ListView");
			headerContextMenu = TalretecFinderApp.ControlEngine.ContextMenuManager.Load("IDC_ListViewHeader");

			fileListView = Find("IDC_FileListView", true) as ListView;
			if (fileListView != null)
			{
				fileListView.ItemDbClicked += listView_ItemDbClicked;
				fileListView.HeaderClicked += ListView_HeaderClicked;
			}
			folderListView = Find("IDC_FolderListView", true) as ListView;
			if (folderListView != null)
			{
				folderListView.ItemDbClicked += listView_ItemDbClicked;
				folderListView.HeaderClicked += ListView_HeaderClicked;
			}
			docListView = Find("IDC_DocListView", true) as ListView;
			if (docListView != null)
			{
				docListView.ItemClicked += listView_ItemClicked;
				docListView.ItemDbClicked += listView_ItemDbClicked;
				docListView.HeaderClicked += ListView_HeaderClicked;
			}
			totalListView = Find("IDC_TotalListView", true) as ListView;
			// The total list gets its handlers and becomes the active list only when the list view
			// context menu has loaded.
			if (totalListView != null && contextMenu != null)
			{
				totalListView.ItemClicked += listView_ItemClicked;
				totalListView.ItemDbClicked += listView_ItemDbClicked;
				totalListView.HeaderClicked += ListView_HeaderClicked;
				CurListView = totalListView;
			}
			if (searchCombo != null)
			{
				searchCombo.TextChanged += searchCombo_TextChanged;
				searchCombo.EditGotFocused += searchCombo_EditGotFocused;
				searchCombo.EditLostFocused += searchCombo_EditLostFocused;
				searchCombo.PreviewKeyDown += searchCombo_PreviewKeyDown;
			}
			if(list != null)
			{
				list.Commanding += list_Commanding;
			}
			if(tab != null)
			{
				tab.Commanding += tab_Commanding;
			}

			previewEdit = Find("IDC_PreviewEdit", true) as ITalretecTextEditable;
			// Matches the starting active list: the total tab and totalListView.
			CurTab = TabType.TotalTab;
			IsSearched = false;
			IsSearching = false;

			// Runs after all list views are found, since it needs all four to apply saved columns
			// and menus.
			UpdateListView();

			return false;
		}
		private void UpdateListView()
		{
			if(docListView == null || totalListView == null || fileListView == null || folderListView == null)
			{
				return;
			}

			SetListViewHeader((int)TabType.TotalTab, totalListView);
			SetListViewHeader((int)TabType.DocTab, docListView);
			SetListViewHeader((int)TabType.FileTab, fileListView);
			SetListViewHeader((int)TabType.FolderTab, folderListView);
			ChangeContextMenu();
		}
		/// <summary>
		/// Applies saved column visibility for one tab. The folder tab always hides size, format
		/// and author whatever was saved. Each entry is read with bool.Parse, so "True" from
		/// SetVisibilityList gives a shown column and "false" gives HideColumn(i, true).
		/// </summary>
		private void SetListViewHeader(int tabType, ListView listView)
		{
			if(listView == null)
			{
				return;
			}

			var visibilityList = TalretecFinderApp.RecentManager.GetHeaderVisibilityList(tabType);
			if(visibilityList == null)
			{
				return;
			}

			if(tabType == (int)TabType.FolderTab)
			{
				visibilityList[(int)ListViewHeader.size] = "false";
				visibilityList[(int)ListViewHeader.foramt] = "false";
				visibilityList[(int)ListViewHeader.author] = "false";
			}

			for(int i = 0; i < visibilityList.Count; ++i)
			{
				listView.HideColumn(i, bool.Parse(visibilityList[i]) == false ? true : false);
			}
		}
		/// <summary>
		/// Stores six strings in ListViewHeader order, e.g. a list with only the author column
		/// hidden saves True, True, True, True, False, True.
		/// </summary>
		private void SetVisibilityList(int tabType, ListView listView)
		{
			if(listView == null)
			{
				return;
			}

			var visibilityList = new List<string>();
			visibilityList.Add((!listView.IsHiddenColumn((int)ListViewHeader.name)).ToString());
			visibilityList.Add((!listView.IsHiddenColumn((int)ListViewHeader.size)).ToString());
			visibilityList.Add((!listView.IsHiddenColumn((int)ListViewHeader.foramt)).ToString());
			visibilityList.Add((!listView.IsHiddenColumn((int)ListViewHeader.date)).ToString());
			visibilityList.Add((!listView.IsHiddenColumn((int)ListViewHeader.author)).ToString());
			visibilityList.Add((!listView.IsHiddenColumn((int)ListViewHeader.path)).ToString());

			TalretecFinderApp.RecentManager.SetHeaderVisibilityList(tabType, visibilityList);
		}
		/// <summary>
		/// Turns a position in the list view into the row's index in dataTable.Rows, which is the
		/// index passed to the proxy for preview data. A negative input is returned as it is, so -1
		/// stays -1.
		/// </summary>
		private int GetSelectedDataRowColIndex(int selectedIndex)
		{
			if(selectedIndex < 0 || CurListView == null)
			{
				return selectedIndex;
			}

			var dataTable = CurListView.dataTable;
			DataRow[] dataRows = dataTable.Select();
			if (dataRows == null)
			{
				return -1;
			}

			var selectedRow = dataRows[selectedIndex];
			if (selectedRow == null)
			{
				return -1;
			}

			var rows = dataTable.Rows;
			if (rows == null)
			{
				return -1;
			}

			return rows.IndexOf(selectedRow);
		}
		#region EventHandler

		/// <summary>
		/// Forwards keys typed in the search box to the frame's mnemonic handling.
		/// </summary>
		private void searchCombo_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (TalretecFinderApp.Instance.FrameWindow != null)
			{
				TalretecFinderApp.Instance.FrameWindow.ProcessMnemonicForKeyDown(sender, e);
			}
		}

		/// <summary>
		/// Reads EditingText, the text being typed, and enables search only while it is not empty.
		/// </summary>
		private void searchCombo_TextChanged(object sender, TextChangedEventArgs e)
		{
			if(!(sender is ITalretecTextEditable combo))
			{
				return;
			}

			if(searchButton == null)
			{
				return;
			}

			var editingText = (combo as Combo).EditingText;
			searchButton.IsEnabled = ((String.IsNullOrEmpty(editingText) == false) ? true : false);
		}

		private void list_Commanding(object sender, EventArgs e)
		{
			UpdateDeleteButton();
		}
		/// <summary>
		/// CurTab is cast from the tab's selected index, so tab order must match the TabType
		/// values.
		/// </summary>
		private void tab_Commanding(object sender, EventArgs e)
		{
			if (!(sender is ITalretecSelectEditable tab))
			{
				return;
			}

			if(docListView == null || fileListView == null || folderListView == null ||
				totalListView == null || previewEdit == null)
			{
				return;
			}

			CurTab = (TabType)tab.SelectedIndex;

			switch (CurTab)
			{
				case TabType.DocTab:
					CurListView = docListView;
					break;
				case TabType.FileTab:
					CurListView = fileListView;
					break;
				case TabType.FolderTab:
					CurListView = folderListView;
					break;
				case TabType.TotalTab:
				default:
					CurListView = totalListView;
					break;
			}

			ChangeContextMenu();

			// Preview text is loaded only for the total and document tabs. If the proxy returns
			// null, the method returns here and the status and open buttons are not updated.
			if (CurListView.SelectedIndex != -1)
			{
				if (CurTab == TabType.TotalTab || CurTab == TabType.DocTab)
				{
					var previewData = TalretecFinderApp.Instance.FinderManagerProxy.GetPreviewData(
										(int)CurTab, GetSelectedDataRowColIndex(CurListView.SelectedIndex));
					if (previewData == null)
					{
						return;
					}
					previewEdit.Text = previewData;
				}
			}
			var statusText = string.Empty;
			// Before a search has filled the lists, the status depends on whether the proxy's
			// result thread is running. After a search it shows the active list's row count with
			// group separators, e.g. 12345 as "12,345" under an English culture.
			if(IsSearched == false)
			{
				if(TalretecFinderApp.Instance.FinderManagerProxy.IsResultThreadStateOn() == true)
				{
					statusText = TalretecFinderApp.StringManager.GetString("IDS_StatusCompletingSearch");
				}
				else
				{
					statusText = TalretecFinderApp.StringManager.GetString("IDS_StatusWaiting");
				}
			}
			else
			{
				statusText = string.Format(TalretecFinderApp.StringManager.GetString("IDS_StatusComplete"),
					String.Format("{0:n0}", CurListView.RowCount));
			}

			UpdateStatus(statusText);
			UpdateOpenFileFolderButton();
		}

		/// <summary>
		/// Single clicks are hooked only on the total and document lists, which are the tabs the
		/// preview supports.
		/// </summary>
		private void listView_ItemClicked(object sender, RoutedEventArgs e)
		{
			if(previewEdit == null)
			{
				return;
			}

			if(!(sender is ListView listView) || listView.SelectedIndex == -1)
			{
				return;
			}

			var previewData = TalretecFinderApp.Instance.FinderManagerProxy.GetPreviewData(
								(int)CurTab, GetSelectedDataRowColIndex(listView.SelectedIndex));
			if(previewData == null)
			{
				return;
			}

			previewEdit.Text = previewData;
			UpdateOpenFileFolderButton();
		}

		/// <summary>
		/// A double click opens the file itself, never its folder.
		/// </summary>
		private void listView_ItemDbClicked(object sender, RoutedEventArgs e)
		{
			OpenFileOrFolder(false);
		}

		/// <summary>
		/// Sorts by the clicked column, then moves the context menu check to match the new sort.
		/// </summary>
		private void ListView_HeaderClicked(object sender, RoutedEventArgs e)
		{
			if (!(sender is ListView listView))
			{
				return;
			}

			var headerClickedColumnText = listView.ClickedHeaderColumnText;
			if (string.IsNullOrEmpty(headerClickedColumnText)) 
			{ 
				return; 
			}

			SortHeaderColumn(headerClickedColumnText);
			UpdateSortContextMenu();
		}

		/// <summary>
		/// Shortcuts are turned off while the search box has focus so typed keys reach the text,
		/// and turned back on when it loses focus.
		/// </summary>
		private void searchCombo_EditGotFocused(object sender, RoutedEventArgs e)
		{
			TalretecFinderApp.Instance.UseShortCut = false;
		}

		private void searchCombo_EditLostFocused(object sender, RoutedEventArgs e)
		{
			TalretecFinderApp.Instance.UseShortCut = true;
		}
		#endregion


	}
}
