using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Interop;
using Talretec.Foundation.Interface;
using Talretec.Util;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// UI 요소를 정의하는 최상위(base) 클래스
    /// </summary>
    public abstract class View : MarshalByRefObject, ITalretecView, IMnemonic, IDisposable
    { 
        /// <summary>
        /// XAML 파일에 정의된 각 UI 요소의 id 값
        /// </summary>
        /// <returns>요소의 ID</returns>
        public virtual string Id { get; set; }

        /// <summary>
        /// UI 요소의 Guid 값
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// UI 요소의 부모 UI 요소
        /// </summary>
        /// <returns>부모 UI 요소</returns>
        public virtual ITalretecView Parent { get; set; }

        /// <summary>
        /// UI 요소 활성화 여부
        /// </summary>
        /// <returns>활성화 유무</returns>
        public virtual bool IsEnabled
        {
                get
                {
                    return this.GetNativeImpl().IsEnabled;
                }
                set
                {
                    this.GetNativeImpl().IsEnabled = value;
                }
        }

        /// <summary>
        /// UI 요소의 native 서브시스템
        /// </summary>
        /// <returns>native 서브시스템</returns>
        public FrameworkElement Impl
        {
            get
            {
                return this.GetNativeImpl();
            }
        }

        /// <summary>
        /// UI 요소를 화면에서 표시 유무 기능
        /// </summary>
        /// <returns>표시 유무</returns>
        public virtual AttrType.Visibility Visibility
        {
            get
            {
                // States WPF does not map here come back as AttrType.Visibility.None.
                return View.ToAttrTypeVisibility(this.GetNativeImpl().Visibility);
            }
            set
            {
                // Any other value, such as None, leaves the native visibility unchanged.
                switch(value)
                {
                    case AttrType.Visibility.Show:
                        this.GetNativeImpl().Visibility = System.Windows.Visibility.Visible;
                        break;
                    case AttrType.Visibility.Hide:
                        this.GetNativeImpl().Visibility = System.Windows.Visibility.Hidden;
                        break;
                    case AttrType.Visibility.Collapse:
                        this.GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;
                        break;
                }
            }
        }

        /// <summary>
        /// 시각장애인을 위한 동적 정보
        /// </summary>
        /// <returns>시각장애인 동적 정보</returns>
        public virtual object AutomationInfo { get; set; }

        /// <summary>
        /// native 요소에 포커스를 설정합니다.
        /// </summary>
        public virtual void Focus()
        {
            this.GetNativeImpl().Focus();
        }

        /// <summary>
		/// UI 요소를 정의하는 최상위(base) 클래스로서 뷰 UI 요소 생성자
		/// </summary>
		/// <param name="engine">FrameEngine 개체</param>
        public View(Engine engine)
        {
            this.Engine = engine;
            this.Id = string.Empty;
            this.IsSupportMnemonic = true;
        }

        #region ITalretecView 멤버

        /// <summary>
        /// ID 값에서 뷰를 찾는다.
        /// </summary>
        /// <param name="id">X:XModel에서 찾아줌 (또는 V:XFrame에 존재하는 뷰)</param>
        /// <param name="descendant">true:descendants, false:children</param>
        /// <returns>결과</returns>
        public abstract ITalretecView Find(string id, bool descendant);

        /// <summary>
		/// FrameEngine 가리킵니다.
		/// </summary>
        public Engine Engine { get; set; }

		/// <summary>
		/// 업데이트합니다.
		/// </summary>
		/// <param name="flag">종류플래그</param>
		public abstract void Update(int flag);

		/// <summary>
		/// Refreshes the whole state (every flag bit).
		/// </summary>
		public void Update()
		{
			this.Update(-1);
		}
        #endregion

        #region IMnemonic 멤버
		/// <summary>
		/// 툴팁 단축키
		/// </summary>
        public virtual string Mnemonic
        {
            get
            {
				return this.mnemonic;
            }
            set
            {
                // The value is passed to an automation-peer impl so that accessibility reads the
                // same shortcut.
                if (this.Impl is IAutomationPeerImpl)
                    (this.Impl as IAutomationPeerImpl).Mnemonic = value;

				this.mnemonic = value;
            }
        }

		/// <summary>
		/// 툴팁 단축키를 DB의 명령줄에서 읽어온 값으로 설정했는지 여부
		/// </summary>
        public bool IsSettedAutoMnemonic { get; set; }

		/// <summary>
		/// Mnemonic의 지원여부
		/// </summary>
        public virtual bool IsSupportMnemonic { get; set; }

		/// <summary>
		/// 단축키 표시 여부
		/// </summary>
        public virtual bool IsEnableMnemonic
        {
            get
            {
                // Counts as enabled only when the popup is open and the element is enabled;
                // calling GetMnemonicPopup creates the popup and re-attaches it to the adorner
                // layer.
                if (this.GetMnemonicPopup() != null && this.GetMnemonicPopup().IsOpen && this.IsEnabled)
                    return true;
                else
                    return false;
            }
        }

		/// <summary>
		/// 단축키를 표시하고 있는지의 여부
		/// </summary>
		public virtual bool IsShowMnemonic
		{
			get
			{
				if (this.GetMnemonicPopup() != null && this.GetMnemonicPopup().IsOpen)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// 단축키 실행
		/// </summary>
		/// <returns>단축키 실행후 Mnemonic을 여닫는 위치를 결정짓는 MnemonicContainer</returns>
		public virtual IMnemonicContainer DoMnemonic()
		{
			// Only tab-stop controls take focus; the base class never returns a container.
			if (this.GetNativeImpl() is Control && (this.GetNativeImpl() as Control).IsTabStop)
				this.Focus();

			return null;
		}

		/// <summary>
		/// 단축키 표시
		/// </summary>
		public virtual void ShowMnemonic()
		{
			// With no mnemonic set, the popup is neither created nor opened.
			if (this.Mnemonic == null) return;

			if (this.GetMnemonicPopup() != null && this.GetMnemonicPopup().IsOpen == false && this.IsDisplayed() == true)
			{
				this.GetMnemonicPopup().IsOpen = true;
			}
		}

		/// <summary>
		/// 단축키를 지운다.
		/// </summary>
		public void HideMnemonic()
		{
			UnregisterEvent();

			if (this.Mnemonic == null) return;

			if (this.GetMnemonicPopup() != null && this.GetMnemonicPopup().IsOpen == true)
			{
				this.GetMnemonicPopup().IsOpen = false;
			}
		}
        #endregion

        /// <summary>
        /// Dispose 여부 flag
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 단축키
        /// </summary>
        private string mnemonic;

        /// <summary>
        /// 루트 HwndSource
        /// </summary>
        private static HwndSource rootSource = null;

        /// <summary>
        /// AdornerDecorator
        /// </summary>
        private AdornerDecorator rootDecorator = null;

        /// <summary>
        /// 스크롤포인트
        /// </summary>
        private static System.Windows.Point scrollPoint = new System.Windows.Point();

        /// <summary>
        /// 스크롤영역
        /// </summary>
        private static System.Windows.Rect scrollRect = new System.Windows.Rect();

        /// <summary>
        /// impl영역
        /// </summary>
        private static System.Windows.Rect implRect = new System.Windows.Rect(0, 0, 10, 10);

        /// <summary>
		/// 툴팁 단축키 표시용 팝업
		/// </summary>
		protected MnemonicPopup mnemonicPopup = null;

        /// <summary>
        /// impl의 loaded처리시 해제 대상 impl 저장
        /// </summary>
        protected FrameworkElement disposingTarget = null;

		/// <summary>
		/// View의 visibility 속성과 FrameworkElement의 visibility 속성을 변경
		/// </summary>
		/// <param name="val">입력 받을 visibility 타입의 값</param>
        public static AttrType.Visibility ToAttrTypeVisibility(Visibility val)
        {
            switch (val)
            {
                case System.Windows.Visibility.Visible:
                    return AttrType.Visibility.Show;
                case System.Windows.Visibility.Hidden:
                    return AttrType.Visibility.Hide;
                case System.Windows.Visibility.Collapsed:
                    return AttrType.Visibility.Collapse;
            }

            return AttrType.Visibility.None;
        }

		/// <summary>
		/// View의 visibility 속성과 FrameworkElement의 visibility 속성을 변경
		/// </summary>
		/// <param name="val">입력 받을 AttrType의 형식의 값</param>
        public static Visibility ToNativeVisibility(AttrType.Visibility val)
        {
            switch (val)
            {
                case AttrType.Visibility.Show:
                    return System.Windows.Visibility.Visible;
                case AttrType.Visibility.Hide:
                    return System.Windows.Visibility.Hidden;
                case AttrType.Visibility.Collapse:
                    return System.Windows.Visibility.Collapsed;
            }

            return System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// UI 요소의 native 구현 개체를 반환합니다.
        /// </summary>
        /// <returns>native 구현 개체</returns>
        public abstract FrameworkElement GetNativeImpl();
        
        /// <summary>
        /// ID 값에서 뷰를 찾는다.
        /// </summary>
        /// <param name="id">찾을 ID</param>
        /// <param name="descendant">true:descendants, false:children</param>
        /// <param name="targets">검색 대상 뷰</param>
        /// <returns>값</returns>
        protected View Find(string id, bool descendant, params View[] targets)
        {
            // An id match returns this view before the null and empty checks, so an empty id can
            // still match a view whose Id is empty.
            if (this.Id == id)
                return this;

            if(string.IsNullOrEmpty(id) == true || targets == null || targets.Length == 0)
                return null;

            View view = null;
            foreach (View target in targets)
            {
                if (target != null)
                {
                    view = (View)target.Find(id, descendant);
                    if (view != null)
                        return view;
                }
            }

            return view;
		}

		/// <summary>
		/// The child whose Id is id, else (with descendant) the first match below a child, in the
		/// children's order; null when none matches.
		/// </summary>
		protected static ITalretecView FindInChildren(System.Collections.Generic.IEnumerable<View> children, string id, bool descendant)
		{
			foreach (View child in children)
			{
				if (child.Id == id)
					return child;
				if (descendant)
				{
					ITalretecView found = child.Find(id, true);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Updates each child; a null list has nothing to update.
		/// </summary>
		protected static void UpdateChildren(System.Collections.Generic.IEnumerable<View> children, int flag)
		{
			if (children == null)
				return;
			foreach (View child in children)
				child.Update(flag);
		}

		/// <summary>
		/// Disposes each child; a null list has nothing to dispose.
		/// </summary>
		protected static void DisposeChildren(System.Collections.Generic.IEnumerable<View> children)
		{
			if (children == null)
				return;
			foreach (View child in children)
				child.Dispose();
		}

		/// <summary>
		/// 자원 해제
		/// </summary>
		public virtual void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// 자원 해제
		/// </summary>
		/// <param name="disposing">관리형 및 비관리형</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
            {
                UnregisterEvent();

                // release
                this.Engine = null;
                this.Id = null;
                this.Guid = null;
                this.mnemonic = null;
                this.Parent = null;
                // Clears the static root source shared by every view, not only this one's.
                rootSource = null;

                if (this.rootDecorator != null)
                {
                    // The popup is taken off the adorner layer before it is disposed, so the layer
                    // holds no disposed element.
                    this.rootDecorator.AdornerLayer.Remove(this.mnemonicPopup);
                    this.rootDecorator = null;
                }

                if (this.mnemonicPopup != null)
                {
                    this.mnemonicPopup.Dispose();
                    this.mnemonicPopup = null;
                }

                if (this.AutomationInfo != null)
                {
                    if (this.AutomationInfo is IDisposable)
                        (this.AutomationInfo as IDisposable).Dispose();
                }
                this.AutomationInfo = null;
                this.disposingTarget = null;
            }
			disposed = true;
		}

        private void UnregisterEvent()
        {
            if (this.disposingTarget != null)
            {
                this.disposingTarget.Loaded -= new RoutedEventHandler(impl_Loaded);
            }
        }

        /// <summary>
        /// 무조건 즉시 딜리게이트 하도록 처리한다.
        /// </summary>
        public override Object InitializeLifetimeService() { return null; }

        /// <summary>
        /// Moves the popup into the current root's adorner layer, so it follows the element into
        /// whichever window now hosts it.
        /// </summary>
        private void UpdateAdornerLayer()
        {
            if (this.rootDecorator != null && this.mnemonicPopup != null)
            {
                this.rootDecorator.AdornerLayer.Remove(this.mnemonicPopup);
            }
            rootSource = PresentationSource.FromVisual(GetNativeImpl()) as HwndSource;
            if(rootSource == null)return;
            if (rootSource.RootVisual == null)
                return;
            this.rootDecorator = Util.FindChildByType<AdornerDecorator>(rootSource.RootVisual) as AdornerDecorator;
            if (this.rootDecorator == null)
                return;
            // Removed again before Add so the popup is never in the layer twice, even when the
            // decorator has not changed.
            this.rootDecorator.AdornerLayer.Remove(this.mnemonicPopup);

            this.rootDecorator.AdornerLayer.Add(this.mnemonicPopup);
        }

        /// <summary>
        /// 팝업 컨트롤 얻기
        /// </summary>
        /// <returns>팝업 컨트롤</returns>
        public virtual MnemonicPopup GetMnemonicPopup()
        {
            // After disposal this returns null instead of creating a new popup.
            if (this.disposed == true)
                return null;

            if (this.mnemonicPopup == null)
            {
                this.mnemonicPopup = new MnemonicPopup(this.Engine, this);
                FrameworkElement impl = this.GetNativeImpl();
                // A button menu with exactly one UIElement item anchors the popup to that item
                // instead of to the menu itself.
                if(impl is ButtonMenuImpl && (impl as ButtonMenuImpl).Items != null && (impl as ButtonMenuImpl).Items.Count == 1 && (impl as ButtonMenuImpl).Items[0] is UIElement)
                {
                    this.mnemonicPopup.PlacementTarget = (impl as ButtonMenuImpl).Items[0] as UIElement;
                }
                else
                {
                    this.mnemonicPopup.PlacementTarget = impl;
                }
            }

            // Synced on every call, so a mnemonic changed after creation still reaches the popup.
            this.mnemonicPopup.Mnemonic = this.Mnemonic;

            UpdateAdornerLayer();

            return this.mnemonicPopup;
        }
        
        /// <summary>
        /// 팝업에 표시 가능여부
        /// </summary>
        private bool IsDisplayed()
        {
            FrameworkElement impl = this.GetNativeImpl();
            if(impl == null)return false;
            // For an element not yet loaded, a Loaded handler retries ShowMnemonic later; inside a
            // dialog the retry is left to the dialog.
            if (impl.IsLoaded == false)
            {
                // 대화상자 하위 컨트롤이면 대화상자가 표시될 때 처리
                Dialog parentView = Util.FindAncestor<Dialog>(this) ;
                if (parentView == null)
                {
                    impl.Loaded += new RoutedEventHandler(impl_Loaded);
                    this.disposingTarget = impl; 
                }
                return false;
            }
            if (impl.IsVisible == false || impl.Visibility != System.Windows.Visibility.Visible || impl.ActualWidth == 0 || impl.ActualHeight == 0)
                return false;
            ScrollViewer scrollParent = Util.FindParent<System.Windows.Controls.ScrollViewer>(impl);
            if (scrollParent != null)
            {
                if (scrollParent.IsVisible == false || scrollParent.Visibility != System.Windows.Visibility.Visible)
                    return false;
                scrollPoint = scrollParent.PointToScreen(new Point(0, 0));
                scrollRect.X = scrollPoint.X;
                scrollRect.Y = scrollPoint.Y;
                // The ScrollViewer size is converted from DIPs to pixels to match the screen
                // coordinates that PointToScreen returns.
                Point point = CoordinateUtil.DipPointToPixelPoint(new Point(scrollParent.ActualWidth, scrollParent.ActualHeight));
                scrollRect.Width = point.X;
                scrollRect.Height = point.Y;
                scrollPoint = impl.PointToScreen(new Point(0, 0));
                implRect.X = scrollPoint.X;
                implRect.Y = scrollPoint.Y;
                return scrollRect.Contains(implRect);
            }
            FrameworkElement parentElement = impl.Parent as FrameworkElement;
            if (parentElement == null)
                return false;
            if (parentElement.IsVisible == false || parentElement.Visibility != System.Windows.Visibility.Visible || parentElement.IsLoaded == false || parentElement.ActualWidth == 0 || parentElement.ActualHeight == 0)
                return false;
            if (parentElement.IsAncestorOf(impl))
            {
                Rect implBox = impl.TransformToAncestor(parentElement).TransformBounds(new Rect(0.0, 0.0, impl.ActualWidth, impl.ActualHeight));
                Rect parentBox = new Rect(0.0, 0.0, parentElement.ActualWidth, parentElement.ActualHeight);
                // Visible when either left corner lies inside the parent, so a partly clipped
                // element still counts.
                return parentBox.Contains(implBox.TopLeft) || parentBox.Contains(implBox.BottomLeft);
            }
            // When the parent is not a visual ancestor, the bounds check is skipped and the
            // element counts as displayed.
            return true;
        }

        void impl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.disposed == true)
                return;

            this.ShowMnemonic();

            // One-shot handler: it unhooks itself after the first Loaded.
            if (sender is FrameworkElement)
            {
                (sender as FrameworkElement).Loaded -= new RoutedEventHandler(impl_Loaded);
            }
        }
    }
}
