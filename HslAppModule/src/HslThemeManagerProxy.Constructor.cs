namespace HslAppModule
{
    public partial class HslThemeManagerProxy
    {
        /// <summary>
        /// Creates a theme manager for the marker's document; this proxy owns it and destroys it
        /// when disposed.
        /// </summary>
        public unsafe HslThemeManagerProxy(HslMarker marker)
        {
            IHslMarker* native = (marker != null) ? marker.GetNativeMarker() : null;
            m_Native = Module1.CreateThemeManager(native);
            m_IsCreate = m_Native != null;
        }
    }
}
