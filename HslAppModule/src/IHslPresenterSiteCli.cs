using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The presenter window callbacks of the native presenter view.
    /// </summary>
    public interface IHslPresenterSiteCli
    {
        void ChangePage(int pageIndex);
        void UpdateTime();
        void UpdateControl(int width);
        void UpdateZoomControl();
        void SetFocusMainView();
    }
}
