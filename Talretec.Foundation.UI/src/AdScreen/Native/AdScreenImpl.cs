/*
 * A WPF window that hosts the startup ad. It has a fixed size, never appears in the taskbar and
 * cannot be resized. The constructor places it manually at the centre of a given rectangle. The
 * native handle is cached in windowHandle; Dispose only clears that cache.
 */
using Talretec.Controls;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Talretec.AdScreen.Native
{
    /// <summary>
    /// Viewer 시작화면 광고 WPF 구현
    /// </summary>
    internal sealed class AdScreenImpl : Window, IDisposable
    {
        #region 속성
        private Engine Engine { get; set; }
        #endregion

        #region 필드
        /// <summary>
        /// The size is in WPF device-independent units, and the constructor's centring arithmetic
        /// uses it.
        /// </summary>
        readonly Size ScreenSize = new Size(307.0, 269.0);
        IntPtr windowHandle = IntPtr.Zero;
        #endregion

        /// <summary>
        /// 초기화 생성자
        /// </summary>
        /// <param name="engine"></param>
        public AdScreenImpl(Engine engine, Rect rect)
        {
            Engine = engine;
            this.Title = Engine.StringManager.GetString("IDS_AdScreenTitle", false);
            this.ShowInTaskbar = false;
            this.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            this.Width = ScreenSize.Width;
            this.Height = ScreenSize.Height;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            // Centring example: for rect (0, 0, 1920, 1040), Left = 0 + 960 − 153.5 = 806.5 and
            // Top = 0 + 520 − 134.5 = 385.5.
            this.Left = rect.Left + (rect.Width / 2) - (this.Width / 2);
            this.Top = rect.Top + (rect.Height / 2) - (this.Height / 2);
        }

        /// <summary>
        /// 메모리 반환 함수
        /// </summary>
        public void Dispose()
        {
            // This only resets the cached handle; it does not close the window.
            windowHandle = IntPtr.Zero;
        }

        /// <summary>
        /// 광고화면 넣기
        /// </summary>
        /// <param name="adView"></param>
        public void SetContent(Talretec.Controls.Panels.Linear adView)
        {
            // The window content is the panel's native WPF element, not the Linear wrapper itself.
            this.Content = adView.GetNativeImpl();
        }

        /// <summary>
        /// 윈도우 부모 지정
        /// </summary>
        public void UpdateOwner()
        {
            // With no current frame, the owner is left unchanged. The `as` cast gives null when
            // the frame's native object is not a Window.
            if (Engine.FrameSite.CurrentFrame != null)
            {
                this.Owner = Engine.FrameSite.CurrentFrame.GetNativeImpl() as Window;
            }
        }

        /// <summary>
        /// 윈도우 핸들 반환
        /// </summary>
        /// <param name="ensureHandle">핸들 생성여부</param>
        /// <returns></returns>
        public IntPtr GetHandle(bool ensureHandle = true)
        {
            // The handle is computed only while the cache is zero. Handle stays zero until the
            // window's HWND exists. EnsureHandle creates the HWND without showing the window. With
            // ensureHandle false, zero is returned, and a later call tries again.
            if (windowHandle == IntPtr.Zero)
            {
                windowHandle = (new WindowInteropHelper(this)).Handle;
                // The non-short-circuit `&` evaluates both operands, but with two bools the result
                // is the same as `&&`.
                if (windowHandle == IntPtr.Zero & ensureHandle)
                {
                    windowHandle = (new WindowInteropHelper(this)).EnsureHandle();
                }
            }

            return windowHandle;
        }
    }
}
