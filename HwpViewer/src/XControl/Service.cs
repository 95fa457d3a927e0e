namespace Hwp.XControl
{
    /// <summary>
    /// Result items the app writes back for a service call (AppProxyImpl.Invoke).
    /// </summary>
    internal static class Service
    {
        public enum HwpResultParam
        {
            bSucceeded = 1,
        }
    }
}
