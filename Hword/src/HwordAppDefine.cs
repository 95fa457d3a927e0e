namespace Hword
{
    /// <summary>
    /// <para>한/글 App에서 사용하는 전역 상수들</para>
    /// </summary>
    public static class HwordAppDefine
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the value at run
        /// time instead of baking it in when they compile.
        /// </summary>
        public static readonly string ProductName = "hoffice";
        public static readonly string VersionName = "130";		//!< 버전.
        public static readonly string AppName = "HwordViewer";
        public static readonly bool IsViewer = true;
    }
}
