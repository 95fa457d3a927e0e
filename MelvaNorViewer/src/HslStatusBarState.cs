using BriraTor;
using Hsl.Define;

namespace Hsl
{
    /// <summary>
    /// 상태바 상태 정보
    /// </summary>
    public class HslStatusBarState
    {
        #region [Public] ==========================================================
        /// <summary>
        /// 상태바 페이지 정보 메뉴
        /// </summary>
        public bool IsStatusBarPageInfoMenu
        {
            get;
            set;

        }

        /// <summary>
        /// 상태바 슬라이드 이름 메뉴
        /// </summary>
        public bool IsStatusBarMasterNameMenu
        {
            get;
            set;
        }

        /// <summary>
        /// 상태바 배경 디자인 모드 메뉴
        /// </summary>
        public bool IsStatusBarViewModeMenu
        {
            get;
            set;
        }

        /// <summary>
        /// 상태바 슬라이드 노트 메뉴
        /// </summary>
        public bool IsStatusBarSlideNoteMenu
        {
            get;
            set;
        }

        /// <summary>
        /// 상태바 화면 맞춤 메뉴
        /// </summary>
        public bool IsStatusBarZoomFitMenu
        {
            get;
            set;
        }

        /// <summary>
        /// 상태바 확대/축소 슬라이더 메뉴
        /// </summary>
        public bool IsStatusBarZoomInOutSliderMenu
        {
            get;
            set;
        }

        /// <summary>
        /// 상태바 확대/축소 메뉴
        /// </summary>
        public bool IsStatusBarZoomInOutMenu
        {
            get;
            set;
        }

        /// <summary>
        /// 상태바 개체 수 메뉴
        /// </summary>
        public bool IsStatusBarAddonCountMenu
        {
            get;
            set;
        }

        #endregion

        #region [Public Method] ==================================================
        /// <summary>
        /// 생성자
        /// </summary>
        public HslStatusBarState()
        {
            // The properties are filled from the stored settings at construction, so a new
            // instance always reflects the last save.
            LoadStatusBarState();
        }

        /// <summary>
        /// 상태바 상태 정보를 저장한다.
        /// </summary>
        public void SaveStatusBarState()
        {
            // Each status-bar flag is stored under its own item ID; Load must use the same ID for
            // the same property, and the IDs do not follow property order (slide note is 28678,
            // addon count 28679).
            TalretecParameterSet ps = new TalretecParameterSet(12374);

            SetValue(ps, 28672, IsStatusBarPageInfoMenu);
            SetValue(ps, 28673, IsStatusBarMasterNameMenu);
            SetValue(ps, 28674, IsStatusBarViewModeMenu);
            SetValue(ps, 28678, IsStatusBarSlideNoteMenu);
            SetValue(ps, 28675, IsStatusBarZoomFitMenu);
            SetValue(ps, 28676, IsStatusBarZoomInOutSliderMenu);
            SetValue(ps, 28677, IsStatusBarZoomInOutMenu);
            SetValue(ps, 28679, IsStatusBarAddonCountMenu);

            // Only the in-memory application property is updated here; writing it to disk is left
            // to that property store.
            HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_STATUSBAR_STATE, ps);
        }
        #endregion

        #region [Private Method] ==================================================
        /// <summary>
        /// 상태바 상태 정보를 가져온다.
        /// </summary>
        private void LoadStatusBarState()
        {
            TalretecParameterSet ps = (TalretecParameterSet)HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_STATUSBAR_STATE);

            IsStatusBarPageInfoMenu = GetValue(ps, 28672);
            IsStatusBarMasterNameMenu = GetValue(ps, 28673);
            IsStatusBarViewModeMenu = GetValue(ps, 28674);
            IsStatusBarSlideNoteMenu = GetValue(ps, 28678);
            IsStatusBarZoomFitMenu = GetValue(ps, 28675);
            IsStatusBarZoomInOutSliderMenu = GetValue(ps, 28676);
            IsStatusBarZoomInOutMenu = GetValue(ps, 28677);
            IsStatusBarAddonCountMenu = GetValue(ps, 28679);
        }

        /// <summary>
        /// 상태 값을 가져온다.
        /// </summary>
        /// <param name="statusBarSet">상태바 상태를 저장한 Parameter Set</param>
        /// <param name="itemID">아이템 ID</param>
        /// <returns></returns>
        private bool GetValue(TalretecParameterSet statusBarSet, int itemID)
        {
            // A missing set or a missing item means the item is shown, so a fresh install shows
            // every status-bar item.
            if (statusBarSet == null)
            {
                return true;
            }

            if (!statusBarSet.ItemExist(itemID))
            {
                return true;
            }

            // Only an explicit 0 hides the item; any nonzero value counts as shown.
            if (statusBarSet.GetUInt(itemID) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parameter Set에 값을 설정한다
        /// </summary>
        /// <param name="statusBarSet">상태바 상태를 저장한 Parameter Set</param>
        /// <param name="itemID">아이템 ID</param>
        /// <param name="state">상태</param>
        private void SetValue(TalretecParameterSet statusBarSet, int itemID, bool state)
        {
            if (statusBarSet == null)
            {
                return; 
            }

            // Booleans are stored as 1 or 0 so that GetValue's zero test reads them back.
            statusBarSet.SetUInt(itemID, Def.PIT_UI1, (state) ? 1 : 0);
        }
        #endregion
    }

}
