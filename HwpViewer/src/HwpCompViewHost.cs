/*
 * Hosts a native document view window inside WPF layout. The constructor has HwpFrameCompViewCli
 * create the native window under the frame window and attach the owner's rulers; BuildWindowCore
 * then hands that existing handle to HwndHost and starts listening to per-frame rendering. A
 * resize forwards the new size to the native view and raises a flag, and the next rendering tick
 * invalidates the window once and clears the flag. WndProc takes over mouse activation, wheel and
 * context menu messages, sending the wheel to HwpDocumentDiff when synchronized comparison
 * scrolling applies.
 */
using HwpAppModule;
using HwpEngineWrapper;
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows;
using Talretec.Controls.Native;
namespace Hwp
{
	/// <summary>
	/// Host control for drawing output using Win32 within a WPF application.
	/// </summary>
	public sealed class HwpCompViewHost : HwndHost
	{
		#region variables
		private bool disposed;
		/// <summary>
		/// Native handle returned by AppCompViewCli.Create; while it is zero the rendering tick
		/// never invalidates.
		/// </summary>
		IntPtr viewHandle = IntPtr.Zero;	// document 뷰윈도우
		/// <summary>
		/// Reused buffer for the cursor point of each WM_MOUSEWHEEL message.
		/// </summary>
		private POINT pt;
		#endregion

		#region Properties
		private HwpFrame Frame { get; set; }
		private HwpAppCompView AppCompView { get; set; }
		public HwpFrameCompViewCli AppCompViewCli { get; set; }
		/// <summary>
		/// Set by OnSizeChanged and cleared after one invalidate, so several resizes within one
		/// frame cause a single repaint.
		/// </summary>
		private bool IsNeedUpdate { get; set; }
		#endregion

		static HwpCompViewHost()
		{
			// Tab and Ctrl+Tab continue past this host to the next element, while directional
			// (arrow key) navigation is switched off for it.
			KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof(HwpCompViewHost),
				new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(HwpCompViewHost),
				new FrameworkPropertyMetadata(KeyboardNavigationMode.None));
			KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(HwpCompViewHost),
				new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
		}

		public HwpCompViewHost(HwpAppCompView appView, HwpFrame frame, HwpAppDocProxy doc, int type)
		{
			this.Frame = frame;
			this.AppCompView = appView;
			this.AppCompViewCli = new HwpFrameCompViewCli(doc);
			this.AppCompViewCli.SetViewSiteCli(appView);
			// The native window exists before WPF asks for it; BuildWindowCore only returns this
			// handle.
			this.viewHandle = this.AppCompViewCli.Create(frame.FrameProxy, frame.FrameWindow.GetWindowHandle(true), type);
			// HwpAppCompView creates its ruler hosts before this host, so both rulers are
			// available here; a missing ruler host would pass null.
			this.AppCompViewCli.SetRuler(appView.GetHorzRuler(), appView.GetVertRuler());
			this.SizeChanged += OnSizeChanged;
			this.IsNeedUpdate = false;

		}
		/// <summary>
		/// Event handlers are removed before the CLI view is disposed, because OnSizeChanged
		/// dereferences AppCompViewCli without a null check.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed == true)
				return;

			if (disposing == true)
			{
				this.UnregisterEvent();

				if (this.AppCompViewCli != null)
				{
					this.AppCompViewCli.Dispose();
					this.AppCompViewCli = null;
				}
			}

			base.Dispose(disposing);

			this.disposed = true;

		}
		private void UnregisterEvent()
		{
			this.SizeChanged -= OnSizeChanged;
			// CompositionTarget.Rendering is a static event, so without this removal the host
			// would stay referenced and be called every frame.
			System.Windows.Media.CompositionTarget.Rendering -= OnCompositionTargetRendering;
		}
		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			IsNeedUpdate = true;
			// The casts truncate device-independent sizes, e.g. 640.7 x 480.2 becomes 640 x 480.
			AppCompViewCli.OnResized((int)e.NewSize.Width, (int)e.NewSize.Height);
		}

		private void OnCompositionTargetRendering(object sender, EventArgs e)
		{
			if (this.viewHandle != IntPtr.Zero && this.IsNeedUpdate == true)
			{
				NativeMethods.InvalidateRect(this.viewHandle, IntPtr.Zero, false);
				this.IsNeedUpdate = false;
			}
		}

		/// <summary>
		/// hwndParent is not used; the rendering handler is attached here so invalidation starts
		/// only once the window is hosted.
		/// </summary>
		protected override HandleRef BuildWindowCore(HandleRef hwndParent)
		{
			System.Windows.Media.CompositionTarget.Rendering += OnCompositionTargetRendering;
			return new HandleRef(this, this.viewHandle);
		}
		/// <summary>
		/// Gaining keyboard focus makes this view the frame's active view and moves focus to the
		/// main view through the frame proxy.
		/// </summary>
		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			Frame.SetActiveView(AppCompView);
			Frame.FrameProxy.SetFocusMainView();
		}
		protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			switch (msg)
			{
				// A click on the native window gives this host WPF focus, which runs
				// OnGotKeyboardFocus.
				case (int)HwpMessage.WM_MOUSEACTIVATE:
					{
						this.Focus();
						handled = true;
						return IntPtr.Zero;
					}

				case (int)HwpMessage.WM_MOUSEWHEEL:
					{
						// WM_MOUSEWHEEL carries screen coordinates in lParam; the low word of
						// wParam holds the key-state flags tested against MK_CONTROL.
						pt.x = HwpFrameUtil.GET_X_LPARAM(lParam);
						pt.y = HwpFrameUtil.GET_Y_LPARAM(lParam);

						int nKey = HwpFrameUtil.LOWORD(wParam);

						// 철자검사 중 마우스 휠로 화면 확대하면, 화면이 갱신되지 않는 문제 수정
						// 활성화 되지는 않은 틀의 문서에 Scroll명령을 보냄
						if (Frame.FrameWindow.HitTestDocumentSpace(pt) || !HwpFrameUtil.PtInFrame(Frame, pt))
						{
							// Synchronized scrolling applies only with a diff manager, sync on,
							// views not merged and Ctrl not held; otherwise only this view gets
							// the wheel.
							HwpDocumentDiff docDiff = Frame.LayoutManager.DocDiff;
							if (docDiff != null && docDiff.IsSyncScrolling && !docDiff.IsMerged && (nKey & (int)HwpMessage.MK_CONTROL) == 0)
								docDiff.OnSyncMouseWheel(wParam, lParam);
							else
								this.AppCompViewCli.OnMouseWheel((int)HwpMessage.WM_MOUSEWHEEL, wParam, lParam);

							// Ctrl + 마우스 휠을 한 경우에는 Status Bar 의 확대/축소 인디게이터 갱신
							if ((nKey & (int)HwpMessage.MK_CONTROL) != 0)
								Frame.Update(4, default(Talretec.Controls.Views.FrameWindow.UpdatePriority));



							handled = true;
							return IntPtr.Zero;
						}
						// Wheel messages outside both tested areas go to the default handling.
						break;
					}
				case (int)HwpMessage.WM_CONTEXTMENU:
					this.AppCompViewCli.OnContextMenu(wParam, lParam);
					handled = true;
					return IntPtr.Zero;

			}
			return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
		}

		/// <summary>
		/// The handle is not destroyed here; it came from AppCompViewCli.Create rather than from
		/// this host.
		/// </summary>
		protected override void DestroyWindowCore(HandleRef hwnd)
		{
			// Ignore DestroyWindowCore(), 
		}

		/// <summary>
		/// 현 호스트가 보유한 HwpCompViewCli객체 반환
		/// </summary>
		/// <returns></returns>
		public HwpFrameCompViewCli GetNativeView()
		{
			// Returns null once the host has been disposed.
			return this.AppCompViewCli;
		}
		/// <summary>
		/// 세로 스크롤바 이벤트 발생시 호출
		/// </summary>
		/// <param name="command">스크롤바 이동 유형</param>
		/// <param name="pos">스크롤바 이동 위치</param>
		public void OnVScroll(int command, int pos)
		{
			if (this.AppCompViewCli != null)
				this.AppCompViewCli.OnVScroll(command, pos);
		}

		/// <summary>
		/// 가로 스크롤바 이벤트 발생시 호출
		/// </summary>
		/// <param name="command">스크롤바 이동 유형</param>
		/// <param name="pos">스크롤바 이동 위치</param>
		public void OnHScroll(int command, int pos)
		{
			if (this.AppCompViewCli != null)
				this.AppCompViewCli.OnHScroll(command, pos);
		}

		/// <summary>
		/// 새로운 주석 여부 확인
		/// </summary>
		/// <param name="newAppCompView">주석화면</param>
		/// <returns>True : 새 주석, False : 기존 주석</returns>
		public bool ChangeMemoListView(HwpAppCompView newAppCompView)
		{
			// Returns false after disposal, when no CLI view remains.
			if (this.AppCompViewCli != null)
				return this.AppCompViewCli.ChangeMemoListView(newAppCompView.AppCompViewCli);

			return false;
		}
		/// <summary>
		/// 현재 문서의 right view에서 mouseEvent를 발생합니다.
		/// </summary>
		public void OpenContextMenu()
		{
			if (this.AppCompViewCli != null)
			{
				// An lParam of -1 follows the Win32 form of a keyboard-invoked WM_CONTEXTMENU,
				// where no cursor position is given.
				this.AppCompViewCli.OnContextMenu(IntPtr.Zero, new IntPtr(-1));
			}
		}


	}
}
