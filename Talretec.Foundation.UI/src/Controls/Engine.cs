using System;
using Talretec.Controls.Manager;

namespace Talretec.Controls
{
    /// <summary>
    /// The control engine: holds the managers every widget, view and app reaches through it.
    /// FrameEngine creates it, gives it the frame site and calls Init; an app may derive from it
    /// and set its own Framework or RecentManager in its constructor.
    /// </summary>
    public class Engine : IDisposable
    {
        private bool disposed;

        /// <summary>
        /// The flags say which replaceable parts get their default here; a derived engine may
        /// leave them off and set its own. activeXMode is set when the engine runs inside a host
        /// window (Owner) instead of its own frame.
        /// </summary>
        public Engine(bool createFramework = true, bool createRecentManager = true, bool createOfficeAIManager = true, bool createLogManager = true, bool activeXMode = false)
        {
            this.ActiveXMode = activeXMode;
            this.DefaultUnit = UnitType.Point;

            this.PathManager = new PathManager();
            this.StringManager = new StringManager(this);
            this.SkinManager = new SkinManager(this);
            this.ImageManager = new ImageManager(this);
            this.ActorManager = new ActorManager(this);
            this.UpdaterManager = new UpdaterManager(this);
            this.ContextMenuManager = new ContextMenuManager(this);
            this.DlgManager = new DlgManager(this);
            this.SmartTagManager = new SmartTagManager(this);
            this.WebViewPopupManager = new WebViewPopupManager(this);
            this.CompatManager = new CompatManager(this);
            this.FloatingPopupManager = new FloatingPopupManager(this);
            this.VfsManager = new VfsManager(this);
            this.AIEditViewButtonManager = new AIEditViewButtonManager(this);

            if (createFramework)
                this.Framework = new Framework();
            if (createRecentManager)
                this.RecentManager = new RecentManager();
            if (createOfficeAIManager)
                this.OfficeAIManager = new AIManager(this);
            if (createLogManager)
                this.LogManager = new LogManager(this);
        }

        public FrameSite FrameSite { get; private set; }

        public Framework Framework { get; set; }

        public PathManager PathManager { get; private set; }

        public StringManager StringManager { get; private set; }

        public SkinManager SkinManager { get; private set; }

        public RecentManager RecentManager { get; set; }

        public ImageManager ImageManager { get; private set; }

        public ActorManager ActorManager { get; private set; }

        public UpdaterManager UpdaterManager { get; private set; }

        public ContextMenuManager ContextMenuManager { get; set; }

        public DlgManager DlgManager { get; private set; }

        public AIManager OfficeAIManager { get; set; }

        public LogManager LogManager { get; set; }

        public SmartTagManager SmartTagManager { get; private set; }

        public WebViewPopupManager WebViewPopupManager { get; private set; }

        public CompatManager CompatManager { get; private set; }

        public FloatingPopupManager FloatingPopupManager { get; private set; }

        public VfsManager VfsManager { get; private set; }

        public AIEditViewButtonManager AIEditViewButtonManager { get; private set; }

        /// <summary>
        /// The first-run tour of an app that has one; null otherwise.
        /// </summary>
        public TourManager TourManager { get; set; }

        /// <summary>
        /// True when the engine runs inside a host window; dialogs are then owned by Owner.
        /// </summary>
        public bool ActiveXMode { get; set; }

        /// <summary>
        /// Host window that owns the dialogs in ActiveX mode.
        /// </summary>
        public IntPtr Owner { get; set; }

        /// <summary>
        /// Unit the spins show values in unless their UX XML names one.
        /// </summary>
        public UnitType DefaultUnit { get; set; }

        /// <summary>
        /// Whether the viewer shows its advertisement view.
        /// </summary>
        public bool IsShowAdView { get; private set; }

        public void SetShowAdView(bool isShowAdView)
        {
            this.IsShowAdView = isShowAdView;
        }

        /// <summary>
        /// Sets up the paths, strings, skin, images, recent info and options for the app. Called
        /// once by FrameEngine.Init before any frame is created.
        /// </summary>
        public virtual void Init(string productName, string versionName, string appName, string uxXmlName, string skinName, string cultureName, string helpMainUrl, FrameSite frameSite)
        {
            this.FrameSite = frameSite;

            this.PathManager.Init(this, productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl);
            this.StringManager.Init();
            this.SkinManager.Init(true);
            this.ImageManager.Init();
            if (this.RecentManager != null)
                this.RecentManager.Init(this);
            if (this.Framework != null)
                this.Framework.Init(this);
            this.ContextMenuManager.Init();
            if (this.LogManager != null)
                this.LogManager.Init();
        }

        /// <summary>
        /// Writes the usability log and releases the managers; FrameEngine.Exit calls it after
        /// saving the recent info.
        /// </summary>
        public virtual void Exit()
        {
            // The usability log lines of this run are written when the app closes.
            if (this.LogManager != null)
                this.LogManager.SaveUsabilityLog();

            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.AIEditViewButtonManager.Dispose();
                this.VfsManager.Dispose();
                this.FloatingPopupManager.Dispose();
                this.CompatManager.Dispose();
                this.WebViewPopupManager.Dispose();
                this.SmartTagManager.Dispose();
                this.DlgManager.Dispose();
                this.ContextMenuManager.Dispose();
                this.UpdaterManager.Dispose();
                this.ActorManager.Dispose();
                this.ImageManager.Dispose();
                this.SkinManager.Dispose();
                if (this.OfficeAIManager != null)
                    this.OfficeAIManager.Dispose();
                if (this.RecentManager != null)
                    this.RecentManager.Dispose();
                this.PathManager.Dispose();
                this.FrameSite = null;
            }
            this.disposed = true;
        }
    }
}
