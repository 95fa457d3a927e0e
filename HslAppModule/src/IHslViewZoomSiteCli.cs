using System.Windows;

namespace HslAppModule
{
    // INTERFACE for BrineVo
    public interface IHslViewZoomSiteCli
    {
        // on HslViewZoomSite
        float GetZoom();
        /// <summary>
        /// The zoom is a float ratio; GetZoomSize turns it into a pixel size.
        /// </summary>
        float GetFitZoom();

        // on HslView
        void SetRatioZoom(float zoom);

        // on HslOctaveCtrl, HslPenCtrl
        Size GetZoomSize(float zoom);
    }
}
