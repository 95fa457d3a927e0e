using Hcl.Actor;
using Hcl.Updater;
using Talretec.Frame;
using Talretec.Office.Dlg;

namespace Hcl
{
    /// <summary>
    /// Frame engine of the dialog layer: Hcl commands (with their action ids from the command
    /// table), an office control engine, and the Hcl actor and updater factories. The app's
    /// HclFrameEngine derives from it and replaces the recent list and marker setter.
    /// </summary>
    public partial class HclDlgFrameEngine : FrameEngine
    {
        public HclDlgFrameEngine()
            : base(false)
        {
            CommandManager.CommandFactory = new HclCommandFactory();

            HclCommandManager commandManager = new HclCommandManager(this);
            CommandManager.AppCommandManager = commandManager;
            CommandManager.AppDRMManager = commandManager;

            ControlEngine = new OfficeDlgControlEngine(new OfficeFramework(), false, false, false, false, false);
        }

        public override FrameEngine Create()
        {
            return new HclDlgFrameEngine();
        }

        /// <summary>
        /// Sets up what the dialog layer needs on the control engine: the context menus, the
        /// recent store, the marker setter and the factories that find Hcl actors and updaters
        /// by command name.
        /// </summary>
        protected void InitHclDlgFrameEngine()
        {
            ControlEngine.ContextMenuManager = new HclContextMenuManager(ControlEngine);
            ControlEngine.RecentManager = new HclDlgRecentManager();
            ControlEngine.ActorManager.MarkerSetter = new HclDlgMarkerSetter();
            ControlEngine.ActorManager.ActorFactory = new HclActorFactory();
            ControlEngine.UpdaterManager.UpdaterFactory = new HclUpdaterFactory();
        }

        public virtual bool Init(string productName, string versionName, string appName)
        {
            return Init(productName, versionName, appName, null, null, null, null);
        }

        public virtual bool Init(string productName, string versionName, string appName, string uxXmlName)
        {
            return Init(productName, versionName, appName, uxXmlName, null, null, null);
        }

        public virtual bool Init(string productName, string versionName, string appName, string uxXmlName, string skinName)
        {
            return Init(productName, versionName, appName, uxXmlName, skinName, null, null);
        }

        public virtual bool Init(string productName, string versionName, string appName, string uxXmlName,
            string skinName, string cultureName)
        {
            return Init(productName, versionName, appName, uxXmlName, skinName, cultureName, null);
        }

        /// <summary>
        /// After the base start, the office widget loaders (clipboard, font and search combos,
        /// dictionary) and the office context menus are registered.
        /// </summary>
        public override bool Init(string productName, string versionName, string appName, string uxXmlName = null,
            string skinName = null, string cultureName = null, string helpMainUrl = null)
        {
            if (!base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl))
            {
                return false;
            }

            ControlEngine.ContextMenuManager.RegisterFactory(new Talretec.Office.Controls.Manager.ContextMenuFactory(ControlEngine));
            Talretec.Office.Controls.LoaderRegister.Register(this);
            return true;
        }
    }
}
