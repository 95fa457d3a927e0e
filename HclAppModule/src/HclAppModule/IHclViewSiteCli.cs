namespace HclAppModule
{
    /// <summary>
    /// The managed host of a sheet view, called back by the native view.
    /// </summary>
    public interface IHclViewSiteCli
    {
        void ChangeColorSkin();
        void SetFocus();
        void SetViewScroll(IHclViewScrollSiteCli viewScroll);
        void OnScroll(bool verticalOrientation, int commandType, int pos);
        int GetColHeaderWidth();
    }
}
