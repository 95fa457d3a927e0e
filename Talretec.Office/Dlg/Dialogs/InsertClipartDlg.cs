/*
 * Lets the user pick a clip art or drawing template image and hands the choice back through the
 * dialog's parameter set, while an IInsertClipartSite does the loading, deleting and inserting. On
 * the first OnInitDialog the dialog finds its controls and hooks their events. Each OnInitDialog
 * then asks the site to set up key search, load the lists of CurTabType and load the download
 * list. Switching tabs or categories calls back into the site to reload lists. OK, a double-click
 * and the Insert button all go through UpdateSetFromSelection: OK and double-click then close the
 * dialog, while Insert keeps it open and calls the site.
 */
using System;
using System.Windows.Input;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Picks a clip art or a drawing template. The app's site (IInsertClipartSite) fills the
    /// category and image lists of each tab and does the inserting; the dialog set gets the
    /// choice: item 0 an array whose first entry is the image path, item 1 the kind (0 drawing
    /// template, 1 clip art) and item 2 the name of the image.
    /// </summary>
    public class InsertClipartDlg : ParameterSetDlg
    {
        /// <summary>The chosen image paths (array of strings).</summary>
        public const int PARA_PATH_ARRAY_ID = 0;
        /// <summary>The kind of the chosen image (uint): the TabType it comes from.</summary>
        public const int PARA_TYPE_ID = 1;
        /// <summary>The name of the chosen image (string).</summary>
        public const int PARA_NAME_ID = 2;

        /// <summary>
        /// The tabs with categories: drawing templates and clip art.
        /// </summary>
        public enum TabType
        {
            /// <summary>
            /// The numeric values are what UpdateSetFromSelection stores as PARA_TYPE_ID. Tab index
            /// 0 maps to Standard, and every other non-download tab maps to Shared.
            /// </summary>
            Standard = 0,
            Shared = 1,
        }

        /// <summary>
        /// What the app supplies: the lists of a tab, deleting, and inserting the choice.
        /// </summary>
        public interface IInsertClipartSite
        {
            /// <summary>
            /// When this returns false, LoadTab skips LoadImageList for that tab.
            /// </summary>
            bool LoadCategoryList(TabType type);

            /// <summary>
            /// Called after a tab load, a category change and a category delete; the dialog ignores
            /// its return value.
            /// </summary>
            bool LoadImageList(TabType type);

            /// <summary>
            /// Points the site at the category and image lists of the tab.
            /// </summary>
            void SetLists(TabType type);

            /// <summary>
            /// Called on each OnInitDialog and every time the download tab is selected.
            /// </summary>
            bool LoadDownloadContentsList();

            /// <summary>
            /// Called once per OnInitDialog, before the first tab loads; its result is ignored.
            /// </summary>
            bool InitKeySearch();

            /// <summary>
            /// Called by the Insert button only after UpdateSetFromSelection has written the
            /// current choice into the dialog set.
            /// </summary>
            void InsertClipart();

            /// <summary>
            /// Never called while the download tab is selected; the dialog reloads the image list
            /// afterwards.
            /// </summary>
            void DeleteCategory();

            /// <summary>
            /// Never called while the download tab is selected; unlike DeleteCategory, the dialog
            /// does not reload any list after it.
            /// </summary>
            void DeleteItem();

            /// <summary>
            /// Called from OnClosed, whichever way the dialog was closed.
            /// </summary>
            void SetSelectMouseMode();
        }

        /// <summary>
        /// The download tab is recognised by its Id, while the other tabs are told apart by index.
        /// </summary>
        private const string DownloadTabId = "IDC_DownloadTab";

        private Tab tab;
        private List standardCategoryList;
        private List standardImageList;
        private List sharedCategoryList;
        private List sharedImageList;
        /// <summary>
        /// The two lists of the download tab. GetCurrentImageList reports drawing-template items as
        /// Standard and clip art items as Shared.
        /// </summary>
        private List downloadDrawArtImageList;
        private List downloadSharedImageList;
        private Button insertButton;
        private Button deleteCategoryButton;
        private Button deleteItemButton;
        /// <summary>
        /// Guards Dispose so events are unhooked and the site disposed only once.
        /// </summary>
        private bool disposed;

        public InsertClipartDlg(Engine engine)
            : base(engine, "common_insert_clipart_dlg.xml")
        {
            // Defaults only; the setters are public so a caller can change them before showing the
            // dialog. Nothing in this class expands the directory strings.
            CurTabType = TabType.Standard;
            SysSectionName = "System";
            UserSectionName = "User";
            DownloadSectionName = "Download";
            DownloadDrawArtDirectory = "${UserSharedData}\\Download\\DrawArt\\";
            DownloadClipartDirectory = "${UserSharedData}\\Download\\Clipart\\";
        }

        /// <summary>
        /// Without a site, OnInitDialog stops after hooking the controls and every handler returns
        /// early. Dispose disposes the site when it implements IDisposable.
        /// </summary>
        public IInsertClipartSite Site { get; set; }

        /// <summary>
        /// The tab with categories shown last.
        /// </summary>
        public TabType CurTabType { get; private set; }

        /// <summary>
        /// Section of the categories installed with the program.
        /// </summary>
        public string SysSectionName { get; set; }

        /// <summary>
        /// Section of the categories the user added.
        /// </summary>
        public string UserSectionName { get; set; }

        /// <summary>
        /// Section of the downloaded images.
        /// </summary>
        public string DownloadSectionName { get; set; }

        /// <summary>
        /// Not read anywhere in this class; it is kept for the site.
        /// </summary>
        public string DownloadDrawArtDirectory { get; set; }

        public string DownloadClipartDirectory { get; set; }

        /// <summary>
        /// These accessors give the site the controls to fill; each is null until OnInitDialog has
        /// found it, or when the layout lacks it.
        /// </summary>
        public List StandardCategoryList
        {
            get { return standardCategoryList; }
        }

        public List StandardImageList
        {
            get { return standardImageList; }
        }

        public List SharedCategoryList
        {
            get { return sharedCategoryList; }
        }

        public List SharedImageList
        {
            get { return sharedImageList; }
        }

        public List DownloadDrawArtImageList
        {
            get { return downloadDrawArtImageList; }
        }

        public List DownloadSharedImageList
        {
            get { return downloadSharedImageList; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                // The site is disposed and then cleared, so a handler that still runs afterwards
                // sees null and does nothing.
                IDisposable site = Site as IDisposable;
                if (site != null)
                {
                    site.Dispose();
                }
                Site = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (tab != null)
            {
                tab.Commanding -= new EventHandler(tab_Commanding);
            }
            if (standardCategoryList != null)
            {
                standardCategoryList.Commanding -= new EventHandler(categoryList_Commanding);
            }
            if (sharedCategoryList != null)
            {
                sharedCategoryList.Commanding -= new EventHandler(categoryList_Commanding);
            }
            // All four image lists share one double-click handler; looping over an array lets
            // missing lists be skipped.
            foreach (List list in new List[] { standardImageList, sharedImageList, downloadDrawArtImageList, downloadSharedImageList })
            {
                if (list != null)
                {
                    list.ItemDoubleClick -= new MouseButtonEventHandler(imageList_ItemDoubleClick);
                }
            }
            if (insertButton != null)
            {
                insertButton.Commanding -= new EventHandler(insertButton_Commanding);
            }
            if (deleteCategoryButton != null)
            {
                deleteCategoryButton.Commanding -= new EventHandler(deleteCategoryButton_Commanding);
            }
            if (deleteItemButton != null)
            {
                deleteItemButton.Commanding -= new EventHandler(deleteItemButton_Commanding);
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            if (Set == null)
            {
                // A set is created when the caller gave none, so UpdateSetFromSelection can write
                // to Set without checking it.
                Set = new TalretecParameterSet(0);
            }

            // Controls are looked up and events hooked only on the first initialisation; a later
            // OnInitDialog on the same instance does not subscribe twice.
            if (tab == null)
            {
                tab = Find("IDC_ClipartTab") as Tab;
                standardCategoryList = Find("IDC_StandardCategoryList") as List;
                standardImageList = Find("IDC_StandardImageList") as List;
                sharedCategoryList = Find("IDC_SharedCategoryList") as List;
                sharedImageList = Find("IDC_SharedImageList") as List;
                downloadDrawArtImageList = Find("IDC_DownloadDrawArtImageList") as List;
                downloadSharedImageList = Find("IDC_DownloadSharedImageList") as List;
                insertButton = Find("IDC_Insert") as Button;
                deleteCategoryButton = Find("IDC_DeleteCategory") as Button;
                deleteItemButton = Find("IDC_DeleteItem") as Button;

                if (tab != null)
                {
                    tab.Commanding += new EventHandler(tab_Commanding);
                }
                if (standardCategoryList != null)
                {
                    standardCategoryList.Commanding += new EventHandler(categoryList_Commanding);
                }
                if (sharedCategoryList != null)
                {
                    sharedCategoryList.Commanding += new EventHandler(categoryList_Commanding);
                }
                foreach (List list in new List[] { standardImageList, sharedImageList, downloadDrawArtImageList, downloadSharedImageList })
                {
                    if (list != null)
                    {
                        list.ItemDoubleClick += new MouseButtonEventHandler(imageList_ItemDoubleClick);
                    }
                }
                if (insertButton != null)
                {
                    insertButton.Commanding += new EventHandler(insertButton_Commanding);
                }
                if (deleteCategoryButton != null)
                {
                    deleteCategoryButton.Commanding += new EventHandler(deleteCategoryButton_Commanding);
                }
                if (deleteItemButton != null)
                {
                    deleteItemButton.Commanding += new EventHandler(deleteItemButton_Commanding);
                }
            }

            if (Site == null)
            {
                return;
            }

            Site.InitKeySearch();
            // CurTabType survives between shows of the same instance, so the tab type used last is
            // loaded again; it starts as Standard.
            LoadTab(CurTabType);
            Site.LoadDownloadContentsList();
        }

        /// <summary>
        /// OK needs an image: its choice goes to the dialog set.
        /// </summary>
        protected override void OnOK()
        {
            // Returning without base.OnOK keeps the dialog open when no image with a path is
            // selected.
            if (UpdateSetFromSelection() == false)
            {
                return;
            }
            base.OnOK();
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            if (Site != null)
            {
                Site.SetSelectMouseMode();
            }
        }

        /// <summary>
        /// Writes the selected image of the current tab into the dialog set; false when none is
        /// selected.
        /// </summary>
        private bool UpdateSetFromSelection()
        {
            // Example: a Shared tab item with Caption c and Tag p yields item 0 = array [p], item
            // 1 = 1, item 2 = c.
            TabType type;
            List list = GetCurrentImageList(out type);
            if (list == null || list.SelectedIndex < 0 || list.SelectedItem == null)
            {
                return false;
            }

            // The item's Tag must hold the image path as a string; any other Tag, or an empty one,
            // is rejected.
            Data data = list.SelectedItem;
            string path = data.Tag as string;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            TalretecParameterArray paths = new TalretecParameterArray(1);
            paths.SetString(0, path);
            Set.SetItemArray(PARA_PATH_ARRAY_ID, paths);
            paths.Dispose();

            // The enum is stored as its number: Standard becomes 0 and Shared becomes 1.
            Set.SetUInt(PARA_TYPE_ID, BriraTor.Def.PIT_UI1, (int)type);
            // A missing caption is stored as an empty string, so item 2 is always written.
            Set.SetString(PARA_NAME_ID, data.Caption ?? string.Empty);
            return true;
        }

        /// <summary>
        /// The image list of the selected tab and the kind of its images. On the download tab the
        /// list with a selection counts, drawing templates first.
        /// </summary>
        private List GetCurrentImageList(out TabType type)
        {
            // Outside the download tab, the kind is whatever tab type was set last.
            type = CurTabType;
            if (IsDownloadTabSelected())
            {
                // When both download lists have a selection, the drawing-template list wins.
                // Otherwise the clip art list is returned even with nothing selected, and the
                // caller then rejects it through SelectedIndex < 0.
                if (downloadDrawArtImageList != null && downloadDrawArtImageList.SelectedIndex >= 0)
                {
                    type = TabType.Standard;
                    return downloadDrawArtImageList;
                }
                type = TabType.Shared;
                return downloadSharedImageList;
            }
            return CurTabType == TabType.Standard ? standardImageList : sharedImageList;
        }

        private bool IsDownloadTabSelected()
        {
            // False when there is no tab or no selected tab item, so the delete buttons stay
            // active in that case.
            return tab != null && tab.SelectedTabItem != null && tab.SelectedTabItem.Id == DownloadTabId;
        }

        private void LoadTab(TabType type)
        {
            CurTabType = type;
            // Images load only when the category list loaded.
            if (Site.LoadCategoryList(type))
            {
                Site.LoadImageList(type);
            }
        }

        private void tab_Commanding(object sender, EventArgs e)
        {
            if (Site == null || tab.SelectedTabItem == null)
            {
                return;
            }

            if (tab.SelectedTabItem.Id == DownloadTabId)
            {
                Site.LoadDownloadContentsList();
                return;
            }
            // Index 0 is taken as the drawing-template tab; any other index, including one past a
            // download tab, loads Shared.
            LoadTab(tab.SelectedIndex == 0 ? TabType.Standard : TabType.Shared);
        }

        private void categoryList_Commanding(object sender, EventArgs e)
        {
            if (Site == null)
            {
                return;
            }
            // Only the shared category list selects Shared; any other sender counts as Standard.
            CurTabType = sender == sharedCategoryList ? TabType.Shared : TabType.Standard;
            // The site is pointed at this tab's lists before the images load, so they are filled
            // into the right list.
            Site.SetLists(CurTabType);
            Site.LoadImageList(CurTabType);
        }

        private void imageList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click behaves exactly like OK, including the check for a selection.
            OnOK();
        }

        /// <summary>
        /// Inserts the selected image and keeps the dialog open.
        /// </summary>
        private void insertButton_Commanding(object sender, EventArgs e)
        {
            // Nothing happens when no usable image is selected. On success the dialog stays open,
            // so several images can be inserted.
            if (Site != null && UpdateSetFromSelection())
            {
                Site.InsertClipart();
            }
        }

        private void deleteCategoryButton_Commanding(object sender, EventArgs e)
        {
            if (Site == null || IsDownloadTabSelected())
            {
                return;
            }
            Site.DeleteCategory();
            // The image list is reloaded after the category is removed.
            Site.LoadImageList(CurTabType);
        }

        private void deleteItemButton_Commanding(object sender, EventArgs e)
        {
            if (Site == null || IsDownloadTabSelected())
            {
                return;
            }
            Site.DeleteItem();
        }
    }
}
