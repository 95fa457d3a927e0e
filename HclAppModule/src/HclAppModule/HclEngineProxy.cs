using System;

namespace HclAppModule
{
    /// <summary>
    /// The engine of the app: its visibility, its property store and the function parameter
    /// dialog it shows while a formula is edited.
    /// </summary>
    public class HclEngineProxy
    {
        private static HclEngineProxy s_instance = null;
        private HclAppPropertyProxy m_AppProperty;

        private HclEngineProxy()
        {
        }

        public static HclEngineProxy GetInstance()
        {
            if (s_instance == null)
            {
                s_instance = new HclEngineProxy();
            }
            return s_instance;
        }

        public unsafe bool IsAppVisible()
        {
            return Module1.HclIsAppVisible(Module1.HclGetApp());
        }

        public HclAppPropertyProxy GetAppProperty()
        {
            if (m_AppProperty == null)
            {
                m_AppProperty = new HclAppPropertyProxy();
            }
            return m_AppProperty;
        }

        /// <summary>The open function parameter dialog; null when none is open.</summary>
        public unsafe HclFuncParamDlgProxy GetFuncParamDlg()
        {
            CHclFuncParamDlg* dlg = Module1.HclGetFuncParamDlg(Module1.HclGetApp());
            return dlg != null ? new HclFuncParamDlgProxy(dlg) : null;
        }
    }
}
