/*
 * Declares view-host calls for focus, item sizing, coordinate mapping, popups and native handles;
 * GetItemSize and ClientToScreen pass boxed value types that callers must cast to the concrete
 * struct.
 */
using System;
using System.Windows;

namespace HslAppModule
{
    // INTERFACE for BrineVo
    public interface IHslViewSiteCli
    {
        // on HslViewSite
        void SetFocusView();

        // on view
        System.ValueType GetItemSize(Int32 pageIndex);
        System.ValueType ClientToScreen (System.ValueType point);
        void UpdateAnimationDlg();
        void CloseLastWorkingPopup();
        IntPtr GetFrameSite();
        IntPtr GetTalretecOleView();
        void ResetTranslateData();
    }
}
