using HwpAppModule;
using HwpEngineWrapper;
using Hwp.Dlg;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Hwp
{
	/// <summary>
	/// HwpAppCompView version 화면단
	/// </summary>
	public partial class HwpAppCompView : Grid, IHwpViewSiteCli, IHwpAppView, IDisposable
	{

		private HwpCompViewHost viewHost; // 실제 문서가 보여지는 윈도우
		private HwpRulerHost horzRulerHost; // 수평 눈금자
		private HwpRulerHost vertRulerHost; // 수직 눈금자
		private HwpRulerTabButtonHost tabButtonHost; // 탭설정 버튼
		private int type; // 문서 뷰의 타입 (DocInfo.BlockType)참조
		private bool disposed; // Dispose 확인

		private HwpFrame Frame { get; set; }
		private HwpAppDocProxy AppDocProxy { get; set; }
		public HwpFrameCompViewCli AppCompViewCli
		{
			get { return viewHost.AppCompViewCli; }
		}

		public event EventHandler LoadedViewHost;
		/// <summary>
		/// 실제 표시되는 Ctrl에서 수평 눈금자를 반환함.
		/// Frame등에서 기본단위 전환 및 치수대화상자, 탭대화상자 등을 
		/// 실행할 경우에 사용됨
		/// </summary>
		/// <returns>수평눈금자 CLI</returns>
		public HwpRulerCli GetHorzRuler()
		{
			if (this.horzRulerHost == null)
				return null;

			return this.horzRulerHost.RulerCli;
		}

		/// <summary>
		/// 실제 표시되는 Ctrl에서 수직 눈금자를 반환함.
		/// Frame등에서 기본단위 전환 및 치수대화상자, 탭대화상자 등을 
		/// 실행할 경우에 사용됨
		/// </summary>
		/// <returns>수직눈금자 CLI</returns>
		public HwpRulerCli GetVertRuler()
		{
			if (this.vertRulerHost == null)
				return null;

			return this.vertRulerHost.RulerCli;
		}

		/// <summary>
		/// HwpAppCompView 
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="doc"></param>
		/// <param name="type"></param>
		public HwpAppCompView(HwpFrame frame, HwpAppDocProxy doc, int type)
		{
			InitializeComponent();
			this.Frame = frame;
			this.AppDocProxy = doc;
			// Hooked with an empty handler, so left-button presses are observed here but not
			// consumed.
			this.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
			this.type = type;


			// The ruler hosts must exist before HwpCompViewHost is built, because its constructor
			// calls GetHorzRuler() and GetVertRuler() and hands the result to the native view.
			// Built later, the native view would get null rulers. The tab button comes first
			// because the horizontal ruler takes it.
			this.tabButtonHost = new HwpRulerTabButtonHost(this.Frame.FrameWindow);
			this.horzRulerHost = new HwpRulerHost(this.Frame.FrameWindow, false, this.tabButtonHost);
			this.vertRulerHost = new HwpRulerHost(this.Frame.FrameWindow, isVert: true, null);
			this.viewHost = new HwpCompViewHost(this, frame, doc, type);

			EditView.Content = viewHost;
			HorzRuler.Content = this.horzRulerHost;
			VertRuler.Content = this.vertRulerHost;
			RulerTabButton.Content = this.tabButtonHost;

			// Seeds ruler visibility from the frame's saved state, so a new comparison view
			// matches the rest of the frame.
			this.SetVisibleRuler(HwpDef.Orientation.Horizontal,
				frame.IsVisibleRuler(HwpDef.Orientation.Horizontal));

			this.SetVisibleRuler(HwpDef.Orientation.Vertical,
				frame.IsVisibleRuler(HwpDef.Orientation.Vertical));

			// LoadedViewHost is raised from the host's Loaded event, not this Grid's, so listeners
			// run once the native window is in place.
			viewHost.Loaded += new System.Windows.RoutedEventHandler(viewHost_Loaded);
		}
		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
		}

		/// <summary>
		/// HwpCompViewHost에서 Loaded이벤트 발생시 호출됨
		/// </summary>
		/// <param name="sender">발생한 객체</param>
		/// <param name="e">Loaded 이벤트</param>
		private void viewHost_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.LoadedViewHost != null)
				this.LoadedViewHost(this, e);
		}

		/// <summary>
		/// object Disposed
		/// </summary>
		public void Dispose()
		{
			// Only managed disposal is done here. A second call does nothing because of the
			// disposed flag.
			this.Dispose(true);

		}
		#region 내부함수
		/// <summary>
		/// object Disposed
		/// </summary>
		/// <param name="disposing"> managed object 제거</param>
		private void Dispose(bool disposing)
		{
			if (this.disposed == true)
				return;

			if (disposing == true)
			{
				// The view host is released before the rulers it was given in its constructor.
				this.viewHost.Dispose();

				this.horzRulerHost.Dispose();
				this.vertRulerHost.Dispose();
				this.tabButtonHost.Dispose();

			}
			this.disposed = true;

		}


		#endregion

		#region 재정희함수 - HwpAppView, FrameWindow에서 호출 (IHwpView, IHwpViewSiteCli,...)
		/// <summary>
		/// view에 해당하는 문서proxy를 반환
		/// </summary>
		/// <returns></returns>
		public HwpAppDocProxy GetDocument()
		{
			return this.AppDocProxy;
		}
		/// <summary>
		/// view에 해당하는 문서 frame 반환
		/// </summary>
		/// <returns></returns>
		public HwpFrame GetFrame()
		{
			return this.Frame;
		}
		public HwpFrameCompViewCli GetNative()
		{
			return this.viewHost.GetNativeView();
		}
		/// <summary>
		/// 현재 문서 화면이 Ruler에 뷰포트 워치를 갱신함.
		/// </summary>
		public void OnIdle()
		{
			// Throws if the host has already released its native view, because GetNative() then
			// returns null.
			this.GetNative().UpdateRulerInfo();
		}
		/// <summary>
		/// 스크롤바 이벤트 발생시 호출
		/// </summary>
		/// <param name="command">스크롤바 이동 유형</param>
		/// <param name="pos">스크롤바 이동 위치</param>
		public void OnHScroll(int command, int pos)
		{
			this.viewHost.OnHScroll(command, pos);
		}
		/// <summary>
		/// 스크롤바 이벤트 발생시 호출
		/// </summary>
		/// <param name="command">스크롤바 이동 유형</param>
		/// <param name="pos">스크롤바 이동 위치</param>
		public void OnVScroll(int command, int pos)
		{
			this.viewHost.OnVScroll(command, pos);
		}
		/// <summary>
		/// 주석 목록 뷰 변경
		/// </summary>
		/// <param name="newAppCompView">주석 view</param>
		/// <returns></returns>
		public bool ChangeMemoListView(HwpAppCompView newAppCompView)
		{
			return this.viewHost.ChangeMemoListView(newAppCompView);
		}

		/// <summary>
		/// Ruler를 표시하거나 숨김
		/// 현재 Ruler상태를 Frame에 영구저장할 시 IsVisibleRuler()함수 읽어 저장
		/// </summary>
		/// <param name="orientation"> Ruler방향(HORIZONTAL, VERTICAL)</param>
		/// <param name="visible">Ruler가시설정(True, False)</param>
		public void SetVisibleRuler(HwpDef.Orientation orientation, bool visible)
		{
			// Visibility alone does not free the space, because the row and column sizes are set
			// here directly. Hiding sets the size to 0, and showing restores the ruler's fixed
			// 20-unit Height or Width from the XAML.
			if (orientation == HwpDef.Orientation.Horizontal)
			{
				if (visible == false)
				{
					this.HorzRuler.Visibility = System.Windows.Visibility.Collapsed;

					// The tab button sits in the horizontal ruler's row, so it is hidden and shown
					// with that ruler.
					this.RulerTabButton.Visibility = System.Windows.Visibility.Collapsed;
					this.RowDefinitions[0].Height = new System.Windows.GridLength(0.0f);

				}
				else
				{
					this.HorzRuler.Visibility = System.Windows.Visibility.Visible;

					this.RulerTabButton.Visibility = System.Windows.Visibility.Visible;
					this.RowDefinitions[0].Height = new System.Windows.GridLength(this.HorzRuler.Height);
				}
			}
			else
			{
				if (visible == false)
				{

					this.VertRuler.Visibility = System.Windows.Visibility.Collapsed;
					this.ColumnDefinitions[0].Width = new System.Windows.GridLength(0.0f);
				}
				else
				{

					this.VertRuler.Visibility = System.Windows.Visibility.Visible;
					this.ColumnDefinitions[0].Width = new System.Windows.GridLength(this.VertRuler.Width);

				}
			}
		}
		/// <summary>
		/// 스크롤바 정보 반환
		/// </summary>
		/// <param name="bar">bar 정보; HWPDEF_SBAR_VERT/HWPDEF_SBAR_HORZ</param>
		/// <param name="scInfo">ScrollInfo 구조체</param>
		public void GetScrollInfo(int bar, ScrollInfo scInfo)
		{
			// Scroll state is kept by the frame's layout manager (HwpDocumentDiff in comparison
			// mode), keyed by this view's Type.
			Frame.LayoutManager.GetScrollInfo(this, bar, scInfo);
		}
		/// <summary>
		/// 스크롤바 정보 설정
		/// </summary>
		/// <param name="bar">bar 정보; HWPDEF_SBAR_VERT/HWPDEF_SBAR_HORZ</param>
		/// <param name="scInfo">ScrollInfo 구조체</param>
		public void SetScrollInfo(int bar, ScrollInfo scInfo)
		{
			Frame.LayoutManager.SetScrollInfo(this, bar, scInfo);
		}
		/// <summary>
		/// 단축키 처리
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool ProcessShortCut(int key)
		{
			// Comparison views handle no shortcuts, so every key is reported as unhandled.
			return false;
		}
		#endregion



		#region IHwpAppView Interface 구현
		IHwpAppViewCli IHwpAppView.GetNative()
		{
			return this.GetNative();
		}

		/// <summary>
		/// 눈금자의 표시유무를 반환함
		/// </summary>
		/// <param name="orient">눈금자 방향</param>
		/// <returns>눈금자 표시 유무</returns>
		public bool IsRulerVisible(HwpDef.Orientation orient)
		{
			// IsVisible is also false while the control is not in a shown visual tree, so this can
			// report false even when the ruler was never hidden.
			if (orient == HwpDef.Orientation.Horizontal)
				return this.HorzRuler.IsVisible;
			else
				return this.VertRuler.IsVisible;
		}
		/// <summary>
		/// 보기 탭에서 세로 눈금자, 가로 눈금자 설정/해제에 따라 5.x의 캐럿이 없어지는 현상 해결
		/// </summary>
		/// <param name="force"></param>
		public void FocusViewHost(bool force = false)
		{
			// The force argument is ignored, and focus always goes to the view host.
			if (viewHost != null)
			{
				viewHost.Focus();
			}
		}

		public uint GetZoomType()
		{
			// Returns 0 while the host or its native view is missing, for example after disposal.
			if (IsValid())
				return viewHost.GetNativeView().GetHwpView().GetZoomType();
			else
				return 0;
		}

		/// <summary>
		/// 뷰호스트 CompView 확인용
		/// </summary>
		/// <returns></returns>
		public bool IsValid()
		{
			if (viewHost != null && viewHost.GetNativeView() != null && viewHost.GetNativeView().GetHwpView() != null)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// CompView의 View타입을 반환
		/// 내부호출용
		/// </summary>
		public int Type { get { return type; } }

		/// <summary>
		/// Right Click 컨텍스트 메뉴 호출
		/// </summary>
		public void OpenContextMenu()
		{
			if (this.viewHost != null)
			{
				viewHost.OpenContextMenu();
			}
		}
		#endregion
	}
}
