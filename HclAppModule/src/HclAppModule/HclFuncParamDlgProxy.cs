namespace HclAppModule
{
    /// <summary>
    /// The engine's function parameter dialog, which follows the formula being edited.
    /// </summary>
    public class HclFuncParamDlgProxy
    {
        unsafe CHclFuncParamDlg* m_Native;

        public unsafe HclFuncParamDlgProxy(CHclFuncParamDlg* native)
        {
            m_Native = native;
        }

        /// <summary>Reads the edited formula again.</summary>
        public unsafe void UpdateDialog()
        {
            if (m_Native != null)
                m_Native->UpdateDialog();
        }
    }
}
