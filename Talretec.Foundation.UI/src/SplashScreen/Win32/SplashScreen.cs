/*
 * Drives a native splash window through a handle from NativeSplashScreen. The constructor creates
 * the window centred on the working rectangle. Show, Hide and ChangeSplashImage act only while the
 * handle is non-zero, and Close merely hides the window. The handle is released by Destory, which
 * runs from the finalizer.
 */
using Talretec.SplashScreen.Win32;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.SplashScreen.Win32
{
    public sealed class SplashScreen
    {
        private IntPtr m_Splash = IntPtr.Zero;
        private string splashUri;

        private int centerX = -1;
        private int centerY = -1;


        public SplashScreen(string bgImagePath, Rect workingRect)
        {
            splashUri = bgImagePath;
            // The int cast truncates the centre point. For example, Left 0 with Width 1366 gives
            // 683, and Left 10.5 with Width 3 gives 12.
            centerX = (int)(workingRect.Left + workingRect.Width / 2);
            centerY = (int)(workingRect.Top + workingRect.Height / 2);            

            m_Splash = NativeSplashScreen.Create(bgImagePath, centerX, centerY);
        }

        ~SplashScreen()
        {
            Destory();
        }

        public void Show()
        {
            if (m_Splash != IntPtr.Zero)
            {
                NativeSplashScreen.Show(m_Splash);
            }
        }

        public void Hide()
        {
            if (m_Splash != IntPtr.Zero)
            {
                NativeSplashScreen.Hide(m_Splash);
            }
        }

        public void Close()
        {
            Hide();
        }

        public void ChangeSplashImage()
        {
            if (m_Splash != IntPtr.Zero)
            {
                // The stored path and centre are passed again, so the image is reapplied at the
                // original position.
                NativeSplashScreen.SetBackImage(m_Splash, splashUri, centerX, centerY);
            }
        }

        private void Destory()
        {
            if (m_Splash != IntPtr.Zero)
            {
                NativeSplashScreen.Destory(m_Splash);
                // Zeroing the handle makes a second Destory call do nothing and keeps the other
                // members from using a destroyed handle.
                m_Splash = IntPtr.Zero;
            }
        }
    }
}
