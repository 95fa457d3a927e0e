/*
 * Dialog control engine for the Hwp side that also holds one process-wide XDialogManager. Either
 * Create method disposes the current manager before building a new one, and every engine instance
 * reads that same static through its property.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using HwpDialogModule;

namespace Hwp.Dlg
{
    public class HwpControlEngine : Talretec.Office.Dlg.OfficeDlgControlEngine
    {
        public HwpControlEngine(HwpDlgBaseOfficeFramework officeFramework, bool isActiveXMode = false) :
            base(officeFramework, false, false, false, isActiveXMode, false)
        {
        }

        public XDialogManager XDialogManager
        {
            get
            {
                return s_XDialogManager;
            }
        }

        /// <summary>
        /// Shared by all engine instances. It is null until a Create call, and null again after
        /// ReleaseXDialogManager.
        /// </summary>
        static XDialogManager s_XDialogManager = null;
        public static void CreateXDialogManager(HwpControlEngine engine)
        {
            ReleaseXDialogManager();

            s_XDialogManager = new XDialogManager(engine);
        }

        public static void CreateXDialogManager(HwpXControlManager manager, HwpControlEngine engine)
        {
            ReleaseXDialogManager();

            s_XDialogManager = new XDialogManager(manager, engine);
        }

        /// <summary>
        /// Does nothing when no manager exists, so it can be called more than once.
        /// </summary>
        public static void ReleaseXDialogManager()
        {
            if (s_XDialogManager != null)
            {
                s_XDialogManager.Dispose();
                s_XDialogManager = null;
            }
        }
    }
}
