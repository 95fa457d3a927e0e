/*
 * Embeds the native HWP view window for the active document in WPF through HwndHost.
 * BuildWindowCore creates the view proxy, records its window handle and subscribes to WPF
 * rendering. On each rendering pass, the owning DistanceView's IsNeedUpdate flag triggers a
 * repaint and reposition, and size changes do the same at once. WndProc turns Ctrl+wheel into zoom
 * steps and a plain wheel into scrolling, swallows background erasing, and may close a popup on
 * focus loss. DestroyWindowCore destroys the view and removes both event handlers.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BriraTor;
using HwpEngineWrapper;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Hwp
{
    public sealed class HwpDistanceViewHost : HwndHost, IEventLocker
    {
        #region Properties
        private DistanceView DistanceView { get; set; }

        public HwpFrame Frame { get; set; }

        public HwpViewProxy ViewProxy
        {
            get { return viewProxy; }
        }

        #region IEventLocker 멤버

        public bool IsEventLock { get; set; }

        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// These match the Win32 scroll-bar ids, message ids, Ctrl key-state flag and standard
        /// wheel notch size.
        /// </summary>
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        private const int WM_KILLFOCUS = 0x0008;
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int MK_CONTROL = 0x0008;
        private const int WHEEL_DELTA = 120;

        private HwpViewProxy viewProxy;
        /// <summary>
        /// Set by CreateHwpView; if creation fails it stays IntPtr.Zero, and BuildWindowCore
        /// returns that handle.
        /// </summary>
        IntPtr viewHandle = IntPtr.Zero;
        /// <summary>
        /// Signed running total of Ctrl+wheel deltas, cleared after each zoom step.
        /// </summary>
        private short zoom;
        /// <summary>
        /// Scratch values passed by ref to GetClientRect and ScreenToClient for each wheel message.
        /// </summary>
        private RECT rect;
        private POINT pt;
        #endregion

        #region Constructors
        public HwpDistanceViewHost(DistanceView distanceView)
            : base()
        {
            this.DistanceView = distanceView;
            this.SizeChanged += OnSizeChanged;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Invalidates the whole client area without erasing, and UpdateWindow paints it at once.
        /// UpdateWindowPos then moves the native window to match the new layout slot.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            NativeMethods.InvalidateRect(viewHandle, IntPtr.Zero, false);
            NativeMethods.UpdateWindow(viewHandle);
            UpdateWindowPos();
        }

        public void OnVScroll(int command, int pos)
        {
            viewProxy.OnScroll(SB_VERT, command, pos);
        }

        public void OnHScroll(int command, int pos)
        {
            viewProxy.OnScroll(SB_HORZ, command, pos);
        }

        #endregion

        #region Override

        /// <summary>
        /// Returns null if there is no active document or if the view cannot be created. Otherwise
        /// the view gets the owner's site and the frame proxy, then one property set with the view
        /// flags, where the master-page bit is added only when the owner was built with
        /// isMasterPage. The property set is disposed once it has been applied.
        /// </summary>
        private HwpViewProxy CreateHwpView(IntPtr hwndParent)
        {
            HwpDocProxy docProxy = Frame.LayoutManager.ActiveAppDocProxy.GetHwpDocument();
            if (docProxy == null)
            {
                return null;
            }

            HwpViewProxy newHwpViewProxy = docProxy.GetViewCon().CreateViewExtra(hwndParent, 1);
            if (newHwpViewProxy == null)
            {
                return null;
            }

            viewHandle = newHwpViewProxy.GetWindowHandle();
            newHwpViewProxy.SetViewSiteCli(DistanceView.ViewSiteCli);
            newHwpViewProxy.SetFrameProxy((IHwpFrameProxy)Frame.FrameProxy);

            int dwFlags = 576;

            TalretecParameterSet viewProp = new TalretecParameterSet(516);
            viewProp.SetUInt(16385, 9, 5);
            viewProp.SetUInt(16386, 9, 15);
            if (DistanceView.IsMasterPage)
            {
                dwFlags |= 1024;   // 마스터페이지
            }
            viewProp.SetUInt(16384, 9, dwFlags);
            newHwpViewProxy.SetProperties(viewProp);
            viewProp.Dispose();
            viewProp = null;
            return newHwpViewProxy;
        }

        /// <summary>
        /// WPF calls this when the host gets a parent window. The rendering handler stays
        /// subscribed until DestroyWindowCore removes it.
        /// </summary>
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            viewProxy = CreateHwpView(hwndParent.Handle);

            CompositionTarget.Rendering += CompositionTarget_Rendering;

            return new HandleRef(this, viewHandle);
        }

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (this.DistanceView != null)
            {
                if (DistanceView.IsNeedUpdate)
                {
                    NativeMethods.InvalidateRect(viewHandle, IntPtr.Zero, false);
                    NativeMethods.UpdateWindow(viewHandle);
                    UpdateWindowPos();
                    DistanceView.IsNeedUpdate = false;
                }
            }
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // @ HwpView를 포함하고 있는 Window에서 Wheel 메시지를 intercept하여 포지션 조정
            if (msg == WM_MOUSEWHEEL)
            {
                // Wheel coordinates in lParam are screen coordinates, so they are converted to
                // client coordinates before the hit test against the client rectangle.
                NativeMethods.GetClientRect(hwnd, ref rect);

                pt.x = HwpFrameUtil.GET_X_LPARAM(lParam);
                pt.y = HwpFrameUtil.GET_Y_LPARAM(lParam);
                NativeMethods.ScreenToClient(hwnd, ref pt);

                if (HwpFrameUtil.PtInRect(rect, pt))
                {
                    // The low word holds the key-state flags and the high word the signed wheel
                    // delta.
                    short fwKeys = HwpFrameUtil.LOWORD(wParam);
                    short delta = HwpFrameUtil.HIWORD(wParam);

                    if ((fwKeys & MK_CONTROL) != 0)
                    {
                        // Deltas in the same direction add up; a change of direction, or a zero
                        // total, restarts the total from this delta. Example: three
                        // high-resolution steps of 40 reach 120 and give one zoom step, while a
                        // -40 after +80 resets the total to -40. A negative delta zooms out.
                        if (zoom * delta > 0)
                        {
                            zoom += delta;
                        }
                        else
                        {
                            zoom = delta;
                        }

                        if (Math.Abs(zoom) >= WHEEL_DELTA)
                        {
                            ModifyZoomRatio(delta < 0 ? true : false);
                            zoom = 0;
                        }
                    }
                    else
                    {
                        // Scrolls by the negated delta, so a +120 notch calls OnScrollBy(0, -120,
                        // true).
                        viewProxy.OnScrollBy(0, -HwpFrameUtil.HIWORD(wParam), true);
                    }

                    handled = true;
                    return IntPtr.Zero;
                }
                else
                {
                    // For a wheel outside this view, the frame's active view host is told
                    // FocusViewHost(false), and the message still goes on to the base WndProc.
                    Frame.ActiveView.FocusViewHost(false);
                }
            }
            else if (msg == WM_ERASEBKGND)
            {
                // Marked handled, so the default background erase does not run before the native
                // view paints.
                handled = true;
                return IntPtr.Zero;
            }
            else if (msg == WM_KILLFOCUS)
            {
                // wParam is the window that gains focus. When it is null and the frame window is
                // inactive, the frame's popup view is deactivated.
                if (wParam == IntPtr.Zero && Frame != null && Frame.FrameWindow != null)
                {
                    if (!Frame.FrameWindow.IsActive)
                    {
                        Frame.FrameWindow.DeactivatePopupView();
                    }
                }
            }

            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        /// <summary>
        /// Steps the zoom value read from the view by 2 and clamps it to 10–20; 19 + 2 gives 20 and
        /// 11 − 2 gives 10. If the properties cannot be read, the property set is disposed and
        /// nothing changes.
        /// </summary>
        private void ModifyZoomRatio(bool shrink)
        {
            TalretecParameterSet viewProp = new TalretecParameterSet(516);
            if (!viewProxy.GetProperties(viewProp))
            {
                viewProp.Dispose();
                viewProp = null;
                return;
            }

            int nZoom = viewProp.GetUInt(16386);
            if (shrink)
            {
                nZoom -= 2;
            }
            else
            {
                nZoom += 2;
            }

            nZoom = Math.Max(nZoom, 10);
            nZoom = Math.Min(nZoom, 20);

            viewProp.SetUInt(16386, 7, nZoom);
            viewProxy.SetProperties(viewProp);
            viewProp.Dispose();
            viewProp = null;
        }
        /// <summary>
        /// The view is destroyed first; then both handlers are removed, so the rendering pass no
        /// longer polls a released view.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyView();
            this.SizeChanged -= OnSizeChanged;
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }

        /// <summary>
        /// The native window is destroyed only if its handle is still a window; the proxy is then
        /// released, disposed and cleared. Does nothing when no view exists.
        /// </summary>
        private void DestroyView()
        {
            if (viewProxy != null)
            {
                if (NativeMethods.IsWindow(viewProxy.GetWindowHandle()))
                {
                    NativeMethods.DestroyWindow(viewProxy.GetWindowHandle());
                }

                viewProxy.Release();
                viewProxy.Dispose();
                viewProxy = null;
                Frame = null;
            }
        }

        /// <summary>
        /// Ignored when there is no view or when the new parent handle is zero.
        /// </summary>
        public void SetParentHandle(IntPtr hWnd)
        {
            if (viewProxy != null && hWnd != IntPtr.Zero)
            {
                NativeMethods.SetParent(viewProxy.GetWindowHandle(), hWnd);
            }
        }
        #endregion
    }
}
