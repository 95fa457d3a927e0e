namespace HwordAppModule
{
    /// <summary>
    /// A view of the app as the engine and the frame reach it.
    /// </summary>
    public interface IHwordAppViewSiteProxy
    {
        HwordViewProxy GetViewProxy();
        HwordMarkerProxy GetMarkerProxy();
        void FocusViewHost();
        void SetScrollInfo(int bar, ScrollInfo scInfo);
    }
}
