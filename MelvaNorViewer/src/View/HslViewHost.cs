using Talretec.Controls;
using Talretec.Controls.Native;
using HslAppModule;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace Hsl.View
{
	/// <summary>
	/// Win32 윈도우 호스팅용 클래스.
	/// </summary>
	public sealed class HslViewHost : HwndHost, IHslViewSiteCli, IHslViewUpdateCli, IHslNotifyPropertyChangedCli
	{
		#region private members
		/// <summary>
		/// Win32 message and virtual-key values are needed because the native view is handled
		/// through its raw window procedure.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_MOUSEWHEEL = 0x020A;
		private const int WM_MOUSELEAVE = 0x02A3;
		private const int VK_F10 = 0x79;

		HslAppModule.HslAppViewProxy appViewProxy = null;
		HslViewProxy viewProxy = null;
		HslFrameProxy frameProxy = null;
		int m_ViewStyle;
		bool disposed = false;
		IntPtr m_HslViewHandle = IntPtr.Zero;
		#endregion

		#region properties
		public HslViewProxy ViewProxy
		{
			get { return viewProxy; }
			private set { viewProxy = value; }
		}
		public int ViewStyle
		{
			get { return m_ViewStyle; }
		}
		public bool IsMouseInside { get; set; }
		public delegate void MouseHoverEventHandler(object sender);
		public event MouseHoverEventHandler NativeViewMouseHover;
		public event MouseHoverEventHandler NativeViewMouseLeave;
		public delegate void NativeViewChangedFocusHandler(object sender);
		public event NativeViewChangedFocusHandler NativeViewSetFocus;

		/// <summary>
		/// DirectX 전용 옵션
		/// </summary>
		private bool IsNeedUpdate
		{
			get;
			set;
		}

		#endregion

		/// <summary>
		/// The view proxy gets this host as its site, update target and property-change target, so
		/// the native view calls back into this instance.
		/// </summary>
		public HslViewHost(HslAppModule.HslFrameProxy frame, int viewStyle)
			: base()
		{
			this.frameProxy = frame;
			this.ViewProxy = new HslAppModule.HslViewProxy(
													frame.GetMarker(), 
													viewStyle,
													this);
			this.appViewProxy = new HslAppViewProxy(frame);	
			this.m_ViewStyle = viewStyle;
			//IHsslViewUpdateCli를 구현하여 View에서 화면 갱신 처리하도록 설정
			this.ViewProxy.SetViewUpdate(this);
			this.ViewProxy.SetNotifyPropertyChanged(this);
			//Windows SizeChanged 이벤트 핸들러 등록 
			this.SizeChanged += this_SizeChanged;

			this.IsNeedUpdate = false;
			this.IsMouseInside = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposed) return;
			if (disposing)
			{
                //Windows SizeChanged 이벤트 핸들러 해제 
                this.SizeChanged -= this_SizeChanged;
				// When the native window exists, DestroyWindowCore destroys both proxies through
				// DestroyView. They are disposed here only if no window was ever built, because
				// disposing them earlier would tear down the view struct before its window.
				if (m_HslViewHandle == IntPtr.Zero)
				{//HwndHost.DestroyWindowCore메소드에서 윈도우 생성 몇파괴를 담당
					//뷰창이 완전히 파괴 되기 전까지는 뷰 구조체를 파괴시키지 말아야함.
					if (ViewProxy != null)
					{
						this.ViewProxy.Dispose();
						this.ViewProxy = null;
					}
					if (appViewProxy != null)
					{
						appViewProxy.Dispose();
						appViewProxy = null;
					}
				}
			}
			// The base HwndHost dispose triggers DestroyWindowCore when a window exists, which is
			// why the proxies above are skipped in that case.
			base.Dispose(disposing);
			disposed = true;
		}

        /// <summary>
        /// 뷰 win32 윈도우 생성 메소드.
        /// </summary>
        /// <remarks>
        ///   HwndHost 클래스 추상 메서드 재정의.
        /// </remarks>
        /// <param name="hwndParent">부모 윈도우 핸들</param>
        /// <returns>생성된 win32 윈도우 핸들</returns>
		protected override HandleRef BuildWindowCore(HandleRef hwndParent)
		{
			// The Rendering handler is attached only once a native window exists and is removed in
			// DestroyWindowCore. This keeps the static CompositionTarget event from holding the
			// host alive.
			m_HslViewHandle = appViewProxy.Create(viewProxy, hwndParent.Handle);
            CompositionTarget.Rendering += CompositionTarget_Rendering;
			return new HandleRef(this, m_HslViewHandle);
		}

        /// <summary>
        /// 뷰 win32 윈도우 파괴 메소드.
        /// </summary>
        /// <remarks>
        ///   HwndHost 클래스 추상 메서드 재정의.
        /// </remarks>
        /// <param name="hwnd">파괴할 뷰 윈도우 핸들</param>
		protected override void DestroyWindowCore(HandleRef hwnd)
		{
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            DestroyView();
		}
		protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			ModifierKeys modifierKeys = e.KeyboardDevice.Modifiers;

			// Shift+F10 is sent to the focused native window as a plain F10 keydown. A nonzero
			// result means the native side opened its context menu, so WPF must not handle the key
			// again.
			if (e.GetRealKey() == System.Windows.Input.Key.F10
					&& modifierKeys == ModifierKeys.Shift)
			{//Shift-F10;컨텍스트 메뉴
				if (NativeMethods.SendMessage(
						NativeMethods.GetFocus(),
						WM_KEYDOWN, 
						(IntPtr) VK_F10,
						IntPtr.Zero) != IntPtr.Zero)
				{//키 처리되였음.
					e.Handled = true;
					return;
				}
			}
			base.OnPreviewKeyDown(e);
		}
		/// <summary>
		/// View Wndproc 가로채지
		/// </summary>
		/// <param name="hwnd"></param>
		/// <param name="msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <param name="handled"></param>
		/// <returns></returns>
		protected override IntPtr WndProc(
				IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			switch (msg)
			{
				case WM_MOUSEWHEEL:
					{
						// Wheel input is dropped while the smart tag area says scrolling is not
						// valid.
						if (HslApp.ControlEngine.SmartTagManager.IsValidScroll() == false)
						{//스마트 태그 영역에서 스크롤바를 돌리면 무시되도록
							handled = true;
							return IntPtr.Zero;
						}
					}
					break;
				case WM_MOUSEMOVE:
					{
						// Hover is raised only on the first move after entering, so handlers see
						// one event per entry rather than one per mouse move.
						if (!this.IsMouseInside)
						{
							this.IsMouseInside = true;
							if (NativeViewMouseHover != null)
							{
								this.NativeViewMouseHover(this);
							}
						}
					}break;
				case WM_MOUSELEAVE:
					{
						// A leave message also arrives when the pointer moves onto a child of the
						// native view. The view is asked whether the screen position is still over
						// it before leave is reported.
						System.Windows.Point mousePos = 
							new System.Windows.Point(Control.MousePosition.X, Control.MousePosition.Y);
						if (!ViewProxy.IsMouseOver(mousePos))
						{
							this.IsMouseInside = false;
							if (NativeViewMouseLeave != null)
							{
								this.NativeViewMouseLeave(this);
							}
						}
					} break;
			}
			return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
		}
		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			// Keyboard focus on the WPF host is passed to the native window, otherwise keys would
			// stay with the WPF element.
			this.ViewProxy.SetFocus();
		}
		#region callback function
		/// <summary>
		/// A size change only sets a flag; the repaint is deferred to the next Rendering frame.
		/// </summary>
		private void this_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
			//타임라인 펼침시
			//타임라인 접음 일때 타임라인이 있는 부모 뷰 뷰우로 변경시
			this.IsNeedUpdate = true;
		}
		/// <summary>
		/// Repainting from the per-frame Rendering event instead of directly from SizeChanged keeps
		/// the native redraw in step with the WPF layout pass. The flag makes it run at most once
		/// per size change.
		/// </summary>
		private void CompositionTarget_Rendering(object sender, EventArgs e)
		{
			//기존 WindowsFormsHost와 Win32ViewHost가 너무 이벤트 타이밍이 달라서
			//어쩔수 없이 사용함
			if (m_HslViewHandle != IntPtr.Zero
				&& IsNeedUpdate)
			{
				NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
				IsNeedUpdate = false;
			}
		}
		#endregion

		#region IHslView Members
		/// <summary>
		/// HSL 뷰 화면 파괴 메서드.
		/// </summary>
		/// <remarks>
		/// HslAppViewProxy.Destroy메소드가 먼저 호출되고 Dispose()가 호출됨을 보장.
		/// </remarks>
		public void DestroyView()
		{
			// The native Destroy runs before Dispose on the app view proxy, and the view proxy is
			// disposed only after that, so the view struct outlives its window.
			this.frameProxy = null;
			if (this.appViewProxy != null)
			{
				this.appViewProxy.Destroy();
				this.appViewProxy.Dispose();
				this.appViewProxy = null;
			}
			if (this.viewProxy != null)
			{
				this.viewProxy.Dispose();
				this.viewProxy = null;
			}
		}
		/// <summary>
		/// 레이 아웃 변경시 호출됨.
		/// </summary>
		public void OnChangeLayout()
		{
			//레이아웃에 영향 뷰가 아닐 경우 아직까지 호출되지 않도록
			//설계되여 있음.
			if (this.viewProxy == null)
			{
				return;
			}
			this.viewProxy.OnChangeLayout();
		}
		/// <summary>
		/// HSL viewer 스크롤바가 필요한 경우 HSL Core에서 이 메소드를 호출함.
		/// </summary>
		/// <param name="viewScrollSite">스크롤바 제어용 인터페이스</param>
		public void SetViewScroll(IHslViewScrollSiteCli viewScrollSite)
		{
			if (viewProxy != null)
			{
				viewProxy.SetViewScroll(viewScrollSite);
			}
		}
		/// <summary>
		/// HSL viewer에서 눈금자가 필요한 경우 HSL Core에서 이 메소드를 호출함.
		/// </summary>
		/// <param name="rulerUpdate">눈금자 제어용 인터페이스</param>
		public void SetRulerUpdate(IHslRulerUpdateCli rulerUpdate)
		{
			if (viewProxy != null)
			{
				viewProxy.SetRulerUpdate(rulerUpdate);
			}
		}
		/// <summary>
		/// 스크롤바 제원 확인 메소드.
		/// </summary>
		/// <param name="bar">제원 확인 스크롤 바</param>
		/// <returns></returns>
		public bool IsSupportScroll(int bar)
		{
			return (viewProxy != null)? viewProxy.IsSupportScroll(bar): false;
		}
		/// <summary>
		/// 뷰 스크롤.
		/// </summary>
		/// <param name="bar">스크롤 할 바</param>
		/// <param name="commandType">스크롤 타입(상세 후일 결정</param>
		/// <param name="pos">스크롤 위치</param>
		public void OnScroll(int bar, int commandType, int pos)
		{
			if (viewProxy != null)
			{
				viewProxy.OnScroll(bar, commandType, pos);
			}
		}
		/// <summary>
		/// 윈도우 창 크기 변경 전에 호출됨.
		/// </summary>
		/// <param name="viewSize">변경될 창 크기</param>
		public void OnChangingSize(System.Windows.Size viewSize)
		{
			if (this.viewProxy == null)
			{
				return;
			}
			this.viewProxy.OnChangingSize(viewSize);
		}
		/// <summary>
		/// HSL viewer XML serialize.
		/// </summary>
		/// <param name="isSave">true:바이너리 파일에 저장, false:읽기</param>
		public void Serialize(bool isSave)
		{
			if (viewProxy != null)
			{
				viewProxy.Serialize(isSave);
			}
		}
		/// <summary>
		/// 윈도우틀 ActualWidth, ActualHeight 반환.
		/// </summary>
		/// <returns></returns>
		public System.Windows.Size GetSize()
		{
			return new System.Windows.Size(this.ActualWidth, this.ActualHeight);
		}
		/// <summary>
		/// 줌 모드 얻우기
		/// </summary>
		/// <returns>줌모드값</returns>
		public int GetZoomMode()
		{
			if (viewProxy == null)
			{
				return 0;
			}
			return viewProxy.GetZoomMode();
		}
		/// <summary>
		/// 줌모드 에 따른 줌값 체크하기
		/// </summary>
		/// <param name="zoom">줌값</param>
		/// <returns>맞으면 zoom의 값 틀리면 0</returns>
		public int GetZoomSize(int zoom)
		{
			if (viewProxy == null)
			{
				return 0;
			}
			return viewProxy.GetZoomSize(zoom);
		}
		/// <summary>
		/// 실제 계산되여지는 줌 확인.
		/// </summary>
		/// <returns>1.0:100% 줌</returns>
		public double GetZoom()
		{
			if (viewProxy == null)
			{
				return 1.0;
			}
			return viewProxy.GetZoom();
		}
		/// <summary>
		/// 형상을 꽉차게 봐일 줌값 확인.
		/// </summary>
		/// <param name="viewSize">계산할 형상 크기</param>
		/// <returns>계산된 줌량.1.0:100% 줌</returns>
		public double GetZoomFit(System.Windows.Size viewSize)
		{
			if (viewProxy == null)
			{
				return 1.0;
			}
			return viewProxy.GetZoomFit(viewSize);
		}
		/// <summary>
		/// 현재 형상의 위치 확인.
		/// </summary>
		/// <returns>현재 형상의 WinForm(LT), WPF(LT 및 RB)의 현재 위치</returns>
		public System.Windows.Point GetOffset()
		{
			if (viewProxy == null)
			{
				return new System.Windows.Point(0, 0);
			}
			return (System.Windows.Point)viewProxy.GetOffset();
		}
		/// <summary>
		/// 해당 Size에 넣었을때 Offset확인.
		/// </summary>
		/// <param name="viewSize">계산할 형상 크기</param>
		/// <param name="zoom">확인위한 줌량</param>
		/// <returns>계산된 좌표</returns>
		public System.Windows.Point GetOffset(System.Windows.Size viewSize, double zoom)
		{
			if (viewProxy == null)
			{
				return new System.Windows.Point(0, 0);
			}
			return (System.Windows.Point)viewProxy.GetOffset(viewSize, zoom);
		}
		/// <summary>
		/// 동영상 컨트롤러 파괴.
		/// </summary>
		/// <remarks>
		/// 슬라이드 열기, 새로 만들기 처리 전 반드시 호출하여 처리 1회만 호출됨
		/// </remarks>
		public void DestroyMediaController()
		{
			if (viewProxy != null)
			{
				viewProxy.DestroyMediaController();
			}
		}
		/// <summary>
		/// HSL viewer 갱신처리 메소드.
		/// </summary>
		public void InvalidateView()
		{
			if (viewProxy != null)
			{
				viewProxy.InvalidateView();
			}
		}
		/// <summary>
		/// 스킨 변경.
		/// </summary>
		/// <remarks>
		/// 일반파일 열기 IHsldIF::ProcessAppActivate(True) 호출하기 전에 처리됨, 1회만 호출
		/// </remarks>
		public void ChangedSkin()
		{
			if (viewProxy != null)
			{
				viewProxy.ChangedSkin();
			}
		}
		/// <summary>
		/// HSL viewer 파일 Drop 컨트롤 메소드.
		/// </summary>
		/// <param name="filePath">Drop된 파일 경로</param>
		/// <returns>true:처리됨, false:처리안됨</returns>
		public bool OnDropFile(string filePath)
		{
			if (viewProxy == null)
			{
				return false;
			}
			return viewProxy.OnDropFile(filePath);
		}
		/// <summary>
		/// 윈도우 이미지를 Alias Blend 처리된 이미지로 반환.
		/// </summary>
		/// <param name="margin">viewHost 컨트롤 좌우 상하 여백</param>
		/// <returns>처리된 이미지</returns>
		public BitmapSource GetWindowImage(System.Windows.Thickness margin)
		{
			//윈도우의 경우 망가지는 경우가 있다(추후 확인 필요)
			if (ActualWidth <= 1 || ActualHeight <= 1)
			{
				return null;
			}
			// The bitmap is made in device pixels for PrintWindow and then scaled back to the DIP
			// size when converted.
			double width = Talretec.Controls.CoordinateUtil.DipToPixel(this.ActualWidth);
			double height = Talretec.Controls.CoordinateUtil.DipToPixel(this.ActualHeight, false);
			Bitmap hslWindowImage = new Bitmap((int)width, (int)height);
			Graphics g = Graphics.FromImage(hslWindowImage);
			//윈도우 비트맵 생성
			NativeMethods.PrintWindow(this.Handle, g.GetHdc(), 0);

			// The HDC has to be released before the bitmap is used through GetHbitmap.
			g.ReleaseHdc();
			g.Flush();

			//윈도우 이미지 객체 생성
			IntPtr hBitmap = hslWindowImage.GetHbitmap();
			BitmapSource retBitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
											hBitmap,
											IntPtr.Zero,
											Int32Rect.Empty,
											BitmapSizeOptions.FromWidthAndHeight(
												(int)ActualWidth, (int)ActualHeight));
			//뷰 이미지를 관리하는 비트맵 핸들 파괴.
			NativeMethods.DeleteObject(hBitmap);
			retBitmapSource.Freeze();
			hslWindowImage.Dispose();
			hslWindowImage = null;
			return retBitmapSource;
		}
		/// <summary>
		/// 현재 활성화된 객체를 비활성화 시킴
		/// </summary>
		/// <returns></returns>
		public bool CloseActiveObject()
		{
			if (viewProxy == null)
			{
				return false;
			}
			return viewProxy.CloseActiveObject();
		}
		/// <summary>
		/// 윈도우 창 크기 변경 후에 호출됨.
		/// </summary>
		public void OnResizingStarted()
		{
			if (this.viewProxy == null)
			{
				return;
			}
			this.viewProxy.OnResizingStarted();
		}
		/// <summary>
		/// 윈도우 창 크기 변경 후에 호출됨.
		/// </summary>
		public void OnResizingCompleted()
		{
			if (this.viewProxy == null)
			{
				return;
			}
			this.viewProxy.OnResizingCompleted();
		}
		/// <summary>
		/// 편집 뷰모델 초기화
		/// </summary>
		/// <returns></returns>
		public void InitEditorViewModel()
		{
			if (this.viewProxy == null)
			{
				return;
			}
			this.viewProxy.InitEditorViewModel();
		}
		/// <summary>
		/// 현재 뷰로 포커스 설정
		/// </summary>
		public void SetFocusView()
		{
			this.Focus();
			if (NativeViewSetFocus != null)
			{//뷰 전환될 때 뷰탭에 포커스 잡도록
				NativeViewSetFocus(this);
			}
		}
		#endregion

		#region IHslViewSiteCli Members
		/// <summary>
		/// 스크린 변환.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="point">대상 좌표</param>
		/// <returns>변환된 좌표</returns>
		System.ValueType IHslViewSiteCli.ClientToScreen(System.ValueType point)
		{
			// The explicit interface member forwards to the public one, which returns the point
			// unchanged.
			return ClientToScreen(point);
		}
		/// <summary>
		/// 클라이언트 변환
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="point">대상 좌표</param>
		/// <returns>변환된 좌표</returns>
		public System.ValueType ClientToScreen(System.ValueType point)
		{
			return point;
		}
		/// <summary>
		/// 아이템(슬라이드) 크기 확인.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="pageIndex">크기를 확인할 슬라이드 번호</param>
		/// <returns>확인된 페이지 크기</returns>
		System.ValueType IHslViewSiteCli.GetItemSize(int pageIndex)
		{
			return GetItemSize(pageIndex);
		}
		/// <summary>
		/// 아이템(슬라이드) 크기 확인.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="pageIndex">크기를 확인할 슬라이드 번호</param>
		/// <returns>확인된 페이지 크기</returns>
		public System.ValueType GetItemSize(int pageIndex)
		{
			return new System.Windows.Size(0, 0);
		}
		/// <summary>
		/// 애니메이션 대화상자 갱신.
		/// </summary>
		public void UpdateAnimationDlg()
		{
			// The frame lookup returns null once DestroyView has cleared frameProxy, so this call
			// then does nothing.
			HslFrame _frame = HslApp.Instance.GetFrame(this.frameProxy);
			if(_frame == null)
			{
				return;
			}
			_frame.UpdateAnimationDlg();
		}
		/// <summary>
		/// 모드중인 대화상자 Close 처리
		/// </summary>
		public void CloseLastWorkingPopup()
		{
			HslFrame _frame = HslApp.Instance.GetFrame(this.frameProxy);
			if (_frame == null)
			{
				return;
			}
			_frame.CloseLastWorkingPopup();
		}
		/// <summary>
		/// 프레임에 대한 네이티브 특수 SPT 인터페이스 반환.
		/// </summary>
		/// <returns>SPT  인터페이스 포인터</returns>
		public IntPtr GetFrameSite()
		{
			if (this.frameProxy == null)
			{
				return IntPtr.Zero;
			}
			return this.frameProxy.GetFrameSite();
		}
		/// <summary>
		/// 네이티브 객체 핸들 확인.
		/// </summary>
		/// <returns>차트-TalretecOleView 객체</returns>
		public IntPtr GetTalretecOleView()
		{
			if (this.appViewProxy == null)
			{
				return IntPtr.Zero;
			}
			return this.appViewProxy.GetTalretecOleView();
		}
		/// <summary>
		/// 겹침 잠금 텍스트리스트 초기화
		/// </summary>
		public void ResetTranslateData()
		{
			if (this.frameProxy == null)
			{
				return;
			}
			this.frameProxy.ResetTranslateData();
		}
		#endregion
		#region IHslViewUpdateCli Members
		/// <summary>
		/// WPF WindowHost에 대한 갱신.
		/// </summary>
		/// <remarks>
		/// hsllib에서 이 메소드를 호출하여 윈도우 갱신됨.
		/// </remarks>
		/// <param name="state">갱신 타입</param>
		/// <param name="left">갱신할 영역 left</param>
		/// <param name="top">갱신할 영역 top</param>
		/// <param name="width">갱신할 영역 width</param>
		/// <param name="height">갱신할 영역 height</param>
		/// <param name="isErase">배경 삭제 여부</param>
		public void Update(	HslAppModule.ViewUpdateState state,
							int left, int top, int width, int height, bool isErase)
		{
			// Only CALLONERASE is acted on; the given rectangle is ignored and the whole view is
			// invalidated.
			if (ViewUpdateState.CALLONERASE == state)
			{
				NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, isErase);
			}
		}
		/// <summary>
		/// 새로 그리기 호출.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="isAsync">비동기 여부</param>
		/// <param name="isNotInvalidate">새로 그리지 처리 안할지 여부</param>
		public void UpdateResetPage(bool isAsync, bool isNotInvalidate)
		{
			if (!isNotInvalidate)
			{
				NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
			}
		}
		/// <summary>
		/// 새로 그리기 호출.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="isReDraw">redraw 여부</param>
		public void UpdateChangePage(bool isReDraw)
		{
			NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
		}
		/// <summary>
		/// 미리 보기 마법사에서 화면 갱신.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		public void UpdateLivePreview()
		{
			//미리보기 마법사에서 호출시 현재는 사용하지 않음.
		}
		/// <summary>
		/// 썸네일 화면에 대한 갱신.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="index">갱신할 슬라이드 번호</param>
		public void UpdateThumbnailPage(int index)
		{
		}
		/// <summary>
		/// 속성 변경 통보.
		/// </summary>
		/// <remarks>
		/// 속성변경에 따른 형상의 크기 결과 처리전에 전달됨
		/// 주로 뷰화면 다시 그리기가 필요한 속성 변경시 호출
		/// </remarks>
		/// <param name="type">형상 속성의 변경 타입</param>
		public void NotifyChangeProperty(int type)
		{
			NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
		}
		/// <summary>
		/// 속성 변경 통보.
		/// </summary>
		/// <remarks>
		/// 사용되지 않음.
		/// </remarks>
		/// <param name="id">형상의 고유 아이디</param>
		/// <param name="type">형상 속성의 변경 타입</param>
		/// <param name="isDirect">redraw 여부</param>
		public void NotifyChangePageProperty(string id, int type, bool isDirect)
		{
			NativeMethods.InvalidateRect(m_HslViewHandle, IntPtr.Zero, false);
		}
		/// <summary>
		/// 페이지 추가 알림
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">추가된 슬라이드의 고유 아이디</param>
		public void AddSlidePage(string id)
		{
			
		}
		/// <summary>
		/// 페이지 삽입 알림
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">추가된 슬라이드의 고유 아이디</param>
		/// <param name="index">추가 위치</param>
		public void InsertSlidePage(string id, int index)
		{
		}
		/// <summary>
		/// 페이지 교환 알림
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">교환할 슬라이드의 고유 아이디</param>
		/// <param name="index">교환 위치</param>
		public void SwapSlidePage(string id, int index)
		{
		}
		/// <summary>
		/// 페이지 삭제 알림
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">삭제할 슬라이드의 고유 아이디</param>
		public void RemoveSlidePage(string id)
		{
		}
		/// <summary>
		/// 슬라이드 마스터 추가
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">추가된 마스터의 아이디</param>
		public void AddSlideMaster(string id)
		{
		}
		/// <summary>
		/// 슬라이드 마스터 삽입
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">삽입될 마스터의 아이디</param>
		/// <param name="index">삽입 위치</param>
		public void InsertSlideMaster(string id, int index)
		{
		}
		/// <summary>
		/// 슬라이트 마스터 교환
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">교환될 마스터의 아이디</param>
		/// <param name="index">교환 위치</param>
		public void SwapSlideMaster(string id, int index)
		{
		}
		/// <summary>
		/// 슬라이드 마스터 삭제
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">삭제될 마스터의 아이디</param>
		public void RemoveSlideMaster(string id)
		{
		}
		/// <summary>
		/// 슬라이드 칼라 테마 추가
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">추가될 칼라 테마의 아이디</param>
		/// <param name="masterId">추가될 마스터의 아이디</param>
		public void AddSlideLayout(string id, string masterId)
		{
		}
		/// <summary>
		/// 슬라이드 칼라 테마 삽입
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">추가될 칼라 테마의 아이디</param>
		/// <param name="index">삽입 위치</param>
		/// <param name="masterId">마스터의 아이디</param>
		public void InsertSlideLayout(string id, int index, string masterId)
		{
		}
		/// <summary>
		/// 슬라이드 칼라 테마 삭제
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <param name="id">삭제될 칼라 테마의 아이디</param>
		/// <param name="masterId">마스터의 아이디</param>
		public void RemoveSlideLayout(string id, string masterId)
		{
		}
		/// <summary>
		/// 슬라이드 섹션 리스트 설정
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		/// <example>
		/// 섹션 생성자 리스트, 삭제후 재생성
		/// </example>
		public void SetSlideSections()
		{
		}
		/// <summary>
		/// 슬라이드 섹션 추가
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		public void AddSlideSection()
		{
		}
		/// <summary>
		/// 슬라이드 섹션 삽입
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		public void InsertSlideSection()
		{
		}
		/// <summary>
		/// 슬라이드 섹션 삭제
		/// </summary>
		/// <remarks>
		/// 사용되지 않음
		/// </remarks>
		public void RemoveSlideSection()
		{
		}
		/// <summary>
		/// 슬라이드 섹션 속성
		/// </summary>
		/// <remarks>
		/// hslframe에서 IHsldIF::ProcessRefresh(0)시 처리됨
		/// </remarks>
		/// <param name="id">변경될 구역 아이디</param>
		public void NotifySectionProperty(String id)
		{
		}
		#endregion
	}
}
