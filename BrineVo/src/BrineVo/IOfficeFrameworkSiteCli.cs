using System;
using System.Windows;
using BriraTor;

namespace BrineVo
{
    /// <summary>
    /// The office framework as the native engine sees it: messages, progress, OLE in-place frames,
    /// assets, menus, smart tags, options, recent files, cursors, profiling, actions and modeless
    /// windows. The app passes its framework object to SiteCreator.CreateOfficeFrameworkSite, and
    /// the bridges in Module1 call it back. Handles arrive as IntPtr (a null handle as
    /// IntPtr.Zero); the progress site is the native IProgressEngineSite pointer.
    /// </summary>
    public interface IOfficeFrameworkSiteCli
    {
        // messages and progress
        int WarningMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey);
        int InfoMessage(string msg, string title, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey);
        int InfoMessageUsingKey(string msgKey, string titleKey, int type, IntPtr? owner, int autoCloseSecond, string dontAgainKey);
        void Toast(string msg, bool hasClose);
        void ToastUsingKey(string msgKey, bool hasClose);
        void ToastUsingRect(Rect workingRect, string msg, bool hasClose);
        void HideToolTip();
        void ProgressStatus(string frameId, string msg, int val);
        bool ProgressDlg(int progressId, string msg, string title, int val, IntPtr progressEngineSite);
        bool ProgressOkDlg(int progressId, string msg, string title, int val, IntPtr progressEngineSite);
        bool ProgressDlgUsingKey(int progressId, string msgKey, string titleKey, int val, IntPtr progressEngineSite);
        bool IsRtlLayout();

        // OLE in-place and frame mode
        IntPtr GetInPlaceViewHandle();
        Size GetInPlaceViewMinSize();
        void ActiveOleInPlaceOK(bool activeOK);
        bool InitializingOleInPlace(bool initializing);
        bool IsEnableInitOleInPlace();
        void SetFrameOleOutPlace();
        bool IsOleInPlaceServerMode();
        int GetOleInPlaceToolbarHeight();
        void EnableOleInPlaceDialog(bool enable);
        void StartOleFrameMode(bool inPlace);
        bool IsOleFrameMode();
        void EndOleFrameMode();
        Rect GetOleFrameRect();
        void SetOleZoneHeight(int height);

        // downloaded assets
        bool LoadAssetInfo(string contentsDirPath);
        int GetAssetItemCount();
        bool ClearAssetInfo();

        // state, menus, AI edit button and smart tags
        void Update(int flag, bool isSend);
        void PopupMenu(int id, int x, int y, ulong style, IntPtr? hMenu);
        void PopupMenu(int id, Rect rect, ulong style, IntPtr? hMenu, IntPtr? tag);
        void PopupPlacementMenu(int id, int placementMode, int x, int y, ulong style, IntPtr? hMenu);
        void CreateAIEditViewButton();
        void RemoveAIEditViewButton();
        void MoveAIEditViewButtonPosition(int posX, int posY);
        int GetAIEditViewButtonPosition(bool isPosX);
        bool GetAIEditViewButtonIsOpen();
        void SetAIEditViewButtonIsOpen(bool isOpen);
        bool GetAIEditViewButtonIsHide();
        void SetAIEditViewButtonIsHide(bool isHide);
        bool GetAIEditViewButtonIsAutoPosition();
        void SetAIEditViewButtonIsAutoPosition(bool isAutoPosition);
        int GetAIEditViewPopupVisibility();
        bool GetAIEditViewButtonIsEnabled();
        void SetAIEditViewButtonIsEnabled(bool isEnabled);
        void OpenSmartTag(string id, int x, int y);
        void HideSmartTag(string id);
        void HideAllSmartTag();
        void CollapseSmartTag(string id);
        void MoveSmartTag(string id, int x, int y);
        bool IsOpenSmartTag(string id);
        int GetSmartTagVisibility(string id);
        void SetSmartTagVisibility(string id, int nVisibility);
        void SetSmartTagIsAutoPosition(string id, bool isAutoPosition);

        // options and recent strings
        int GetOption(string key);
        void SetOption(string key, int value);
        void SetOptionString(string key, string value);
        void SetRecentString(string groupName, string elementName, string attrName, string value);
        void SetRecentString(string appName, string groupName, string elementName, string attrName, string value);

        // frame, units, cursor and profiling
        IntPtr GetCurrentFrameHandle();
        int GetDefaultUnit();
        bool SetDefaultUnit(int unit);
        bool IsWindowEnabled();
        void GC();
        void WaitCursor(string frameId);
        void RestoreCursor(string frameId);
        void CurrentProfiler(string msg);
        void BeginProfiler(string msg);
        void EndProfiler(string msg);

        // actions; GetDefault and Modify may replace the set
        bool Run(int actionId, IntPtr? marker);
        bool GetDefault(int actionId, ref TalretecParameterSet set, IntPtr? marker);
        int Modify(int actionId, ref TalretecParameterSet set, IntPtr? marker);
        bool Execute(int actionId, TalretecParameterSet set, IntPtr? marker);

        // modeless windows and editors
        void ShowModeless(string key, TalretecParameterSet set, IntPtr? marker);
        void HideModeless(string key);
        void HideModelessAll();
        bool RunEqEditor(CEqDataSet eqDataSet, IntPtr hParent);
        bool RunMathEditor(CMathDataSet mathDataSet, IntPtr hParent);

        // recent files
        void AddRecentFile(string pathName);
        void AddLastFile(string pathName, int lastPageIndex, string lastWorkingTime, string lastModifiedTime);
        void DelRecentFileList(int index);
        int GetRecentCount();
    }
}
