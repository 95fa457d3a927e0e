/*
 * Runs a tabbed dialog that lets the user pick a template file from a recent list, from grouped
 * package templates or from downloaded templates, and returns its path. OnInitDialog fills each
 * tab's list from the template proxy and the recent manager. Every selection handler writes the
 * chosen group and item indexes into the shared sgid and siid fields and shows that item's title,
 * author and memo. OnOK turns the pair into a path through the proxy, records it as recent when
 * addRecent is set, and stores the path as the dialog's result. A group value of DOWNLOAD_TEMPLETE
 * marks a downloaded template rather than a package group.
 */
using System;
using System.Collections.Generic;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;

namespace Hcl.Dialog
{
	/// <summary>컨트롤로 파일을 여는 것</summary>
	public class FileTemplateDlg : HclParameterSetDlg
	{
		/// <summary>컨트롤에서 지원하는 아이템 아이디</summary>
		public enum ItemId
		{
			/// <summary>알 수 없는 아이템</summary>
			None = -1,
			/// <summary>최근 사용한 문서 목록</summary>
			IDC_FilePath=0
		}

		/// <summary>컨트롤에서 지원하는 설정 아이디</summary>
		public enum SetId
		{
			/// <summary>메인세팅</summary>
			Main= 0
		}

		/// <summary>
		/// Parallel to the rows of recentList: entry i holds the [group, item] pair shown in row i,
		/// so a row's selected index can be used directly as an index here.
		/// </summary>
		private List<int[]> recentValues = null;
		/// <summary>
		/// Group and item index of the current selection, each -1 when nothing usable is selected;
		/// OnOK does nothing while either is negative. sgid equals DOWNLOAD_TEMPLETE when the item
		/// comes from the downloaded list.
		/// </summary>
		private int sgid = -1;
		private int siid = -1;

		private HclDocTempleteManagerProxy proxy = null;
		private ListView recentList = null;
		private ITalretecTextable recentAuthor = null;
		private ITalretecTextable recentTitle = null;
		private ITalretecTextable recentMemo = null;
		private List packageGroup = null;
		private ListView packageItem = null;
		private ITalretecTextable packageAuthor = null;
		private ITalretecTextable packageTitle = null;
		private ITalretecTextable packageMemo = null;
		private ListView downloadList = null;
		private ITalretecTextable downloadAuthor = null;
		private ITalretecTextable downloadTitle = null;
		private ITalretecTextable downloadMemo = null;
		/// <summary>
		/// True while the package or download tab is active; OnOK then adds the choice to the
		/// recent list, and OnClosed saves it as the tab to reopen.
		/// </summary>
		private bool addRecent = false;
		private bool disposed = false;
		/// <summary>
		/// Sentinel group id for downloaded templates, used both in sgid and in the pairs saved to
		/// the recent list.
		/// </summary>
		private static int DOWNLOAD_TEMPLETE = 1024;

		///<summary>생성자</summary>
		///<param name="engine">엔진객체</param>
		public FileTemplateDlg(Engine engine)
			: base(engine, "hcell_file_template_dlg.xml")
		{
		}

		/// <summary>
		/// The disposed flag makes a second call return at once. The proxy, the three list views
		/// and the text fields are released only when disposing is true, and base disposal runs in
		/// both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				if (recentValues != null)
				{
					recentValues.Clear();
					recentValues = null;
				}

				if (proxy != null)
				{
					proxy.Dispose();
					proxy = null;
				}

				if (recentList != null)
				{
					recentList.Clear();
					recentList.Dispose();
					recentList = null;
				}

				if (recentAuthor != null)
				{
					recentAuthor.Text = null;
					recentAuthor = null;
				}

				if (recentTitle != null)
				{
					recentTitle.Text = null;
					recentTitle = null;
				}

				if (recentMemo != null)
				{
					recentMemo.Text = null;
					recentMemo = null;
				}

				if (packageGroup != null)
					packageGroup = null;

				if (packageItem != null)
				{
					packageItem.Clear();
					packageItem.Dispose();
					packageItem = null;
				}

				if (packageAuthor != null)
				{
					packageAuthor.Text = null;
					packageAuthor = null;
				}

				if (packageTitle != null)
				{
					packageTitle.Text = null;
					packageTitle = null;
				}

				if (packageMemo != null)
				{
					packageMemo.Text = null;
					packageMemo = null;
				}

				if (downloadList != null)
				{
					downloadList.Clear();
					downloadList.Dispose();
					downloadList = null;
				}

				if (downloadAuthor != null)
				{
					downloadAuthor.Text = null;
					downloadAuthor = null;
				}

				if (downloadTitle != null)
				{
					downloadTitle.Text = null;
					downloadTitle = null;
				}

				if (downloadMemo != null)
				{
					downloadMemo.Text = null;
					downloadMemo = null;
				}
			}

			base.Dispose(disposing);
			disposed = true;
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			proxy = new HclDocTempleteManagerProxy();
			recentValues = new List<int[]>();

			if (proxy == null)
			{
				Close();
				return;
			}

			Tab tabControl = Find("IDC_TemplateTab") as Tab;
			if (tabControl == null)
			{
				Close();
				return;
			}
			OfficeRecentManager recentManager = Engine.RecentManager as OfficeRecentManager;
			bool isDownloadTemplete = false;
			// Downloaded templates are loaded only when the TFOffice option is off; otherwise
			// isDownloadTemplete stays false and the download tab is collapsed below.
			if (Engine.Framework.IsOption("TFOffice") == false)
			{
				isDownloadTemplete = proxy.LoadDownloadTemplete();
			}

			recentList = tabControl.Find("IDC_RecentList") as ListView;
			if (recentList != null)
			{
				if (recentManager != null)
				{
					// The recent info is a flat string list read in pairs, group then item; for
					// example ["1024", "3", "0", "2"] gives downloaded item 3 and item 2 of group
					// 0.
					List<string> values = recentManager.GetFileTemplateRecentInfos();
					if (values != null)
					{
						//add [key, index]
						for (int i = 0, cnt = values.Count; i < cnt; i+=2)
						{
							int gIndex = int.Parse(values[i]);
							int iIndex = int.Parse(values[i + 1]);
							string group = null;
							string item = null;
							// When downloads were not loaded, a 1024 entry takes the else branch
							// and is looked up as an ordinary group.
							if ((gIndex == DOWNLOAD_TEMPLETE) && isDownloadTemplete)
							{
								group = HclApp.StringManager.GetString("IDS_DownloadedFileTemplate", false);
								item = proxy.GetDownloadTempleteItemName(iIndex);
							}
							else
							{
								group = proxy.GetDocTempleteGroupName(gIndex);
								item = proxy.GetDocTempleteItemName(gIndex, iIndex);
							}
							// An entry whose group or item name is empty is left out of both the
							// rows and recentValues, which keeps the two aligned.
							if (!string.IsNullOrEmpty(group) && !string.IsNullOrEmpty(item))
							{
								recentList.AddRow(new object[] { group, item });
								recentValues.Add(new int[] { gIndex, iIndex });
							}
						}
					}
				}

				// Selecting a row refreshes the detail fields; a double-click confirms the dialog
				// through OnOK.
				recentList.Commanding += new EventHandler(recentList_Commanding);
				recentList.ItemDbClicked += new System.Windows.RoutedEventHandler(recentList_ItemDbClicked);
			}

			recentAuthor = tabControl.Find("IDC_RecentAuthor") as ITalretecTextable;
			recentTitle = tabControl.Find("IDC_RecentTitle") as ITalretecTextable;
			recentMemo = tabControl.Find("IDC_RecentMemo") as ITalretecTextable;

			packageGroup = tabControl.Find("IDC_PackageGroup") as List;
			if (packageGroup != null)
			{
				// Group names are added in proxy order, skipping empty ones.
				int gCount = proxy.GetDocTempleteGroupCount();
				for (int i = 0; i < gCount; i++)
				{
					string value = proxy.GetDocTempleteGroupName(i);
					if (!string.IsNullOrEmpty(value))
					{
						packageGroup.Add(new Data(value));
					}
				}
				packageGroup.Commanding += new EventHandler(packageGroup_Commanding);
			}

			packageItem = tabControl.Find("IDC_PakageItem") as ListView;
			if (packageItem != null)
			{
				packageItem.Commanding += new EventHandler(packageItem_Commanding);
				packageItem.ItemDbClicked += new System.Windows.RoutedEventHandler(packageItem_ItemDbClicked);
			}

			packageAuthor = tabControl.Find("IDC_PackageAuthor") as ITalretecTextable;
			packageTitle = tabControl.Find("IDC_PackageTitle") as ITalretecTextable;
			packageMemo = tabControl.Find("IDC_PackageMemo") as ITalretecTextable;

			//download
			if (isDownloadTemplete)
			{
				downloadList = tabControl.Find("IDC_DownloadedTemplateList") as ListView;
				if (downloadList != null)
				{
					// Rows are added from the last index down, so the newest download appears
					// first; OnDownloadListSelected reverses this mapping.
					int dCnt = proxy.GetDownloadTempleteCount();
					//최신순
					for (int i = dCnt - 1; i >= 0; i--)
					{
						string item = proxy.GetDownloadTempleteItemName(i);
						if (!string.IsNullOrEmpty(item))
						{
							downloadList.AddRow(new object[] { item });
						}
					}

					downloadList.Commanding += new EventHandler(downloadList_Commanding);
					downloadList.ItemDbClicked += new System.Windows.RoutedEventHandler(downloadList_ItemDbClicked);
				}

				downloadAuthor = tabControl.Find("IDC_DownloadedTempleateAuthor") as ITalretecTextable;
				downloadTitle = tabControl.Find("IDC_DownloadedTempleateTitle") as ITalretecTextable;
				downloadMemo = tabControl.Find("IDC_DownloadedTempleateMemo") as ITalretecTextable;
			}
			else
			{
				// Without downloaded templates the download tab is hidden rather than left empty.
				TabItem comp = tabControl.Find("IDC_DownloadedFileTemplateTabItem") as TabItem;
				if (comp != null)
				{
					comp.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
				}
			}

			// The tab saved by OnClosed is restored, then tab_Commanding is called directly so the
			// starting tab's selection and detail fields are set before the user acts.
			if (recentManager != null)
				tabControl.SelectedIndex = recentManager.GetFileTemplateTabIndex();
			tabControl.Commanding += new EventHandler(tab_Commanding);
			tab_Commanding(tabControl, null);
		}

		/// <summary>
		/// Returns without setting a result, leaving the dialog open, when there is no selection or
		/// the proxy yields no path.
		/// </summary>
		protected override void OnOK()
		{
			if (sgid < 0 || siid < 0)
				return;

			string filePath = null;
			if (sgid == DOWNLOAD_TEMPLETE)
				filePath = proxy.GetDownloadTempleteItemPath(siid);
			else
				filePath = proxy.GetDocTempleteItemPath(sgid, siid);
					
			if (string.IsNullOrEmpty(filePath))
				return;

			// Only choices made on the package or download tab are added to the recent list, as
			// the string pair group then item, the same format OnInitDialog parses.
			if (addRecent)
			{
				OfficeRecentManager officeRecentManager = Engine.RecentManager as OfficeRecentManager;
				if (officeRecentManager != null)
					officeRecentManager.AddFileTemplateRecentInfo(new List<string>() { sgid.ToString(), siid.ToString() });
			}

			// The chosen path is the dialog's result, stored under SetId.Main before base.OnOK
			// runs.
			Set.SetString((int)SetId.Main, filePath);

			base.OnOK();
		}

		protected override void OnClosed()
		{
			// Saves 0 when the recent tab was last active and 1 otherwise; OnInitDialog uses this
			// as the starting tab index next time.
			OfficeRecentManager recentManager = Engine.RecentManager as OfficeRecentManager;
			if (recentManager != null)
				recentManager.AddFileTemplateTabIndex(addRecent ? 1 : 0);

			base.OnClosed();
		}

		/// <summary>
		/// Tab 0 is the recent list, tab 2 the downloads, and any other index the package tab; each
		/// branch recomputes sgid and siid from that tab's own selection.
		/// </summary>
		private void tab_Commanding(object sender, EventArgs e)
		{
			Tab tab = sender as Tab;
			if (tab == null)
				return;

			//최근 사용한 파일
			if (tab.SelectedIndex == 0)
			{
				addRecent = false;
				OnRecentListSelected();
			}
			//다운로드
			else if (tab.SelectedIndex == 2)
			{
				addRecent = true;
				OnDownloadListSelected();
			}
			//패키지
			else
			{
				addRecent = true;

				// On the first visit to the package tab with groups present, the first group is
				// selected, which fills the item list and selects its first item; otherwise the
				// current item selection is read again.
				if (0 < packageGroup.Count && packageGroup.SelectedIndex < 0)
				{
					packageGroup.SelectedIndex = 0;
					OnPackageGroupSelected();
				}
				else
				{
					OnPackageItemSelected();
				}
			}
		}

		private void recentList_Commanding(object sender, EventArgs e)
		{
			OnRecentListSelected();
		}

		/// <summary>
		/// A double-click confirms through OnOK with whatever sgid and siid currently hold.
		/// </summary>
		private void recentList_ItemDbClicked(object sender, System.Windows.RoutedEventArgs e)
		{
			OnOK();
		}

		private void packageGroup_Commanding(object sender, EventArgs e)
		{
			OnPackageGroupSelected();
		}

		private void packageItem_Commanding(object sender, EventArgs e)
		{
			OnPackageItemSelected();
		}

		private void packageItem_ItemDbClicked(object sender, System.Windows.RoutedEventArgs e)
		{
			OnOK();
		}

		private void downloadList_Commanding(object sender, EventArgs e)
		{
			OnDownloadListSelected();
		}

		private void downloadList_ItemDbClicked(object sender, System.Windows.RoutedEventArgs e)
		{
			OnOK();
		}

		/// <summary>
		/// Reads the pair for the selected row from recentValues and fills the recent tab's detail
		/// fields, using the download lookups when the group is DOWNLOAD_TEMPLETE.
		/// </summary>
		private void OnRecentListSelected()
		{
			if (recentList == null)
			{
				sgid = -1;
				siid = -1;
				return;
			}

			int index = recentList.SelectedIndex;
			if (index < 0)
			{
				sgid = -1;
				siid = -1;
				return;
			}

			// A missing or malformed entry clears the selection rather than using partial values.
			if (recentValues[index] == null || recentValues[index].Length != 2)
			{
				sgid = -1;
				siid = -1;
				return;
			}

			sgid = recentValues[index][0];
			siid = recentValues[index][1];
			if (sgid < 0 || siid < 0)
				return;

			if (sgid == DOWNLOAD_TEMPLETE)
			{
				if (recentTitle != null)
				{
					recentTitle.Text = proxy.GetDownloadTempleteItemName(siid);
				}

				if (recentAuthor != null)
				{
					recentAuthor.Text = proxy.GetDownloadTempleteItemAuthor(siid);
				}

				if (recentMemo != null)
				{
					recentMemo.Text = proxy.GetDownloadTempleteItemDescription(siid);
				}
			}
			else
			{
				if (recentTitle != null)
				{
					recentTitle.Text = proxy.GetDocTempleteItemName(sgid, siid);
				}

				if (recentAuthor != null)
				{
					recentAuthor.Text = proxy.GetDocTemplateItemAuthor(sgid, siid);
				}

				if (recentMemo != null)
				{
					recentMemo.Text = proxy.GetDocTempleteItemDescription(sgid, siid);
				}
			}
		}

		/// <summary>
		/// Rebuilds the item list for the selected group and selects its first item; an empty group
		/// leaves siid at -1, so OnOK refuses.
		/// </summary>
		private void OnPackageGroupSelected()
		{
			if (packageGroup == null || packageItem == null)
			{
				sgid = -1;
				siid = -1;
				return;
			}

			sgid = packageGroup.SelectedIndex;
			if (sgid < 0)
				return;

			packageItem.Clear();
			int siCnt = proxy.GetDocTempleteItemCount(sgid);
			for (int i = 0; i < siCnt; i++)
			{
				packageItem.AddRow(new object[] { proxy.GetDocTempleteItemName(sgid, i) });
			}
			if (0 < siCnt)
			{
				packageItem.SelectedIndex = 0;
				OnPackageItemSelected();
			}
			else
			{
				packageItem.SelectedIndex = -1;
				siid = -1;
			}
		}

		/// <summary>
		/// The list indexes are used directly as the proxy's group and item indexes.
		/// </summary>
		private void OnPackageItemSelected()
		{
			if (packageGroup == null || packageItem == null)
			{
				sgid = -1;
				siid = -1;
				return;
			}

			sgid = packageGroup.SelectedIndex;
			siid = packageItem.SelectedIndex;
			if (sgid < 0 || siid < 0)
				return;

			if (packageTitle != null)
			{
				packageTitle.Text = proxy.GetDocTempleteItemName(sgid, siid);
			}

			if (packageAuthor != null)
			{
				packageAuthor.Text = proxy.GetDocTemplateItemAuthor(sgid, siid);
			}

			if (packageMemo != null)
			{
				packageMemo.Text = proxy.GetDocTempleteItemDescription(sgid, siid);
			}
		}

		private void OnDownloadListSelected()
		{
			if (downloadList == null)
			{
				sgid = -1;
				siid = -1;
				return;
			}

			// Reverses the newest-first order: with 5 downloads, row 0 maps to index 4. With no
			// row selected (-1) nothing is selectable.
			if (downloadList.SelectedIndex < 0)
			{
				sgid = -1;
				siid = -1;
				return;
			}
			int index = proxy.GetDownloadTempleteCount() - downloadList.SelectedIndex - 1;
			if (index < 0)
				return;

			// DOWNLOAD_TEMPLETE as the group tells OnOK and the recent list that siid is a
			// download index.
			sgid = DOWNLOAD_TEMPLETE;
			siid = index;

			if (downloadAuthor != null)
			{
				downloadAuthor.Text = proxy.GetDownloadTempleteItemAuthor(index);
			}

			if (downloadTitle != null)
			{
				downloadTitle.Text = proxy.GetDownloadTempleteItemName(index);
			}

			if (downloadMemo != null)
			{
				downloadMemo.Text = proxy.GetDownloadTempleteItemDescription(index);
			}
		}
	}
}
