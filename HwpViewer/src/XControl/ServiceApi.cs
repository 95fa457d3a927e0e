namespace Hwp.XControl
{
    /// <summary>
    /// Argument items of the service calls the engine's dialogs make on the app (AppProxyImpl.Invoke).
    /// </summary>
    internal static class ServiceApi
    {
        /// <summary>
        /// SelectToolBoxTab: which tool box tab gets the focus.
        /// </summary>
        public enum SelectToolboxArg
        {
            ToolBoxServiceFocusType = 1,
        }
    }
}
