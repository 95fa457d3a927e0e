/*
 * Serves the clipart dialog by reading category and item lists from ini-backed sections through
 * one template manager it owns. Each tab merges a user section and a system section. SetLists,
 * which LoadCategoryList calls first, points the shared fields currentCatList and currentImgList
 * at the dialog's lists for one tab. The later load, add, delete, rename and modify methods act on
 * whichever tab was set last. User categories are placed before system ones in the list, so
 * several methods decide the section by comparing the list position with the user section's count.
 * Edits are written back with SaveCategory or SaveItem. Download lists use the same manager with
 * their own path and section, InsertClipart runs an engine action with the converted parameter
 * set, and Dispose releases the manager.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using HwpEngineWrapper;
using BriraTor;
using BrineVo;

namespace Hwp.Dlg
{
    public class HwpInsertClipartSite : InsertClipartDlg.IInsertClipartSite, IDisposable
    {
        public InsertClipartDlg Dlg { get; private set; }
        public Engine Engine { get; private set; }
        public IParameterSetConverter ParameterSetConverter { get; private set; }

        /// <summary>
        /// Static, so it is shared by every instance: once an initialization succeeds, later calls
        /// return at once, while a false result lets the next call try again.
        /// </summary>
        private static bool isSearchInit;
        private HwpDrawTemplateMgr clipartManager;
        /// <summary>
        /// These two fields stay null until SetLists assigns the dialog's lists; when the tab type
        /// matches no case, they keep referring to the previous tab's lists.
        /// </summary>
        private List currentCatList;
        private List currentImgList;

        #region Constructor
        /// <summary>
        /// 생성자
        /// </summary>
        public HwpInsertClipartSite(Engine engine, InsertClipartDlg dlg, IParameterSetConverter parameterSetConverter = null)
        {
            this.Engine = engine;
            this.Dlg = dlg;
            this.ParameterSetConverter = parameterSetConverter;

            // The site owns this manager, and only Dispose(true) releases it.
            clipartManager = new HwpDrawTemplateMgr();
        }
        #endregion

        #region DIspose
        /// <summary>
        /// disposed flag
        /// </summary>
        bool disposed;

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here without disposing the manager again.
            if (disposed)
                return;

            if (disposing == true)
            {
                if (clipartManager != null)
                    clipartManager.Dispose();
            }

            disposed = true;
        }
        #endregion

        #region InsertClipartDlg.IInsertClipartSite 구현

        /// <summary>
        /// 종류별 카테고리 리스트 불러오기
        /// </summary>
        public bool LoadCategoryList(InsertClipartDlg.TabType type)
        {
            // SetLists must run first so that currentCatList refers to this tab's list.
            SetLists(type);

            if (Dlg == null || Dlg.SysSectionName == null || Dlg.UserSectionName == null || currentCatList == null)    //예외처리
                return false;

            // GetAppDirectory returns null for any tab type other than Standard and Shared, so
            // such a type ends the load here.
            string sysPath = GetAppDirectory(type, false);
            string userPath = GetAppDirectory(type, true);
            
            if (string.IsNullOrEmpty(sysPath) || string.IsNullOrEmpty(userPath))
                return false;

            // The manager needs both paths, both section names and the ini name set before
            // LoadCategory reads the categories.
            clipartManager.SetPath(sysPath, userPath);
            clipartManager.SetSectionName(Dlg.SysSectionName, Dlg.UserSectionName);
            clipartManager.SetCategoryIniName("category.ini");

            if (clipartManager.LoadCategory() == false)
                return false;

            //카테고리 리스트 불러오기
            string tmp = string.Empty;

            // When a category is already selected, its items are reloaded using the dialog's
            // current tab (0 for Standard, 1 otherwise), not the type argument.
            if (currentCatList.SelectedItem != null)
            {
                tmp = currentCatList.SelectedItem.ToString();

                int tmpType = Dlg.CurTabType == InsertClipartDlg.TabType.Standard ? 0 : 1;

                if (false == clipartManager.LoadItem(tmp, tmpType))
                    return false;
            }

            // Categories are added only to an empty list, so loading the same tab again does not
            // duplicate entries.
            if (currentCatList.Count > 0)
                return true;

            //UserSection Category
            int userCat_cnt = clipartManager.GetCategoryIdCount(Dlg.UserSectionName);
            // User categories are sorted with the default string comparison and put first; the
            // system categories follow in ini order.
            List<string> tmpList = new List<string>();
            if (userCat_cnt > 0)
            {
                for (int i = 0; i < userCat_cnt; i++)
                {
                    tmp = clipartManager.GetCategoryIdStr(Dlg.UserSectionName, i);

                    if (string.IsNullOrEmpty(tmp) == false)
                        tmpList.Add(tmp);
                }

                tmpList.Sort();
                foreach (string item in tmpList)
                    currentCatList.Add(new Data(item));
            }

            //SysSection Category
            int sysCat_cnt = clipartManager.GetCategoryIdCount(Dlg.SysSectionName);
            // -1 aborts only for the system section; a user count of -1 is treated the same as no
            // user categories.
            if (sysCat_cnt == -1)
                return false;

            for (int i = 0; i < sysCat_cnt; i++)
            {
                // A system category whose folder is missing on disk is skipped, so the list can be
                // shorter than the section's count.
                DirectoryInfo dir = new DirectoryInfo(PathUtil.PathToAbsolute(clipartManager.GetCategoryValueStr(Dlg.SysSectionName, i)));
                if (dir == null || dir.Exists == false)
                    continue;

                tmp = clipartManager.GetCategoryIdStr(Dlg.SysSectionName, i);
                if (string.IsNullOrEmpty(tmp)) 
                    continue;

                currentCatList.Add(new Data(tmp));
            }

            // The first category is selected so that LoadImageList has a selection to load.
            currentCatList.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// 종류별 이미지 리스트 불러오기
        /// </summary>
        public bool LoadImageList(InsertClipartDlg.TabType type)
        {
            // This needs SetLists to have run for a tab earlier, because both list fields must
            // already be assigned.
            if (currentImgList == null || currentCatList == null)
                return false;

            // The list is cleared before the remaining checks, so any failure below leaves the
            // image list empty or partly filled.
            currentImgList.Clear();

            if (currentCatList.SelectedIndex == -1 || Dlg == null || Dlg.SysSectionName == null || Dlg.UserSectionName == null)
                return false;

            string tmp = currentCatList.SelectedItem.ToString();
            if (string.IsNullOrEmpty(tmp))
                return false;

            // Here the tab comes from the argument, unlike the reload in LoadCategoryList.
            int tmpType = type == InsertClipartDlg.TabType.Standard ? 0 : 1;

            if (clipartManager.LoadItem(tmp, tmpType) == false)
                return false;

            // Negative counts are clamped to 0. Example: with 3 user items and 5 system items,
            // totCount is 8; i = 0..2 read user indexes 0..2, and i = 3..7 read system indexes
            // 0..4.
            int userCount = Math.Max(clipartManager.GetItemIdCount(Dlg.UserSectionName), 0);    
            int sysCount = Math.Max(clipartManager.GetItemIdCount(Dlg.SysSectionName), 0);      
            int totCount = userCount + sysCount;                                                
            string pathAbs = "";
            string val = "";
            string key="";

            for (int i = 0; i < totCount; i++)
            {
                if (i < userCount)
                {
                    key = clipartManager.GetItemIdStr(Dlg.UserSectionName, i);
                    val = clipartManager.GetItemValueStr(Dlg.UserSectionName, i);
                }
                else
                {
                    key = clipartManager.GetItemIdStr(Dlg.SysSectionName, i - userCount);
                    val = clipartManager.GetItemValueStr(Dlg.SysSectionName, i - userCount);
                }

                // An empty key or value ends the whole load with false, keeping the images already
                // added.
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(val))
                    return false;

                pathAbs = PathUtil.PathToAbsolute(val);

                // A missing file throws FileNotFoundException, which is caught right away, so that
                // entry is skipped. An image that cannot be created is skipped the same way.
                try
                {
                    if (File.Exists(pathAbs) == false)
                        throw new FileNotFoundException();

                    //Image
                    Image img = GetImage(pathAbs);
                    if(img == null)
                        continue;

                    //All
                    currentImgList.Add(new Data(key, img, pathAbs));
                }
                catch (FileNotFoundException)
                {
                }
            }

            //default
            currentImgList.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Fills both download lists; the result is true whatever happens inside them.
        /// </summary>
        public bool LoadDownloadContentsList()
        {
            LoadDownloadDrawArtImgList();
            LoadDownloadSharedImgList();

            return true;
        }

        /// <summary>
        /// 키워드 검색 초기화
        /// </summary>
        public bool InitKeySearch()
        {
            if (!isSearchInit)
            {
                isSearchInit = ClipartUtilProxy.InitKeySearch(0);
            }
            return isSearchInit;
        }

        /// <summary>
        /// 그림 넣기
        /// </summary>
        public void InsertClipart()
        {
            if (Dlg == null || Dlg.Set == null) return;

            // ParameterSetConverter is optional in the constructor but is used here without a null
            // test, so inserting clipart needs a site built with a converter.
            TalretecParameterSet set = ParameterSetConverter.ToEngineSet(Dlg.Set);
            if (set == null)
                return;

            // A template-load action is created through the action manager and executed with the
            // converted set; then the context, the set and the action are disposed.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(HwpAID.HWPAID_SHAPE_OBJECT_TEMPLATE_LOAD);
            HwpActionManager.GetInstance().CreateAction(action, context);

            action.Execute(context, set);
            context.Dispose();

            set.Dispose();
            set = null;
            action.Dispose();
            action = null;
        }

        /// <summary>
        /// 현재 탭에 따라 클립아트인지 글맵시인지 결정하는 리스트박스 불러오기
        /// </summary>
        public void SetLists(InsertClipartDlg.TabType type)
        {
            if (Dlg == null) return;
            // Only the Standard and Shared tabs are mapped; for any other tab type, or when the
            // lists it tests are null, both fields keep their old values.
            switch (type)
            {
                case InsertClipartDlg.TabType.Standard:
                    if (Dlg.StandardCategoryList != null && Dlg.StandardImageList != null)
                    {
                        this.currentCatList = Dlg.StandardCategoryList as List;
                        this.currentImgList = Dlg.StandardImageList as List;
                    }
                    break;
                case InsertClipartDlg.TabType.Shared:
                    if (Dlg.SharedCategoryList != null && Dlg.SharedCategoryList != null)
                    {
                        this.currentCatList = Dlg.SharedCategoryList as List;
                        this.currentImgList = Dlg.SharedImageList as List;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// 아이템 가져오기
        /// </summary>
        /// <param name="path">이미지 경로</param>
        public Image GetImage(string path)
        {
            // A missing file gives null, which the callers skip.
            FileInfo info = new FileInfo(path);
            if (info == null || info.Exists == false)
                return null;

            Image img;

            // The extension test is case-sensitive. A .drt file is rendered to a bitmap handle for
            // the active frame window, and a zero handle gives null; every other file goes to the
            // Image constructor.
            if (info.Extension == ".drt")
            {
                IntPtr hBmp = HwpDrawTemplateMgr.GetHBitmap(HwpEngineSiteCli.GetInstance().GetActiveFrameWindowHandle(), path);
                if (hBmp == IntPtr.Zero)
                    img = null;
                else
                    img = Image.CreateFromHBitmap(this.Engine, hBmp);
            }
            else
                img = new Image(this.Engine, path);
            
            return img;
        }
        
        /// <summary>
        /// App 경로 가져오기
        /// </summary>
        public string GetAppDirectory(InsertClipartDlg.TabType type, bool isUserData = false)
        {
            // The returned paths still contain ${...} placeholders; they are not resolved here.
            string val = string.Empty;

            if (type == InsertClipartDlg.TabType.Standard)
            {
                if (isUserData == false)
                    val = "${SharedData}\\HwpTemplate\\Draw\\";
                else
                    val = "${UserSharedData}\\HwpTemplate\\Draw\\";
            }
            else if (type == InsertClipartDlg.TabType.Shared)
            {
                if (isUserData == false)
                    val = "${SharedData}\\Clipart\\";
                else
                    val = "${UserSharedData}\\Clipart\\";
            }
            else
                return null;

            return val;
        }

        /// <summary>
        /// 카테고리 추가
        /// </summary>
        /// <param name="categoryName">카테고리 이름</param>
        public void AddCategory(string sectionName, string categoryName, string fullPath)
        {
            // Any empty argument, or a tab not yet set, makes the call do nothing.
            if (string.IsNullOrEmpty(sectionName) || string.IsNullOrEmpty(categoryName) || string.IsNullOrEmpty(fullPath) || currentCatList == null)
                return;

            //Validation
            for (int i = 0; i < currentCatList.Count; i++)
            {
                if (currentCatList.GetItemAt(i).ToString().Equals(categoryName))
                {
                    Engine.Framework.InfoMessageUsingKey("IDS_WARRING_FILETEMPLATE_REGISTER", "IDS_AddCategory");
                    return;
                }
            }

            //Insert
            int selPos = 0;
            // The new name goes before the first of the section's current entries whose name is
            // greater. Example: with user categories "B" and "D", adding "C" stops at index 1. A
            // name greater than all of them goes right after the section's last entry.
            for (selPos = 0; selPos < clipartManager.GetCategoryIdCount(sectionName); selPos++)
            {
                if (currentCatList.GetItemAt(selPos).ToString().CompareTo(categoryName) > 0)
                    break;
            }
                    
            currentCatList.Insert(selPos, new Data(categoryName));
            currentCatList.SelectedIndex = selPos;

            // The section is created if it does not exist yet; then the id and path are added and
            // the ini is saved.
            if (clipartManager.GetCategorySecIndex(sectionName) == -1)
                clipartManager.AddCategorySection(sectionName);

            clipartManager.AddCategoryIdValueStr(sectionName, categoryName, fullPath);
            clipartManager.SaveCategory();
        }

        /// <summary>
        /// 카테고리 삭제
        /// </summary>
        public void DeleteCategory()
        {
            if (Dlg == null)    //예외처리
                return;

            string userSectionName = Dlg.UserSectionName;
            string sysSectionName = Dlg.SysSectionName;

            if (Dlg.StandardCategoryList == null ||
                Dlg.SharedCategoryList == null ||
                string.IsNullOrEmpty(userSectionName) ||
                string.IsNullOrEmpty(sysSectionName) ||
                currentCatList == null)//예외처리
            {
                return;
            }

            int selPos = currentCatList.SelectedIndex;
            string selVal = currentCatList.SelectedItem == null ? null : currentCatList.SelectedItem.ToString();

            if (string.IsNullOrEmpty(selVal) || selPos < 0)//예외처리
                return;

            // Any answer other than yes leaves the category untouched.
            int retVal = Engine.Framework.ShowMessageBoxUsingKey("IDS_WARNING_CATEGORY_DELETE", "IDS_DeleteCategory",
                (int)MB_TYPE.MB_YESNO | (int)MB_TYPE.MB_ICONEXCLAMATION);              //메세지(예/아니오)

            if (retVal != (int)MB_RETURN.MBR_YES)
                return;

            // User categories come first in the list, so a position below the user count marks a
            // user category.
            int userCnt = clipartManager.GetCategoryIdCount(userSectionName);
            if (selPos < userCnt)       //사용자 섹션영역 일 경우
            {
                clipartManager.RemoveCategoryId(userSectionName, selVal);
            }
            else                        //기본 섹션영역 일 경우
            {
                clipartManager.RemoveCategoryId(sysSectionName, selVal);
            }

            // The ini is saved before the entry is removed from the list.
            clipartManager.SaveCategory();                              //ini
            currentCatList.RemoveAt(selPos);                            //list delete
            // If the last entry was removed, the previous one is selected, or 0 if none is left;
            // otherwise the same index, which now holds the next entry. Example: deleting index 2
            // of 3 selects 1.
            currentCatList.SelectedIndex = selPos == currentCatList.Count ? Math.Max(0, selPos - 1) : selPos;
        }

        /// <summary>
        /// 아이템 삭제
        /// </summary>
        public void DeleteItem()
        {
            if (Dlg == null || currentImgList == null)  //예외처리
                return;

            int selPos = currentImgList.SelectedIndex;

            if (selPos < 0)                             //리스트 선택 확인
                return;

            string userSectionName = Dlg.UserSectionName;
            string sysSectionName = Dlg.SysSectionName;

            if (string.IsNullOrEmpty(sysSectionName) || string.IsNullOrEmpty(userSectionName))  //예외처리
                return;

            int retVal = Engine.Framework.ShowMessageBoxUsingKey("IDS_DT_ITEM_DELETE_CONFIRM", "IDS_DeleteItem",
                (int)MB_TYPE.MB_YESNO | (int)MB_TYPE.MB_ICONEXCLAMATION);              //메세지(예/아니오)

            if (retVal != (int)MB_RETURN.MBR_YES)                       //메세지 박스(예 누르면)
                return;

            // An item counts as a user item only when its position is within the user count and
            // its caption is found in the user section. Only then is its image file deleted from
            // disk, after its read-only flag is cleared.
            int userCnt = clipartManager.GetItemIdCount(userSectionName);
            int userIdx = clipartManager.GetItemIdIndex(userSectionName, currentImgList.SelectedItem.Caption);
            if (selPos < userCnt && userIdx >= 0)       //사용자 섹션영역 일 경우
            {
                //원본 이미지 삭제 처리
                string imgPath = clipartManager.GetItemValueStr(userSectionName, userIdx);

				// An empty path or a missing file returns before any ini change, so the entry
				// stays listed.
				if (string.IsNullOrEmpty(imgPath)) //예외처리
                    return;

                FileInfo info = new FileInfo(imgPath);
                if (info == null || info.Exists == false)
                    return;

                FileAttributes attr = File.GetAttributes(imgPath);
                File.SetAttributes(imgPath, attr & ~(FileAttributes.ReadOnly));
                File.Delete(imgPath);

                //user image list delete
                clipartManager.RemoveItemId(userSectionName, currentImgList.SelectedItem.Caption);
            }
            else                        //기본 섹션영역 일 경우
            {
                //default image list delete
                clipartManager.RemoveItemId(sysSectionName, currentImgList.SelectedItem.Caption);
            }

            // Items are saved under the name of the category currently selected.
            string tmp = currentCatList.SelectedItem.ToString();

            clipartManager.SaveItem(tmp);       //ini
            currentImgList.RemoveAt(selPos);    //list delete
            currentImgList.SelectedIndex = selPos == currentImgList.Count ? Math.Max(0, selPos - 1) : selPos;
        }

        /// <summary>
        /// 동일한 키워드(or그림) 검색
        /// </summary>
        /// <param name="itemName">키워드(그림)명</param>
        public bool IsExistItemName(string itemName) //한 디렉토리에 같은 이름을 만들 수 없게
        {
            // Returns false when the dialog or a section name is missing; otherwise true when the
            // name exists in either section.
            if (Dlg == null || string.IsNullOrEmpty(Dlg.UserSectionName) || string.IsNullOrEmpty(Dlg.SysSectionName))    //예외처리
                return false;

            bool retVal = true;

            //기본 섹션, 사용자 섹션에서 이미지 확인 
            if (clipartManager.GetItemIdIndex(Dlg.SysSectionName, itemName) == -1 
                && clipartManager.GetItemIdIndex(Dlg.UserSectionName, itemName) == -1)
            {
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// 키워드(or그림) 수정
        /// </summary>
        /// <param name="newKeywords">변경될 키워드(그림)명</param>
        /// <param name="curKeywords">수정할 키워드(그림)명</param>
        public void RenameItem(string newKeywords, string curKeywords)
        {
            if (Dlg == null || string.IsNullOrEmpty(newKeywords) || string.IsNullOrEmpty(curKeywords)      //예외처리
                || string.IsNullOrEmpty(Dlg.UserSectionName) || string.IsNullOrEmpty(Dlg.SysSectionName))
            {
                return;
            }

            //기본 섹션
            if (clipartManager.SetItemIdStr(Dlg.SysSectionName, curKeywords, newKeywords) == false)
            {
                //사용자 섹션
                clipartManager.SetItemIdStr(Dlg.UserSectionName, curKeywords, newKeywords);
            }

            string tmp = currentCatList.SelectedItem.ToString();
            clipartManager.SaveItem(tmp);   //ini
        }
        
        /// <summary>
        /// 서비스 디렉토리 및 사용자 디렉토리 경로에서 카테고리명을 검색
        /// </summary>
        /// <param name="categoryName">카테고리명</param>
        public string GetCategoryPath(string categoryName)
        {
            // The user section takes precedence over the system section when both hold the name.
            if (string.IsNullOrEmpty(categoryName) || Dlg == null || string.IsNullOrEmpty(Dlg.SysSectionName)
                || string.IsNullOrEmpty(Dlg.UserSectionName))
                return null;

            string retPath = clipartManager.GetCategoryValueStr(Dlg.UserSectionName, categoryName);

            if (string.IsNullOrEmpty(retPath))
                retPath = clipartManager.GetCategoryValueStr(Dlg.SysSectionName, categoryName);

            if (string.IsNullOrEmpty(retPath))
                return null;

            return retPath;
        }

        /// <summary>
        /// 카테고리 수정
        /// </summary>
        /// <param name="modifyCatName">수정할 카테고리 이름</param>
        /// <param name="modifyPathName">수정할 카테고리 경로</param>
        public void ModifyCategory(string modifyCatName, string modifyPathName)
        {
            if (currentCatList == null || currentCatList.SelectedItem == null)
                return;

            string curCatName = currentCatList.SelectedItem.ToString();

            if (string.IsNullOrEmpty(curCatName) || Dlg == null || string.IsNullOrEmpty(Dlg.SysSectionName) || string.IsNullOrEmpty(Dlg.UserSectionName) ||
                string.IsNullOrEmpty(modifyCatName) || string.IsNullOrEmpty(modifyPathName))
            {
                return;
            }

            // The old entry is removed from its section, which is picked by position, and the new
            // one is always written to the user section. A modified system category therefore
            // becomes a user category.
            int index = currentCatList.SelectedIndex;
            currentCatList.RemoveAt(index);

            // Read before the removal below, so this count still includes the removed category
            // when it was a user one.
            int userCatCnt = clipartManager.GetCategoryIdCount(Dlg.UserSectionName);

            if (index < userCatCnt) //사용자 카테고리
            {
                clipartManager.RemoveCategoryId(Dlg.UserSectionName, curCatName);
            }
            else                    //기본 카테고리
            {
                clipartManager.RemoveCategoryId(Dlg.SysSectionName, curCatName);
            }

            int i = 0;

            for (i = 0; i < userCatCnt; i++)
            {
                // The comparison ignores case, unlike the duplicate check in AddCategory.
                if (string.Compare(currentCatList.GetItemAt(i).ToString(), modifyCatName, true) >= 0)
                    break;
            }

            currentCatList.Insert(i, new Data(modifyCatName));
            currentCatList.SelectedIndex = i;

            if (clipartManager.GetCategorySecIndex(Dlg.UserSectionName) == -1)
                clipartManager.AddCategorySection(Dlg.UserSectionName);

            clipartManager.AddCategoryIdValueStr(Dlg.UserSectionName, modifyCatName, modifyPathName);
            clipartManager.SaveCategory();
        }

        /// <summary>
        /// 일반모드
        /// </summary>
        public void SetSelectMouseMode()
        {
            HwpEngineSiteCli engine = HwpEngineSiteCli.GetInstance();
            // Passing null returns the active view to its default mouse handler.
            engine.GetActiveView().EnterMouseHandlerMode(null);
        }
        #endregion

        /// <summary>
        /// 다운로드 그림마당 클립아트 이미지 리스트 설정
        /// </summary>
        private void LoadDownloadDrawArtImgList()
        {
            if (this.Dlg == null || this.Dlg.DownloadDrawArtImageList == null)
                return;

            List list = this.Dlg.DownloadDrawArtImageList as List;

            if (list == null)
                return;

            // The draw-art download list uses category type 5 and the shared download list type 4;
            // both share the same loader.
            LoadDownloadImgList(list, 5, this.Dlg.DownloadDrawArtDirectory);
        }
        
        /// <summary>
        /// 다운로드 클립아트 이미지 리스트 설정
        /// </summary>
        private void LoadDownloadSharedImgList()
        {
            if (this.Dlg == null || this.Dlg.DownloadSharedImageList == null)
                return;

            List list = this.Dlg.DownloadSharedImageList as List;

            if (list == null)
                return;

            LoadDownloadImgList(list, 4, this.Dlg.DownloadClipartDirectory);
        }

        /// <summary>
        /// 다운로드 클립아트 이미지 리스트 설정
        /// </summary>
        private void LoadDownloadImgList(List list, int categoryType, string downloadPath)
        {
            if (this.Dlg == null || list == null)
                return;

            // The list is cleared first, so a missing path or section name leaves it empty.
            list.Clear();

            if (string.IsNullOrEmpty(downloadPath) || string.IsNullOrEmpty(this.Dlg.DownloadSectionName))
                return;

            // These calls overwrite the manager's earlier download settings, so the two download
            // lists load one after the other through the same manager.
            this.clipartManager.SetDownloadPath(downloadPath);
            this.clipartManager.SetDownloadSectionName(this.Dlg.DownloadSectionName);
            this.clipartManager.SetDownloadCategoryType(categoryType);

            if (this.clipartManager.LoadDownloadContents() == false)
                return;

            int iCount = this.clipartManager.GetItemIdCount(this.Dlg.DownloadSectionName);
            string strKey = string.Empty;
            string strValue = string.Empty;

            for (int idx = 0; idx < iCount; idx++)
            {
                strKey = this.clipartManager.GetItemIdStr(this.Dlg.DownloadSectionName, idx);
                strValue = this.clipartManager.GetItemValueStr(this.Dlg.DownloadSectionName, idx);

                // Unlike LoadImageList, an entry with an empty key or value is skipped instead of
                // ending the load.
                if (string.IsNullOrEmpty(strKey) || string.IsNullOrEmpty(strValue))
                    continue;

                strValue = PathUtil.PathToAbsolute(strValue);

                if (string.IsNullOrEmpty(strValue))
                    continue;

                if (File.Exists(strValue) == false)
                    continue;

                Image img = this.GetImage(strValue);
                if (img == null)
                    continue;

                list.Add(new Data(strKey, img, strValue));
            }
        }
    }
}
