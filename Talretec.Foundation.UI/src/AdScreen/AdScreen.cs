/*
 * Builds a startup ad window for a viewer application and shows it modally. The constructor reads
 * the saved frame position for this app and version and turns it into a working rectangle. It then
 * creates the AdScreenImpl window centred on that rectangle and picks an ad type from the
 * lower-cased application name. Finally it builds a WebViewAD inside a Linear panel and makes that
 * panel the window content. ShowDialog sets the window's owner to the current frame and then shows
 * it. Dispose releases the window, the view and the panel.
 */
using Talretec.AdScreen.Native;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using static Talretec.Controls.Widgets.WebViewADUtil;

namespace Talretec.AdScreen
{
    /// <summary>
    /// Viewer 시작화면 광고
    /// </summary>
    public sealed class AdScreen : IDisposable
    {
        #region 필드
        AdScreenImpl adScreenImpl;
        Talretec.Controls.Panels.Linear adViewPanel;
        WebViewAD adView;
        #endregion

        /// <summary>
        /// 초기화 생성자
        /// </summary>
        /// <param name="engine"></param>
        public AdScreen(Engine engine)
        {
            Size size = default(Size);
            Point point = default(Point);
            Rect mainRect = default(Rect);

            // GetFramePositionInfo fills point and size through ref and returns whether a saved
            // position exists. If none exists, mainRect stays the all-zero default Rect.
            if( Talretec.Controls.Manager.RecentManager.GetFramePositionInfo(engine.PathManager.AppName, engine.PathManager.VersionName, ref point, ref size) )
            {
                mainRect = new Rect(point, size);
            }
            
            Rect workingArea = CoordinateUtil.GetWorkingRect(mainRect);
            
            this.adScreenImpl = new AdScreenImpl(engine, workingArea);

            // Any name that matches none of the four branches leaves AdType.None. The match uses
            // the lower-cased name, so "HwpViewer" and "hwpviewer" both select AdScreenHwpViewer.
            AdType adType = AdType.None;
            string adViewPanelName = String.Format("IDC_AdScreen_{0}_{1}", engine.PathManager.AppName, engine.PathManager.VersionName);
            string temp = engine.PathManager.AppName.ToLower();
            if (temp == "hwpviewer")
            {
                adType = AdType.AdScreenHwpViewer;
            }
            else if (temp == "hwordviewer")
            {
                adType = AdType.AdScreenHwordViewer;
            }
            else if (temp == "hcellviewer")
            {
                adType = AdType.AdScreenHcellViewer;
            }
            else if (temp == "hshowviewer")
            {
                adType = AdType.AdScreenMelvanorViewer;
            }

            adViewPanel = Talretec.Controls.Panels.Linear.Create(engine);
            // GetWindowHandle must run after adScreenImpl is assigned, because it forces the
            // native window handle into existence before the window is shown. The view takes the
            // window's fixed 307×269 size and the lower-cased app name.
            adView = WebViewAD.Create(engine, adViewPanelName, adViewPanel, adScreenImpl.Width, adScreenImpl.Height, engine.PathManager.GetAdUrl(adType, temp), GetWindowHandle());
            // If Create returns null, no content is set and the dialog shows only its white
            // background.
            if (adView != null) 
            {
                adScreenImpl.SetContent(adViewPanel);
            }            

        }

        /// <summary>
        /// 메모리 반환 함수
        /// </summary>
        public void Dispose()
        {
            // Each member is set to null after disposal, so a second Dispose call does nothing.
            if (adScreenImpl  != null)
            {
                adScreenImpl.Dispose();
                adScreenImpl = null;
            }

            if( adView != null )
            {
                adView.Dispose();
                adView = null;
            }

            if( adViewPanel != null )
            {
                adViewPanel.Dispose();
                adViewPanel = null;
            }
        }

        /// <summary>
        /// 화면 보여주기
        /// </summary>
        public void ShowDialog()
        {
            // Any exception from assigning the owner or showing the dialog is swallowed, so a
            // failed ad never reaches the caller. ShowDialog blocks until the window closes.
            try
            {
                adScreenImpl.UpdateOwner();
                adScreenImpl.ShowDialog();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// 윈도우 핸들 반환
        /// </summary>
        /// <param name="ensureHandle">핸들 생성여부</param>
        /// <returns></returns>
        public IntPtr GetWindowHandle(bool ensureHandle = true)
        {
            return this.adScreenImpl.GetHandle(ensureHandle);
        }
    }
}
