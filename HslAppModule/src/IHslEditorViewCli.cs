using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The fit-to-text control that the native editor view shows over a shape.
    /// </summary>
    public interface IHslEditorViewCli
    {
        void ShowFitToTextCtrl(System.Windows.Rect rect, double degree);
        void HideFitToTextCtrl();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsShowFitToTextCtrl();
    }
}
