using System;
using HwpEngineWrapper;

namespace HwpAppModule
{
    /// <summary>
    /// A document view of a frame as the app sees it: the main view of a tab (HwpAppViewProxy) or a
    /// view of the document compare (HwpFrameCompViewCli).
    /// </summary>
    public interface IHwpAppViewCli
    {
        IntPtr GetNativeAppView();
        HwpViewProxy GetHwpView();
        HwpMarker GetMarker();
        uint GetViewFlag();
        int GetContextID(int x, int y);
        void OnHScroll(int command, int pos);
        void OnVScroll(int command, int pos);
        void RefreshScrollBar();
        void UpdateRulerInfo();
    }
}
