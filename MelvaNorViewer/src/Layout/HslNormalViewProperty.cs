using System.Windows;
using BriraTor;
using Hsl.Define;

namespace Hsl.Layout
{
    // HWP의 NormalView_Property와 관련된 클래스입니다.
    public class HslNormalViewProperty
    {
        #region 생성자
        /// <summary>
        /// Calls Reset with isInit true, so every new instance starts with IsValid false until
        /// SetViewProperty loads saved values.
        /// </summary>
        public HslNormalViewProperty()
        {
            Reset(true);
        }

        #endregion

        #region 속성
        /// <summary>
        /// Ratios are kept on a scale where 100000.0 means the whole extent, so 50000.0 is half.
        /// The ratio clamps below use the same bound.
        /// </summary>
        public double FixedUnit
        {
            get { return 100000.0; }
        }

        // 측면 영역의 최소폭
        public double SideRegionMinWidth
        {
            get { return 27; } // 측면뷰+초기 나머지
        }

        /// <summary>
        /// 노트뷰의 최대 비율
        /// </summary>
        public double NoteTextViewMaxRatio { get; private set; }
        /// <summary>
        /// 노트뷰의 최소 비율
        /// </summary>
        public double NoteTextViewMinRatio { get; private set; }
        /// <summary>
        /// 섬네일뷰의 최대 크기
        /// </summary>
        public double ThumbnailViewMax { get; set; }
        /// <summary>
        /// 섬네일뷰의 크기
        /// </summary>
        public double ThumbnailViewMin { get; set; }
        /// <summary>
        /// 개요뷰의 최대 크기
        /// </summary>
        public double OutlineViewMax { get; private set; }
        /// <summary>
        /// 개요뷰의 크기
        /// </summary>
        public double OutlineViewMin { get; private set; }
        /// <summary>
        /// 섬네일 또는 개요뷰의 복구 수직 비율
        /// </summary>
        public double RestoreVerticalRatio { get; set; }

        /// <summary>
        /// '개요뷰'의 복구 수직 비율
        /// </summary>
        public double RestoreVerticalOutlineRatio { get; set; }
        /// <summary>
        /// 노트뷰의 복구 수평 비율
        /// </summary>
        public double RestoreHorizontalRatio { get; set; }

        /// <summary>
        /// 수직 스냅 사용 여부
        /// </summary>
        public bool IsSnapVertical { get; set; }
        /// <summary>
        /// 기본 레이아웃 속성 사용여부
        /// </summary>
        public bool IsValid { get; set; } //기본레이아웃 속성사용 여부
        /// <summary>
        /// 섬네일/개요뷰의 상태
        /// </summary>
        public HslSplitterBarState ThumbnailViewSplitterState { get; set; }
        /// <summary>
        /// 노트뷰의 상태
        /// </summary>
        public HslSplitterBarState NoteViewSplitterState { get; set; }
        /// <summary>
        /// 에디터뷰의 수평 스플릿터바 상태
        /// </summary>
        public HslSplitterBarState EditorViewHorizSplitterState { get; set; }
        /// <summary>
        /// 에디터뷰의 수직 스플릿터바 상태
        /// </summary>
        public HslSplitterBarState EditorViewVertSplitterState { get; set; }

        /// <summary>
        /// 개요/아이콘 여부
        /// </summary>
        public bool IsOutlineIcon { get; set; }
        public HslDef.HslSplitScreenType SplitScreenType { get; set; }
        /// <summary>
        /// 섬네일 뷰 기본 Max
        /// </summary>
        private double ThumbnailViewBaseMax { get; set; }

        #endregion

        public enum HslSplitterBarState : int
        {
            eSplitterMinimized = 0,
            eSplitterRestored = 1,
            eSplitterMaximized = 2
        }

        #region Public 메서드

        /// <summary>
        /// Restores the default ratios, sizes and splitter states. IsValid is cleared only when
        /// isInit is true, so a reset that is not an init keeps the loaded flag. The editor-view
        /// splitter states and SplitScreenType are left as they are.
        /// </summary>
        public void Reset(bool isInit)
        {
            // 노트뷰의 비율
            NoteTextViewMaxRatio = 100000.0;
            NoteTextViewMinRatio = 28333.0;

            // 섬네일 뷰의 최소 또는 최대 크기
            ThumbnailViewMax = 517;
            ThumbnailViewMin = 68;

            // 개요뷰의 최대, 최소 크기
            OutlineViewMax = 1000;
            OutlineViewMin = 110;

            // 수직 비율
            RestoreVerticalRatio = 12579.0;
            RestoreVerticalOutlineRatio = 27578.0;
            // 수평 비율
            RestoreHorizontalRatio = 90000.0;

            IsSnapVertical = true;
            ThumbnailViewSplitterState = HslSplitterBarState.eSplitterRestored;
            NoteViewSplitterState = HslSplitterBarState.eSplitterRestored;

            IsOutlineIcon = true;

            // This is the base thumbnail maximum. UpdateChangeSize falls back to it once the width
            // is at least this value, and UpdateThumbnailViewMaxMin can replace it.
            ThumbnailViewBaseMax = 539;
            if (isInit)
                IsValid = false;
        }

        /// <summary>
        /// Only one vertical ratio is written, under the same slot. Which one depends on
        /// IsOutlineIcon, so SetViewProperty must read it back with the same IsOutlineIcon value.
        /// </summary>
        public TalretecParameterSet GetViewProperty()
        {
            var set = new TalretecParameterSet(646);

            set.SetUInt(16384, Def.PIT_UI1, IsOutlineIcon ? 1 : 0);
            if (IsOutlineIcon)
                set.SetFloat(16389, Def.PIT_F, (float)RestoreVerticalRatio);
            else
                set.SetFloat(16389, Def.PIT_F, (float)RestoreVerticalOutlineRatio);
            set.SetUInt(16387, Def.PIT_UI1, (int)ThumbnailViewSplitterState);
            set.SetUInt(16385, Def.PIT_UI1, IsSnapVertical == true ? 1 : 0);
            // Casting to int first drops the fraction before storing the value as a float. For
            // example, 90000.7 is stored as 90000.
            set.SetFloat(16391, Def.PIT_F, (float)(int)RestoreHorizontalRatio);
            set.SetUInt(16388, Def.PIT_UI1, (int)NoteViewSplitterState);

            return set;
        }

        /// <summary>
        /// Ratios outside 0 to 100000 fall back to the Reset defaults. The splitter states are cast
        /// without a range check, so any stored integer becomes an enum value.
        /// </summary>
        public void SetViewProperty(TalretecParameterSet set)
        {
            if (IsOutlineIcon)
            {
                RestoreVerticalRatio = set.GetFloat(16389); //섬네일/개요뷰의 수직 비율

                // The upper bound is FixedUnit, the full extent.
                if (RestoreVerticalRatio < 0.0 || RestoreVerticalRatio > 100000.0)
                    RestoreVerticalRatio = 12579.0;
            }
            else
            {
                RestoreVerticalOutlineRatio = set.GetFloat(16389);

                if (RestoreVerticalOutlineRatio < 0.0 || RestoreVerticalOutlineRatio > 100000.0)
                    RestoreVerticalOutlineRatio = 27578.0;
            }

            ThumbnailViewSplitterState = (HslSplitterBarState)set.GetUInt(16387);
            IsSnapVertical = set.GetUInt(16385) == 0 ? false : true;

            RestoreHorizontalRatio = set.GetFloat(16391); //측면뷰/에디터뷰의 수평 비율
            if (RestoreHorizontalRatio < 0.0 || RestoreHorizontalRatio > 100000.0)
                RestoreHorizontalRatio = 90000.0;

            NoteViewSplitterState = (HslSplitterBarState)set.GetUInt(16388);
            // Marks the properties as loaded, so they take the place of the defaults.
            IsValid = true;
        }

        /// <summary>
        /// When isSetState is true, the thumbnail splitter is also forced back to the restored
        /// state.
        /// </summary>
        public void SetRestoreVerticalRatio(bool isOutline, double ratio, bool isSetState)
        {
            //개요뷰
            if (isOutline)
                RestoreVerticalRatio = ratio;
            else
                RestoreVerticalOutlineRatio = ratio;
            if (isSetState)
                ThumbnailViewSplitterState = HslSplitterBarState.eSplitterRestored;
        }

        /// <summary>
        /// The note-view state follows the ratio. At or above 100000 it is maximized, at or below
        /// 28333 it is minimized, and otherwise it is restored. For example, 90000 gives restored.
        /// </summary>
        public void SetRestoreHorizontalRatio(double ratio)
        {
            RestoreHorizontalRatio = ratio;

            // 노트뷰의 최대 크기일 때는 eSplitterMaximized로 설정
            if (RestoreHorizontalRatio >= NoteTextViewMaxRatio)
                NoteViewSplitterState = HslSplitterBarState.eSplitterMaximized;
            // 노트뷰의 최소 크기일 때는 eSplitterMinimized로 설정
            else if (RestoreHorizontalRatio <= NoteTextViewMinRatio)
                NoteViewSplitterState = HslSplitterBarState.eSplitterMinimized;
            // 그외의 경우 eSplitterRestored로 설정
            else
                NoteViewSplitterState = HslSplitterBarState.eSplitterRestored;
        }

        /// <summary>
        /// Returns true when the thumbnail/outline splitter is currently minimized.
        /// </summary>
        public bool IsRestoreVerticalSplitter()
        {
            return ThumbnailViewSplitterState == HslSplitterBarState.eSplitterMinimized;
        }

        public bool IsSplitScreen()
        {
            return SplitScreenType != HslDef.HslSplitScreenType.eScreenTypeSplitNull
                  && SplitScreenType != HslDef.HslSplitScreenType.eScreenTypeSplitNone;
        }

        /// <summary>
        /// For example, a width of 1000 gives work of 850, which is above 740, so OutlineViewMax
        /// becomes 780. A width of 600 gives 510. The thumbnail maximum is 85% of the width only
        /// while the width is below the base maximum.
        /// </summary>
        public void UpdateChangeSize(Size newSize)
        {
            double work = newSize.Width * 0.85;
            if (work > 740.0)
                OutlineViewMax = newSize.Width - 220.0; // 여기의 220은 개요 최대, 최소 영역의 차를 의미한다.
            else
                OutlineViewMax = work;

            if (newSize.Width < ThumbnailViewBaseMax)
                ThumbnailViewMax = newSize.Width * 0.85;
            else
                ThumbnailViewMax = ThumbnailViewBaseMax;
        }

        public void UpdateThumbnailViewMaxMin(Size newSize, double max, double min)
        {
            // Set Max Min Width
            if (max == 0 && min == 0) // max, min이 모두 0이면 기본값을 사용한다.
                return;
            // A width smaller than the requested maximum limits the thumbnail to 85% of the width
            // and leaves the base unchanged. Otherwise max becomes the new base.
            if (newSize.Width < max)
                ThumbnailViewMax = newSize.Width * 0.85;
            else
            {
                ThumbnailViewBaseMax = max;
                ThumbnailViewMax = ThumbnailViewBaseMax;
            }
            ThumbnailViewMin = min;
        }

        #endregion
    }

}
