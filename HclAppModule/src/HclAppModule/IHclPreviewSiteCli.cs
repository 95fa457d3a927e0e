using System.Windows.Controls.Primitives;

namespace HclAppModule
{
    /// <summary>
    /// The managed host of the print preview, called back by the native preview view.
    /// </summary>
    public interface IHclPreviewSiteCli
    {
        void SetFocus();
        void SetViewScroll(IHclViewScrollSiteCli viewScroll);
        void OnScroll(bool isVert, int pos, ScrollEventType type);
    }
}
