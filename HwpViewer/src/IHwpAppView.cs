using HwpAppModule;

namespace Hwp
{
    /// <summary>
    /// A document view of a frame tab: the plain view (HwpAppView) or a compare view
    /// (HwpAppCompView). GetNative gives the engine view behind it.
    /// </summary>
    public interface IHwpAppView
    {
        IHwpAppViewCli GetNative();
        System.Windows.Input.Cursor Cursor { get; set; }
        HwpAppDocProxy GetDocument();
        HwpFrame GetFrame();
        HwpRulerCli GetHorzRuler();
        HwpRulerCli GetVertRuler();
        void FocusViewHost(bool force = false);
        bool IsRulerVisible(Hwp.Dlg.HwpDef.Orientation orient);
        void SetVisibleRuler(Hwp.Dlg.HwpDef.Orientation orientation, bool visible);
        void GetScrollInfo(int bar, HwpEngineWrapper.ScrollInfo scInfo);
        void SetScrollInfo(int bar, HwpEngineWrapper.ScrollInfo scInfo);
        void OnHScroll(int command, int pos);
        void OnVScroll(int command, int pos);
        void OnIdle();
        bool ProcessShortCut(int key);
        uint GetZoomType();
        bool IsValid();
        void OpenContextMenu();
    }
}
