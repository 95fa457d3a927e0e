using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HslAppModule;
using BriraTor;
using Hsl.Define;

namespace Hsl.Layout
{
    /// <summary>
    /// 보기 방식에 따른 레이아웃 관리
    /// </summary>
    public class HslLayoutManager : IDisposable
    {
        #region Variable

        /// <summary>
        /// Normal보기 레이아웃
        /// </summary>
        private HslNormalLayout m_NormalLayout;

        /// <summary>
        /// 현재 활성화된 보기 유형
        /// </summary>
        private int m_ActiveLayoutType;

        /// <summary>
        /// Normal 보기 관련 속성
        /// </summary>
        private HslNormalViewProperty m_NormalViewProperty;

        #endregion

        #region Property

        /// <summary>
        /// 레이아웃 최상단 요소
        /// </summary>
        public Grid RootLayout { get; set; }

        /// <summary>
        /// TalretecFrame에서 절충한 Application Function Proxy
        /// </summary>
        public HslFrameProxy FrameProxy { get; private set; } = null;

        /// <summary>
        /// Normal 보기 관련 속성
        /// </summary>
        public HslNormalViewProperty NormalViewProperty
        {
            get { return m_NormalViewProperty; }
        }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="frame"></param>
        public HslLayoutManager(HslFrameProxy frame)
        {
            FrameProxy = frame; 

            // The property object is created before RootLayout. SizeChanged can then reach
            // UpdateFrameChangedSize with a property object already in place.
            m_NormalViewProperty = new HslNormalViewProperty();

            RootLayout = new Grid();
            // The brush is looked up by key on every theme change (see ChangedSkin). If the entry
            // is not a SolidColorBrush, "as" yields null and the grid gets no background.
            RootLayout.Background = HslApp.ControlEngine.SkinManager.Dic["Document.Background.Default"] as SolidColorBrush;
            RootLayout.SnapsToDevicePixels = true;

            // 이벤트 등록
            RegisterEvent();
        }

        /// <summary>
        /// IDisposable 인터페이스 소멸자
        /// </summary>
        public void Dispose()
        {
            // This is the only path into Dispose(bool). With no finalizer, disposing is always
            // true here.
            Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// 관리되는 리소스를 해제한다.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Guard so a second Dispose call does nothing. Without it, CloseLayout would run again
            // and the RootLayout access would fail on null.
            if (disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                UnregisterEvent();

                RootLayout.SizeChanged -= RootLayout_SizeChanged;
                // The children are removed before CloseLayout disposes the normal layout. The
                // disposed element is then no longer part of the visual tree.
                RootLayout.Children.Clear();
                CloseLayout();
                // After disposal RootLayout is null. AttachLayout and the other RootLayout users
                // must not be called again.
                RootLayout = null;
            }

            disposed = true;
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Proxy의 크기 변경 시 호출한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RootLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateFrameChangedSize(e.NewSize);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Layout을 재구성한다.
        /// </summary>
        /// <param name="frame"></param>
        public void Init(HslFrameProxy frame)
        {
            // Init re-binds the manager to a frame after CloseLayout. It recreates the property
            // object if CloseLayout nulled it.
            FrameProxy = frame;

            if (m_NormalViewProperty == null)
            {
                m_NormalViewProperty = new HslNormalViewProperty();
            }
            // Marking the properties invalid makes the next load-direction Serialize fetch them
            // again from the frame.
            m_NormalViewProperty.IsValid = false;
        }

        /// <summary>
        /// 레이아웃을 종료 한다.
        /// </summary>
        public void CloseLayout()
        {
            // After this, NormalViewProperty is null. Serialize, SetActiveLayout and ResetLayout
            // dereference it, so Init must run before they are used again.
            m_NormalViewProperty = null;

            // Normal 보기
            if (m_NormalLayout != null)
            {
                m_NormalLayout.Dispose();
                m_NormalLayout = null;
            }

            FrameProxy = null;
        }

        /// <summary>
        /// 주어진 보기유형을 사용한다.
        /// </summary>
        /// <param name="layoutType"></param>
        public void AttachLayout(int layoutType)
        {
            // 지정된 레이아웃을 사용한다.
            RootLayout.Children.Clear();
            // GetLayout returns null for non-Normal types, or before InitLayout has created the
            // normal layout. Adding null to a UIElementCollection throws, so InitLayout(Normal)
            // must come first.
            RootLayout.Children.Add(GetLayout(layoutType));
        }

        /// <summary>
        /// 레이아웃을 View에서 분리한다.
        /// </summary>
        /// <param name="isClear"></param>
        public void DetachLayout(bool isClear)
        {
            if (isClear == true)
            {
                CloseLayout();
            }
        }

        /// <summary>
        /// 요청된 보기창 유형에 해당하는 레이아웃을 초기화 한다.
        /// </summary>
        /// <param name="layoutType"></param>
        /// <returns>레이아웃 초기화 유무</returns>
        public bool InitLayout(int layoutType)
        {
            // This returns true only on the call that creates the normal layout. Later calls keep
            // the existing instance and return false.
            bool isNewInit = false;

            // Normal보기에 해당하는 레이아웃을 초기화 한다.
            if ((layoutType == HslDef.eFrameLayoutNormal) && (m_NormalLayout == null))
            {
                m_NormalLayout = new HslNormalLayout(this);
                m_NormalLayout.InitLayout();
                isNewInit = true;
            }

            return isNewInit;
        }

        /// <summary>
        /// 주어진 보기유형에 대한 레이아웃을 반환한다.
        /// </summary>
        /// <param name="layoutType">보기 유형</param>
        /// <returns>해당 보기유형의 레이아웃</returns>
        public FrameworkElement GetLayout(int layoutType)
        {
            if (layoutType == HslDef.eFrameLayoutNormal)
            {
                return m_NormalLayout;
            }

            return null;
        }

        /// <summary>
        /// 현재 활성화 레이아웃의 보기 유형을 반환
        /// </summary>
        /// <returns></returns>
        public int GetActiveLayoutType()
        {
            return m_ActiveLayoutType;
        }

        /// <summary>
        /// 지정된 레이아웃을 활성화한다.
        /// </summary>
        /// <param name="layoutType"></param>
        /// <param name="isRTLView"></param>
        public void SetActiveLayout(int layoutType, bool isRTLView)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            // Only the Normal type resolves to a layout. For any other type nothing changes,
            // including the active type.
            if (pViewLayout == null) return;

            if (layoutType == HslDef.eFrameLayoutNormal)
            {
                m_NormalViewProperty.IsOutlineIcon = true;
            }
            else if (layoutType == HslDef.eFrameLayoutOutline)
            {
                m_NormalViewProperty.IsOutlineIcon = false;
            }

            // 레이아웃을 활성화 한다.
            pViewLayout.SetActiveLayout(isRTLView);

            // The active type is stored only after the layout has been activated. The focus, idle,
            // resize and wheel routing all read it.
            m_ActiveLayoutType = layoutType;

            FrameworkElement pNormalView = GetLayout(layoutType);
            if (pNormalView != null)
            {
                // A resize pass runs with the layout's current ActualWidth/ActualHeight, so the
                // properties and the layout agree on size. Before the first WPF layout pass both
                // values are 0.
                UpdateFrameChangedSize(new Size(pNormalView.ActualWidth, pNormalView.ActualHeight));
            }
        }

        /// <summary>
        /// 지정된 보기 창의 레이아웃을 갱신한다.
        /// </summary>
        /// <param name="layoutType"></param>
        /// <param name="isRTLView"></param>
        /// <returns>초기화하지 않은 레이아웃을 요청한 경우 false</returns>
        public bool UpdateLayout(int layoutType, bool isRTLView)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return false;

            // 레이아웃을 갱신한다.
            pViewLayout.UpdateLayoutFrame(isRTLView);

            return true;
        }

        /// <summary>
        /// 지정된 레이아웃에서 썸네일 목록의 너비를 설정한다.
        /// </summary>
        /// <param name="layoutType"></param>
        /// <param name="width"></param>
        public void SetThumbnailViewWidth(int layoutType, double width)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            // 썸네일 목록의 너비를 설정한다.
            pViewLayout.SetThumbnailViewWidth(width);
        }

        /// <summary>
        /// 지정된 레이아웃에서 직렬화를 수행한다.
        /// </summary>
        /// <param name="layoutType"></param>
        /// <param name="isSave"></param>
        public void Serialize(int layoutType, bool isSave)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            // Loading reads the view properties from the frame only when they are not already
            // valid. Saving never reads them.
            if (isSave == false)
            {
                // 보기 속성이 유효하지 않다면 가져온다.
                if (m_NormalViewProperty.IsValid == false)
                {
                    // The parameter set is disposed whether or not the frame filled it. Properties
                    // stay unchanged when GetNormalViewProperty returns false.
                    TalretecParameterSet pViewProperty = new TalretecParameterSet(646);
                    if (FrameProxy.GetNormalViewProperty(pViewProperty) == true)
                    {
                        m_NormalViewProperty.SetViewProperty(pViewProperty);
                    }
                    pViewProperty.Dispose();
                }
            }

            // Normal보기 레이아웃에서 직렬화
            pViewLayout.Serialize(isSave);
        }

        /// <summary>
        /// 레이아웃 관리 직렬화
        /// </summary>
        /// <param name="isSave">직렬화를 수행할 지에 대한 유무</param>
        public void Serialize(bool isSave)
        {
            // The order matters. Properties are loaded first so the normal layout can read them.
            // On save, the layout writes first, then the properties are pushed to the frame.
            if (isSave == false)
            {
                // 보기 속성이 유효하지 않다면 가져온다.
                if (m_NormalViewProperty.IsValid == false)
                {
                    TalretecParameterSet pViewProperty = new TalretecParameterSet(646);
                    if (FrameProxy.GetNormalViewProperty(pViewProperty) == true)
                    {
                        m_NormalViewProperty.SetViewProperty(pViewProperty);
                    }
                    pViewProperty.Dispose();
                }
            }

            // 1. Normal Layout에서 직렬화 한다.
            if (m_NormalLayout != null)
            {
                // If the normal layout was never initialised, only the manager-level properties
                // are serialized.
                m_NormalLayout.Serialize(isSave);
            }

            // 2. 레이아웃 관리 직렬화
            if (isSave == true)
            {
                // GetViewProperty hands back a set that this method disposes after the frame has
                // taken it.
                TalretecParameterSet pViewProperty = m_NormalViewProperty.GetViewProperty();
                FrameProxy.SetNormalViewProperty(pViewProperty);
                pViewProperty.Dispose();
            }
        }
        /// <summary>
        /// 지정된 레이아웃에서 편집영역의 포커스로 설정한다.
        /// </summary>
        /// <param name="layoutType"></param>
        public void SetFocusEditorView(int layoutType)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            // 편집 영역으로 포커싱을 설정한다.
            pViewLayout.SetFocusEditorView();
        }

        /// <summary>
        /// 지정된 레이아웃에서 활성화된 보기 창으로 포커싱을 설정한다.
        /// </summary>
        /// <param name="layoutType"></param>
        public void SetFocusActiveView(int layoutType)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            // 활성화된 보기 창으로 포커싱을 설정한다.
            pViewLayout.SetFocusActiveView();
        }

        /// <summary>
        /// 다음 보기 창에 포커싱을 설정한다.
        /// </summary>
        public void SetFocusNextView()
        {
            int layoutType = GetActiveLayoutType();

            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            pViewLayout.SetFocusNextView();
        }

        /// <summary>
        /// 이전 보기 창에 포커싱을 설정한다.
        /// </summary>
        public void SetFocusPrevView()
        {
            int layoutType = GetActiveLayoutType();

            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            pViewLayout.SetFocusPrevView();
        }

        /// <summary>
        /// 창 복원이 활성화 상태인지에 대한 유무
        /// </summary>
        /// <param name="layoutType">보기 유형</param>
        /// <returns>창 복원 활성화 유무</returns>
        public bool IsRestoreLayout(int layoutType)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return false;

            return pViewLayout.IsRestoreLayout();
        }

        /// <summary>
        /// 창 복원을 수행한다.
        /// </summary>
        /// <param name="layoutType">보기 유형</param>
        public void RestoreLayout(int layoutType)
        {
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return;

            // 창 복원을 수행한다.
            pViewLayout.RestoreLayout();
        }

        /// <summary>
        /// 레이아웃 속성을 초기화 한다.
        /// </summary>
        /// <param name="isInit">프로그램 초기화</param>
        public void ResetLayout(bool isInit)
        {
            // NormalViewProperty is null after CloseLayout. Init must precede a reset.
            NormalViewProperty.Reset(isInit);

            if (m_NormalLayout != null)
            {
                m_NormalLayout.ResetLayout();
            }
        }

        /// <summary>
        /// 컨트롤러 인스턴스를 삭제한다.
        /// </summary>
        public void DestroyMediaController()
        {
            if (m_NormalLayout != null)
            {
                m_NormalLayout.DestroyMediaController();
            }
        }

        /// <summary>
        /// 활성화된 개체를 닫는다.
        /// </summary>
        /// <returns></returns>
        public bool CloseActiveObject()
        {
            int layoutType = GetActiveLayoutType();

            // Outline is accepted alongside Normal because both are served by the normal layout.
            if (((layoutType == HslDef.eFrameLayoutNormal) || (layoutType == HslDef.eFrameLayoutOutline)) && (m_NormalLayout != null))
            {
                return m_NormalLayout.CloseActiveObject();
            }
            return false;
        }

        /// <summary>
        /// 활성화된 보기 창을 갱신한다.
        /// </summary>
        public void InvalidateView()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null) return;

            pViewLayout.InvalidateView();
        }

        /// <summary>
        /// 테마를 변경한다.
        /// </summary>
        public void ChangedSkin()
        {
            if (RootLayout != null)
            {
                RootLayout.Background = HslApp.ControlEngine.SkinManager.Dic["Document.Background.Default"] as SolidColorBrush;
            }

            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null) return;

            pViewLayout.ChangedSkin();
        }

        /// <summary>
        /// 요청된 보기창의 요소를 반환한다.
        /// </summary>
        /// <param name="viewStyle"></param>
        /// <returns></returns>
        public object GetView(int viewStyle)
        {
            // Any viewStyle not listed leaves layoutType at 0 (no layout). Slide master and handout
            // master map to the normal layout. The original viewStyle is passed on so the layout can
            // pick the specific view.
            int layoutType = HslDef.eFrameLayoutNull;
            switch (viewStyle)
            {
                case HslDef.eFrameLayoutNormal:
                case HslDef.eFrameLayoutSlideMaster:
                case HslDef.eFrameLayoutHandoutMaster:
                    layoutType = HslDef.eFrameLayoutNormal;
                    break;
                case HslDef.eFrameLayoutSlideNote:
                    layoutType = HslDef.eFrameLayoutSlideNote;
                    break;
                case HslDef.eFrameLayoutSlideSorter:
                    layoutType = HslDef.eFrameLayoutSlideSorter;
                    break;
            }

            // Only the Normal mapping yields a layout. The other mapped types return null here.
            IHslViewLayout pViewLayout = GetViewLayout(layoutType);
            if (pViewLayout == null) return null;

            return pViewLayout.GetView(viewStyle);
            
        }

        /// <summary>
        /// Frame 크기가 변경되었음을 알려준다.
        /// </summary>
        public void UpdateFrameChangedSize(Size newSize)
        {
            // The null check covers SizeChanged arriving after CloseLayout has dropped the
            // property object.
            if (m_NormalViewProperty != null)
            {
                m_NormalViewProperty.UpdateChangeSize(newSize);
            }

            // The layout is told to re-measure after the property object has stored the new size,
            // so it reads the updated value.
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout != null)
            {
                pViewLayout.UpdateSizeLayout();
            }
        }

        /// <summary>
        /// 지정된 페이지의 디바이스 좌표로 스크롤된 결과를 반환한다.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public System.Windows.Point GetScrollDevicePos(int pageIndex)
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return new System.Windows.Point();

            return pViewLayout.GetScrollDevicePos(pageIndex);
        }

        /// <summary>
        /// Idle 상태에서 호출한다.
        /// </summary>
        public void OnIdle()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null) return;

            pViewLayout.OnIdle();
        }

        /// <summary>
        /// 윈도우 사이즈 조절을 시작할 때 호출한다.
        /// </summary>
        /// <returns></returns>
        public bool OnEnterSizeMove()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            // false tells the caller that no layout handled the start of the size/move.
            if (pViewLayout == null)
                return false;

            return pViewLayout.OnEnterSizeMove();
        }

        /// <summary>
        /// 리사이징 영역을 이동하기 시작할 때 호출한다.
        /// </summary>
        public void ResizingStarted()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return;

            pViewLayout.ResizingStarted();
        }

        /// <summary>
        /// 리사이징 영역 이동이 종료되었을 때 호출한다.
        /// </summary>
        public void ResizingCompleted()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return;

            pViewLayout.ResizingCompleted();
        }

        /// <summary>
        /// 리사이징 영역 이동 시 호출한다.
        /// </summary>
        public void ResizingDelta()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return;

            pViewLayout.ResizingDelta();
        }

        /// <summary>
        /// 슬라이드 보기에서 노트 보기 표시/숨기기 전환
        /// </summary>
        public void ToggleShowHideNoteTextView()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return;

            pViewLayout.ToggleShowHideNoteTextView();
        }

        /// <summary>
        /// 슬라이드 보기의 노트보기 표시 유무를 반환합니다.
        /// </summary>
        /// <returns>노트보기 표시 유무</returns>
        public bool IsShowSlideNoteTextView()
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return false;

            return pViewLayout.IsShowSlideNoteTextView();
        }

        /// <summary>
        /// 화면 분할 지원 유무를 반환합니다.
        /// </summary>
        /// <returns>화면 분할 지원 유무</returns>
        public bool IsSupportSplitScreen()
        {
            // There is no proxy after CloseLayout, so split screen reports as unsupported.
            if (FrameProxy == null)
                return false;

            return FrameProxy.IsSupportSplitScreen();
        }

        /// <summary>
        /// 윈도우 포인터로 마우스 휠 이벤트 처리
        /// </summary>
        /// <param name="msg">message</param>
        /// <param name="wParam">wParam</param>
        /// <param name="lParam">lParam</param>
        /// <param name="handled">handled</param>
        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            IHslViewLayout pViewLayout = GetViewLayout(GetActiveLayoutType());
            if (pViewLayout == null)
                return;

            // handled is passed by reference so the layout can mark the message as consumed. With
            // no active layout it keeps the caller's value.
            pViewLayout.OnMouseWheel(msg, wParam, lParam, ref handled);
        }

        /// <summary>
        /// 기본 보기창만 보여준다.
        /// </summary>
        public bool SplitScreenNone()
        {
            // Each split method returns false when the frame is absent or does not support
            // splitting. Otherwise it acts on the normal layout and returns true.
            if (IsSupportSplitScreen() == false) return false;
            
            m_NormalLayout.SplitScreenNone();

            return true;
        }

        /// <summary>
        /// 상/하 화면으로 분할한다.
        /// </summary>
        public bool SplitScreenHoriz()
        {
            if (IsSupportSplitScreen() == false) return false;

            m_NormalLayout.SplitScreenHoriz();

            return true;
        }

        /// <summary>
        /// 좌/우 화면으로 분할
        /// </summary>
        public bool SplitScreenVert()
        {
            if (IsSupportSplitScreen() == false) return false;
            
            m_NormalLayout.SplitScreenVert();

            return true;
        }

        /// <summary>
        /// 좌/우/상/하 화면으로 분할한다.
        /// </summary>
        public bool SplitScreenAll()
        {
            if (IsSupportSplitScreen() == false) return false;

            m_NormalLayout.SplitScreenAll();

            return true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// viewerType에 따른 보기창 레이아웃을 반환한다.
        /// </summary>
        /// <param name="layoutType">보기유형</param>
        /// <returns>보기창 레이아웃</returns>
        private IHslViewLayout GetViewLayout(int layoutType)
        {
            // Only the Normal type is mapped. Every routing method in this class becomes a no-op
            // for other types.
            if (layoutType == HslDef.eFrameLayoutNormal)
            {
                return m_NormalLayout;
            }

            return null;
        }


        /// <summary>
        /// 컨트롤 이벤트를 등록 합니다.
        /// </summary>
        private void RegisterEvent()
        {
            // The handler is added once, in the constructor, and removed during Dispose.
            RootLayout.SizeChanged += RootLayout_SizeChanged;
        }

        /// <summary>
        /// 컨트롤 이벤트를 해지 합니다.
        /// </summary>
        private void UnregisterEvent()
        {
            RootLayout.SizeChanged -= RootLayout_SizeChanged;
        }

        #endregion
    }
}
