namespace HslAppModule
{
    public partial class HslTextFontHelper
    {
        /// <summary>Frees the native font helper; the pointer is cleared, so a second call does nothing.</summary>
        private unsafe void ReleaseNativeFontHelper()
        {
            CHslTextFontHelper* native = this.m_NativeTextFontHelper;
            if (native != null)
            {
                Delete.Call((byte*)native);
                this.m_NativeTextFontHelper = null;
            }
        }
    }
}
