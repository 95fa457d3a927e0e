using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;

namespace Hcl
{
    /// <summary>
    /// The dialog layer's view of the running app: the frame engine and its managers, the app
    /// property store, and the getters through which dialogs and actors reach the current
    /// document (marker) and the open workbooks without knowing the app's frames.
    /// </summary>
    public sealed class HclDlgApp
    {
        private static HclDlgApp s_Instance = null;

        private HclDlgApp()
        {
            AppProperty = new HclAppProperty();
        }

        /// <summary>
        /// Created on first use; the app sets FrameEngine and the getters before any frame exists.
        /// </summary>
        public static HclDlgApp Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HclDlgApp();
                }
                return s_Instance;
            }
        }

        public FrameEngine FrameEngine { get; set; }

        public HclAppProperty AppProperty { get; private set; }

        public ICurrentMakerGetter CurrentMakerGetter { get; set; }

        public IDocumentsManager DocumentsManager { get; set; }

        /// <summary>
        /// When set, the recent files and the app's registry section are removed at exit
        /// (option ClearAppRegistry).
        /// </summary>
        public bool isClearAppRegistry
        {
            get
            {
                return ControlEngine != null && ControlEngine.Framework != null && ControlEngine.Framework.IsOption("ClearAppRegistry");
            }
        }

        /// <summary>
        /// The marker of the current document; null without a getter or without a document.
        /// </summary>
        public static HclMarker CurrentMarker
        {
            get
            {
                ICurrentMakerGetter getter = Instance.CurrentMakerGetter;
                return getter != null ? getter.GetCurrentMarker() : null;
            }
        }

        public static Engine ControlEngine
        {
            get { return Instance.FrameEngine != null ? Instance.FrameEngine.ControlEngine : null; }
        }

        public static FrameManager FrameManager
        {
            get { return Instance.FrameEngine.FrameManager; }
        }

        public static CommandManager CommandManager
        {
            get { return Instance.FrameEngine.CommandManager; }
        }

        public static UxXmlLoader UxXmlLoader
        {
            get { return Instance.FrameEngine.UxXmlLoader; }
        }

        public static DataSourceManager DataSourceManager
        {
            get { return Instance.FrameEngine.DataSourceManager; }
        }

        public static OfficeFramework Framework
        {
            get { return ControlEngine.Framework as OfficeFramework; }
        }

        public static ActorManager ActorManager
        {
            get { return ControlEngine.ActorManager; }
        }

        public static ContextMenuManager ContextMenuManager
        {
            get { return ControlEngine.ContextMenuManager; }
        }

        public static StringManager StringManager
        {
            get { return ControlEngine.StringManager; }
        }

        public static PathManager PathManager
        {
            get { return ControlEngine.PathManager; }
        }

        public static ImageManager ImageManager
        {
            get { return ControlEngine.ImageManager; }
        }

        public static SkinManager SkinManager
        {
            get { return ControlEngine.SkinManager; }
        }

        public static RecentManager RecentManager
        {
            get { return ControlEngine.RecentManager; }
        }

        /// <summary>
        /// Builds the parameter dialog named in the command table for the given document; null
        /// when no dialog class has that name. An Hcl dialog gets the marker it works on.
        /// </summary>
        public static ParameterSetDlg CreateDlg(string dlgName, HclMarker marker)
        {
            if (string.IsNullOrEmpty(dlgName))
            {
                return null;
            }

            ParameterSetDlg dlg = new DlgFactory(ControlEngine).Create(dlgName);
            HclParameterSetDlg hclDlg = dlg as HclParameterSetDlg;
            if (hclDlg != null)
            {
                hclDlg.Marker = marker;
            }
            return dlg;
        }
    }
}
