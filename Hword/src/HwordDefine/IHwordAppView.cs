namespace HwordDefine
{
    using HwordAppModule;

    /// <summary>
    /// IHwordAppView
    /// </summary>
    public interface IHwordAppView
    {
        /// <summary>
        /// GetMarkerProxy
        /// </summary>
        HwordMarkerProxy GetMarkerProxy();

        /// <summary>
        /// GetViewProxy
        /// </summary>
        HwordViewProxy GetViewProxy();

        /// <summary>
        /// FocusViewHost
        /// </summary>
        void FocusViewHost();
    }
}
