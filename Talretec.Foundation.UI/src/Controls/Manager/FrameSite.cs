/*
 * Gives the rest of the UI one object for reaching three separately supplied sites. The XML loader
 * site handles views, dialogs, shortcuts, context menus, smart tags and command attributes. The
 * frame manager site handles frame windows, skins, culture, fonts and display settings, and the
 * command manager site handles command lookup and checks. Init stores the three references and
 * Dispose drops them, and nearly every other member passes its arguments unchanged to one site and
 * returns its result. Only the preview overload of ChangeSkin and GetSystemDialogHandle add logic
 * of their own, and ContextMenuManager reaches this class through Engine.FrameSite for menu
 * definitions, the current font and commands by native item id.
 */
using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Passes each request on to the three sites given to Init. Until Init is called, or after
    /// Dispose, every member fails with a null reference.
    /// </summary>
    public sealed class FrameSite : IUxXmlLoaderSite, IFrameManagerSite, ICommandManagerSite, IDisposable
    {
        #region PrivateVariables -------------------------------------------------------------------

        /// <summary>
        /// Serves the frame, window, skin, culture and option members. Every member reads this
        /// field at call time instead of keeping its own copy, so a later Init takes effect at
        /// once.
        /// </summary>
        private IFrameManagerSite frameManagerSite;
        /// <summary>
        /// Serves the command lookups and the command checks at the end of the class.
        /// </summary>
        private ICommandManagerSite commandManagerSite;
        /// <summary>
        /// Serves every loader member, including LoadContextMenus, whose result ContextMenuManager
        /// caches.
        /// </summary>
        private IUxXmlLoaderSite uxXmlLoaderSite;

        /// <summary>
        /// Set once by Dispose(bool) and never cleared again.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region Public - Dispose -------------------------------------------------------------------

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// This only drops the references to the sites. The sites themselves are not disposed,
        /// because they belong to whoever passed them to Init.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Always true here, because the public Dispose is the only caller of this private
            // method.
            if (disposing)
            {
                this.frameManagerSite = null;
                this.commandManagerSite = null;
                this.uxXmlLoaderSite = null;
            }
            // Set after the references are dropped, so any further Dispose call stops at the check
            // above and changes nothing.
            disposed = true;
        }
        #endregion

        #region Public - Methods -------------------------------------------------------------------

        /// <summary>
        /// Call this before any other member, because each member reads one of these fields without
        /// a null check.
        /// </summary>
        public void Init(IUxXmlLoaderSite uxXmlLoaderSite, IFrameManagerSite frameManager, ICommandManagerSite commandManager)
        {
            // The parameters come in the order loader, frame manager, command manager, which
            // differs from the field order. Each argument goes to the field of its own interface,
            // and a second call simply replaces the earlier sites.
            this.frameManagerSite = frameManager;
            this.commandManagerSite = commandManager;
            this.uxXmlLoaderSite = uxXmlLoaderSite;
        }

        #endregion

        #region IUxXmlLoaderSite impl --------------------------------------------------------------

        public View LoadView(string fileName, ContainerType containerType)
        {
            return this.uxXmlLoaderSite.LoadView(fileName, containerType);
        }

        /// <summary>
        /// args is passed on as a single array, and containerType is None when the caller leaves it
        /// out.
        /// </summary>
        public View LoadView(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            return this.uxXmlLoaderSite.LoadView(node, containerType, args);
        }

        public void LoadDialog(string dlgFileName, Dialog dialog)
        {
            // The loader fills the given dialog in place, and nothing is returned.
            this.uxXmlLoaderSite.LoadDialog(dlgFileName, dialog);
        }

        public ShortCut LoadShortCut(ShortCutMode mode, XmlNode node)
        {
            return this.uxXmlLoaderSite.LoadShortCut(mode, node);
        }
        public IList<ShortCutMap> LoadShortCutMaps()
        {
            // Each call asks the loader site again, and nothing is cached in this class.
            return this.uxXmlLoaderSite.LoadShortCutMaps();
        }

        /// <summary>
        /// Each call loads a new dictionary from the loader site. ContextMenuManager caches the
        /// result until its Init runs.
        /// </summary>
        public IDictionary<string, ContextMenu> LoadContextMenus()
        {
            return this.uxXmlLoaderSite.LoadContextMenus();
        }

        public IDictionary<string, SmartTag> LoadSmartTags()
        {
            return this.uxXmlLoaderSite.LoadSmartTags();
        }

        public void LoadCommandAttr(string outerXml, Command command)
        {
            this.uxXmlLoaderSite.LoadCommandAttr(outerXml, command);
        }

        public void LoadCommandPropertyAttr(string outerXml, Command command)
        {
            this.uxXmlLoaderSite.LoadCommandPropertyAttr(outerXml, command);
        }

        public void LoadDataSourceChildren(string xml, DataSource dataSource)
        {
            this.uxXmlLoaderSite.LoadDataSourceChildren(xml, dataSource);
        }
        #endregion

        #region IFrameSite impl --------------------------------------------------------------------

        /// <summary>
        /// Reading and writing go straight to the frame manager site. ContextMenuManager reads this
        /// value each time it loads a menu.
        /// </summary>
        public FontFamily CurrentFontFamily
        {
            get { return this.frameManagerSite.CurrentFontFamily; }
            set { this.frameManagerSite.CurrentFontFamily = value; }
        }

        public FrameWindow CurrentFrame
        {
            // Read-only here. The preview overload of ChangeSkin reads it to reach the frame's
            // engine and path manager.
            get { return this.frameManagerSite.CurrentFrame; }
        }
        public bool IsRtlLayout
        {
            get { return this.frameManagerSite.IsRtlLayout; }
            set { this.frameManagerSite.IsRtlLayout = value; }
        }

        public bool IsBallonTip
        {
            get { return this.frameManagerSite.IsBallonTip; }
            set { this.frameManagerSite.IsBallonTip = value; }
        }

        public bool IsShowToastTip
        {
            get { return this.frameManagerSite.IsShowToastTip; }
            set { this.frameManagerSite.IsShowToastTip = value; }
        }

        public bool IsShowRecentFileList
        {
            get { return this.frameManagerSite.IsShowRecentFileList;}
            set { this.frameManagerSite.IsShowRecentFileList = value;}
        }

        public bool UseOtherAppRecentFileList
        {
            get { return this.frameManagerSite.UseOtherAppRecentFileList; }
            set { this.frameManagerSite.UseOtherAppRecentFileList = value; }
        }

        public bool UseTempFileRecentFileList
        {
            get { return this.frameManagerSite.UseTempFileRecentFileList; }
            set { this.frameManagerSite.UseTempFileRecentFileList = value; }
        }

        public bool IsFontNamePreview
        {
            get { return this.frameManagerSite.IsFontNamePreview; }
            set { this.frameManagerSite.IsFontNamePreview = value; }
        }

        public bool IsCategoryFontNameCombo
        {
            get { return this.frameManagerSite.IsCategoryFontNameCombo; }
            set { this.frameManagerSite.IsCategoryFontNameCombo = value; }
        }

        public bool HasRecentFontName
        {
            get { return this.frameManagerSite.HasRecentFontName; }
            set { this.frameManagerSite.HasRecentFontName = value; }
        }

        public int MaxRecentFileCount
        {
            get { return this.frameManagerSite.MaxRecentFileCount; }
            set { this.frameManagerSite.MaxRecentFileCount = value; }
        }

        public int MaxRecentFontCount
        {
            get { return this.frameManagerSite.MaxRecentFontCount; }
            set { this.frameManagerSite.MaxRecentFontCount = value; }
        }

        public bool IsNotifyUnLicenseFont
        {
            get { return this.frameManagerSite.IsNotifyUnLicenseFont; }
            set { this.frameManagerSite.IsNotifyUnLicenseFont = value; }

        }

        public IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps
        {
            get { return this.frameManagerSite.ShortCutMaps; }
        }

        public Talretec.Foundation.UI.Addin.AddinManager AddinManager
        {
            get { return this.frameManagerSite.AddinManager; }
        }

        public void WindowAlignTile(int type)
        {
            this.frameManagerSite.WindowAlignTile(type);
        }

        public void WindowAlignCascade()
        {
            this.frameManagerSite.WindowAlignCascade();
        }

        public void WindowMinimizeAll()
        {
            this.frameManagerSite.WindowMinimizeAll();
        }

        /// <summary>
        /// Handlers are attached to the frame manager site, so they must be removed before Dispose.
        /// After Dispose, removing a handler fails because the site reference is null.
        /// </summary>
        public event EventHandler AllFrameClosed
        {
            // Each add and remove reads the current site. If Init replaces the frame manager site,
            // handlers added earlier stay on the old site, and a later remove goes to the new one.
            add { this.frameManagerSite.AllFrameClosed += value; }
            remove { this.frameManagerSite.AllFrameClosed -= value; }
        }

        #endregion

        #region IFrameManagerSite impl -------------------------------------------------------------

        public void ChangeSkin(string skinName)
        {
            this.frameManagerSite.ChangeSkin(skinName);
        }

        /// <summary>
        /// With isPreview the skin is shown like a chosen one (SkinChanged is raised), but the
        /// stored theme keeps the skin it had, so the preview is not kept on the next start.
        /// </summary>
        public void ChangeSkin(string skinName, bool isPreview)
        {
            FrameWindow frame = this.CurrentFrame;
            // Without a preview, or when there is no frame or engine from which to find the theme
            // info, the skin is changed in the plain way through the site and nothing is restored
            // afterwards.
            if (!isPreview || frame == null || frame.Engine == null)
            {
                ChangeSkin(skinName);
                return;
            }

            PathManager pathManager = frame.Engine.PathManager;
            // The theme info is looked up by the application name and version name taken from the
            // current frame's path manager.
            ThemeInfo themeInfo = ThemeInfo.CreateThemeInfo(pathManager.AppName, pathManager.VersionName);
            // Saved before ChangeSkin runs, so it can be written back once the new skin is
            // applied.
            string storedSkinName = themeInfo.SkinName;
            ChangeSkin(skinName);
            // Writes the saved name back onto the theme info. For example, with "Blue" stored and
            // "Dark" previewed, ChangeSkin runs with "Dark" and themeInfo.SkinName is then set
            // back to "Blue".
            themeInfo.SkinName = storedSkinName;
        }

        public void ChangeCulture(string cultureName)
        {
            this.frameManagerSite.ChangeCulture(cultureName);
        }

        public void ChangeUxXml(string uxXmlName, bool restoreWorkspace = false)
        {
            // restoreWorkspace defaults to false and is passed on as given.
            this.frameManagerSite.ChangeUxXml(uxXmlName, restoreWorkspace);
        }

        public void Update(int flag, FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded)
        {
            // When the caller gives only flag, updatePriority is
            // FrameWindow.UpdatePriority.Loaded.
            this.frameManagerSite.Update(flag, updatePriority);
        }

        public void UpdateWorkspace(string id)
        {
            this.frameManagerSite.UpdateWorkspace(id);
        }

        public Dictionary<string, FrameWindow> GetFrames()
        {
            return this.frameManagerSite.GetFrames();
        }

        public string GetFirstShortCutString(string commandName)
        {
            return this.frameManagerSite.GetFirstShortCutString(commandName);
        }

        public bool Activate(string frameId)
        {
            return this.frameManagerSite.Activate(frameId);
        }

        public List<FrameWindow> GetSortedFrames()
        {
            return this.frameManagerSite.GetSortedFrames();
        }

        public bool ActivateEnabledWindow(FrameWindow frameWindow)
        {
            return this.frameManagerSite.ActivateEnabledWindow(frameWindow);
        }

        public IntPtr FindSystemDialogHandle()
        {
            return this.frameManagerSite.FindSystemDialogHandle();
        }

        public IntPtr GetSystemDialogHandle(FrameWindow frameWindow)
        {
            // A null frame returns IntPtr.Zero here instead of being passed on to the site.
            if (frameWindow == null)
                return IntPtr.Zero;

            return this.frameManagerSite.GetSystemDialogHandle(frameWindow);
        }

        public void EnableNativeViews(bool enable)
        {
            this.frameManagerSite.EnableNativeViews(enable);
        }

        public void AllowDrop(bool allowDrop)
        {
            this.frameManagerSite.AllowDrop(allowDrop);
        }

        public IDictionary<string, FrameWindow> Frames
        {
            get
            {
                // Reads the site's Frames property on each access. This is separate from
                // GetFrames, which calls the site's own method and returns a Dictionary.
                return this.frameManagerSite.Frames;
            }
        }

        public void DisableAllFrames()
        {
            this.frameManagerSite.DisableAllFrames();
        }

        public void EnableAllFrames()
        {
            this.frameManagerSite.EnableAllFrames();
        }


        #endregion
        #region ICommandManagerSite impl -----------------------------------------------------------

        public IDictionary<string, Command> Commands
        {
            get { return this.commandManagerSite.Commands; }
        }

        public Command GetCommand(string commandName)
        {
            // Looks a command up by name. The int overload below looks it up by native menu item
            // id.
            return this.commandManagerSite.GetCommand(commandName);
        }

        /// <summary>
        /// ContextMenuManager calls this with native menu item ids, some of them negative. For any
        /// id that gets no command, it builds a plain item instead.
        /// </summary>
        public Command GetCommand(int actionId)
        {
            return this.commandManagerSite.GetCommand(actionId);
        }

        public string GetActorName(string commandName)
        {
            return this.commandManagerSite.GetActorName(commandName);
        }

        public bool IsEnabled(string commandName)
        {
            return this.commandManagerSite.IsEnabled(commandName);
        }

        public bool CheckDRMExecute(Command command, FrameWindow currentFrame)
        {
            return this.commandManagerSite.CheckDRMExecute(command, currentFrame);
        }

        public bool CheckDRMEnable(Command command, int flag, FrameWindow currentFrame)
        {
            // flag and currentFrame are passed on unchanged, and the site's answer is returned as
            // it is.
            return this.commandManagerSite.CheckDRMEnable(command, flag, currentFrame);
        }

        public bool CheckDRMInsertEnabled(string filename)
        {
            // Takes only a file name, unlike the two checks above, which take a command and a
            // frame.
            return this.commandManagerSite.CheckDRMInsertEnabled(filename);
        }

        #endregion
    }
}
