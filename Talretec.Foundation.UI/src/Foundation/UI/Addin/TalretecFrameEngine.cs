namespace Talretec.Foundation.UI.Addin
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media.Imaging;
    using Talretec.Controls;
    using Talretec.Foundation.Interface;
    using Talretec.Foundation.InternalInterface;
    using Talretec.Frame;
    using Newtonsoft.Json;
    using ITalretecFrameWebView = Talretec.Foundation.Interface.ITalretecFrameWebView;

    /// <summary>
    /// Addin에 제공되는 프레임엔진
    /// </summary>
    internal sealed class TalretecFrameEngine : ITalretecFrameEngine, ITalretecInternalFrameEngine, IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the TalretecFrameEngine class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <param name="adapter">The adapter.</param>
        public TalretecFrameEngine(FrameEngine engine, AddinAdapter adapter)
        {
            // Both are required, because several members use them without further checks and the
            // handlers below need a live engine.
            if (engine == null || adapter == null)
            {
                throw new ArgumentNullException("TalretecFrameEngine 생성 실패");
            }

            this.FrameEngine = engine;
            this.AddinAdapter = adapter;

            // Each subscription here needs a matching removal in Dispose. Otherwise the engine
            // keeps this wrapper reachable and keeps forwarding events to its add-in.
            this.FrameEngine.ServiceModeClosed += this.FrameEngine_ServiceModeClosed;
            this.FrameEngine.UpdateUI += this.FrameEngine_UpdateUI;
            this.FrameEngine.DocumentAfterSave += this.FrameEngine_DocumentAfterSave;
            this.FrameEngine.DocumentAfterOpen += this.FrameEngine_DocumentAfterOpen;
        }

        /// <summary>
        /// 현재 인스턴스가 사용 중인 모든 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            if (this.FrameEngine != null)
            {
                // Removal needs the same engine instance the handlers were added to, so it runs
                // before FrameEngine is set to null below.
                this.FrameEngine.ServiceModeClosed -= this.FrameEngine_ServiceModeClosed;
                this.FrameEngine.UpdateUI -= this.FrameEngine_UpdateUI;
                this.FrameEngine.DocumentAfterSave -= this.FrameEngine_DocumentAfterSave;
                this.FrameEngine.DocumentAfterOpen -= this.FrameEngine_DocumentAfterOpen;
            }

            if (this.officeEngine != null)
            {
                this.officeEngine.Dispose();
                this.officeEngine = null;
            }

            this.FrameEngine = null;
            this.AddinAdapter = null;
            // Dropping the add-in's handlers ends forwarding and releases the add-in's listeners.
            // A second Dispose skips the removals because FrameEngine is already null.
            this.ServiceModeClosed = null;
            this.UpdateUI = null;
            this.DocumentAfterSave = null;
            this.DocumentAfterOpen = null;
        }

        #region Properties.................................................................
        /// <summary>
        /// Gets or sets the frame engine.
        /// </summary>
        /// <value>
        /// The frame engine.
        /// </value>
        private FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// Gets or sets the add in adapter.
        /// </summary>
        /// <value>
        /// The add in adapter.
        /// </value>
        private AddinAdapter AddinAdapter { get; set; }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        /// <value>
        /// The name of the application.
        /// </value>
        public string AppName
        {
            get
            {
                // After Dispose these getters return null rather than throwing.
                if (this.FrameEngine != null && this.FrameEngine.ControlEngine != null && this.FrameEngine.ControlEngine.PathManager != null)
                {
                    return this.FrameEngine.ControlEngine.PathManager.AppName;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the version of the application.
        /// </summary>
        /// <value>
        /// The version of the application.
        /// </value>
        public string AppVersion
        {
            get
            {
                if (this.FrameEngine != null && this.FrameEngine.ControlEngine != null && this.FrameEngine.ControlEngine.PathManager != null)
                {
                    return this.FrameEngine.ControlEngine.PathManager.VersionName;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the name of the culture.
        /// </summary>
        /// <value>
        /// The name of the culture.
        /// </value>
        public string CultureName
        {
            get
            {
                if (this.FrameEngine != null && this.FrameEngine.ControlEngine != null && this.FrameEngine.ControlEngine.PathManager != null)
                {
                    return this.FrameEngine.ControlEngine.PathManager.CultureName;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get
            {
                // Title reads FrameManager.CurrentFrame, while CurrentFrameId reads
                // ControlEngine.FrameSite.CurrentFrame, and these are separate sources.
                if (this.FrameEngine != null && this.FrameEngine.FrameManager != null && this.FrameEngine.FrameManager.CurrentFrame != null)
                {
                    return this.FrameEngine.FrameManager.CurrentFrame.Title;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the current frame id.
        /// </summary>
        /// <value>
        /// The current frame id.
        /// </value>
        public string CurrentFrameId
        {
            get
            {
                Talretec.Controls.Manager.FrameSite frameSite = this.GetFrameSite();
                // Null when the frame site has no current frame, and also after Dispose.
                if (frameSite != null && frameSite.CurrentFrame != null)
                {
                    return frameSite.CurrentFrame.Id;
                }

                return null;
            }
        }
        #endregion

        /// <summary>
        /// Gets the office engine (current file name and account information) of this frame engine.
        /// </summary>
        public ITalretecOfficeEngine TalretecOfficeEngine
        {
            get
            {
                if (this.officeEngine == null && this.FrameEngine != null)
                {
                    this.officeEngine = new TalretecOfficeEngine(this.FrameEngine);
                }

                return this.officeEngine;
            }
        }

        private TalretecOfficeEngine officeEngine;

        #region Private Properties..........................................................

        /// <summary>
        /// Gets the add in manager.
        /// </summary>
        /// <value>
        /// The add in manager.
        /// </value>
        private AddinManager AddinManager
        {
            get
            {
                if (this.FrameEngine != null)
                {
                    return this.FrameEngine.AddinManager;
                }

                return null;
            }
        }
        #endregion

        #region Method......................................................................
        /// <summary>
        /// ITalretecFrameEngine.GetWorkspaceItemVisibility
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>mapping된 visibility</returns>
        public AttrType.Visibility GetWorkspaceItemVisibility(string id)
        {
            if (this.FrameEngine != null && this.AddinManager != null && this.FrameEngine.FrameManager != null && this.FrameEngine.FrameManager.CurrentFrame != null)
            {
                // The calling add-in's manifest Id is passed along with the current frame, so the
                // lookup is keyed by add-in. None means a link in the engine chain was missing,
                // not a stored visibility.
                return this.AddinManager.GetWorkspaceItemVisibility(this.AddinAdapter.Manifest.Id, this.FrameEngine.FrameManager.CurrentFrame, id);
            }

            return AttrType.Visibility.None;
        }

        /// <summary>
        /// ITalretecFrameEngine.SetWorkspaceItemVisibility
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="visibility">visibility</param>
        public void SetWorkspaceItemVisibility(string id, AttrType.Visibility visibility)
        {
            if (this.FrameEngine != null && this.AddinManager != null && this.FrameEngine.FrameManager != null && this.FrameEngine.FrameManager.CurrentFrame != null)
            {
                // Does nothing when any link in the chain is missing, and the caller gets no
                // failure signal.
                this.AddinManager.SetWorkspaceItemVisibility(this.AddinAdapter.Manifest.Id, this.FrameEngine.FrameManager.CurrentFrame, id, visibility);
            }
        }

        /// <summary>
        /// ITalretecFrameEngine.GetDialog
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>ITalretecDialog</returns>
        public ITalretecDialog GetDialog(string id)
        {
            // A null or empty id returns null before the manager is asked.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            if (this.AddinManager != null && this.AddinAdapter != null)
            {
                // Dialogs are looked up by the calling add-in's manifest Id together with the
                // given id.
                return this.AddinManager.GetDialog(this.AddinAdapter.Manifest.Id, id);
            }

            return null;
        }

        /// <summary>
        /// ITalretecFrameEngine.GetContextMenu
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>ITalretecContextMenu</returns>
        public ITalretecContextMenu GetContextMenu(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            if (this.AddinAdapter != null)
            {
                // Context menus come from the adapter, not from the manager.
                return this.AddinAdapter.GetContextMenu(id);
            }

            return null;
        }

        /// <summary>
        /// ITalretecFrameEngine.ShowToast
        /// </summary>
        /// <param name="message">message string</param>
        public void ShowToast(string message)
        {
            if (this.FrameEngine != null && this.FrameEngine.FrameManager != null && this.FrameEngine.FrameManager.CurrentFrame != null)
            {
                // Toasts go only to the current frame. With no current frame the message is
                // dropped.
                this.FrameEngine.FrameManager.CurrentFrame.ShowToast(message, false);
            }
        }

        /// <summary>
        /// ITalretecFrameEngine.ShowMessageBox
        /// </summary>
        /// <param name="message">Message string</param>
        /// <returns>Result of MessageBox</returns>
        public MBType.Result ShowMessageBox(string message)
        {
            // Must not be called after Dispose, because FrameEngine and AddinAdapter are
            // dereferenced without a check. The add-in's display Name serves as the title.
            return this.ToMBType(Talretec.Controls.MessageBox.Show(this.FrameEngine.ControlEngine, message, this.AddinAdapter.Manifest.Name, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information));
        }

        /// <summary>
        /// ITalretecFrameEngine.ShowMessageBox
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="title">Title of MessageBox</param>
        /// <returns>Result of MessageBox</returns>
        public MBType.Result ShowMessageBox(string message, string title)
        {
            return this.ToMBType(Talretec.Controls.MessageBox.Show(this.FrameEngine.ControlEngine, message, title, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information));
        }

        /// <summary>
        /// ITalretecFrameEngine.ShowMessageBox
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="title">Title of MessageBox</param>
        /// <param name="buttonStyle">Style of buttons in MessageBox</param>
        /// <returns>Result of MessageBox</returns>
        public MBType.Result ShowMessageBox(string message, string title, MBType.ButtonStyle buttonStyle)
        {
            // Unknown button styles become Ok, and the icon stays Information.
            return this.ToMBType(Talretec.Controls.MessageBox.Show(this.FrameEngine.ControlEngine, message, title, this.ToMBType(buttonStyle), Talretec.Controls.MessageBox.IconStyle.Information));
        }

        /// <summary>
        /// ITalretecFrameEngine.ShowMessageBox
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="title">Title of MessageBox</param>
        /// <param name="buttonStyle">Style of buttons in MessageBox</param>
        /// <param name="iconStyle">Style of Icon in MessageBox</param>
        /// <returns>Result of MessageBox</returns>
        public MBType.Result ShowMessageBox(string message, string title, MBType.ButtonStyle buttonStyle, MBType.IconStyle iconStyle)
        {
            return this.ToMBType(Talretec.Controls.MessageBox.Show(this.FrameEngine.ControlEngine, message, title, this.ToMBType(buttonStyle), this.ToMBType(iconStyle)));
        }

        /// <summary>
        /// ITalretecFrameEngine.ShowMessageBox
        /// </summary>
        /// <param name="message">Message string</param>
        /// <param name="title">Title of MessageBox</param>
        /// <param name="buttonStyle">Style of buttons in MessageBox</param>
        /// <param name="iconStyle">Style of Icon in MessageBox</param>
        /// <param name="buttonCaptions">customized buttons in MessageBox</param>
        /// <returns>Result of MessageBox</returns>
        public MBType.Result ShowMessageBox(string message, string title, MBType.ButtonStyle buttonStyle, MBType.IconStyle iconStyle, string[] buttonCaptions)
        {
            // buttonCaptions is passed through unchanged to the control layer.
            return this.ToMBType(Talretec.Controls.MessageBox.Show(this.FrameEngine.ControlEngine, message, title, this.ToMBType(buttonStyle), this.ToMBType(iconStyle), buttonCaptions));
        }

        /// <summary>
        /// ITalretecFrameEngine.CreateDataSource
        /// </summary>
        /// <returns>ITalretecDataSource</returns>
        public ITalretecDataSource CreateDataSource()
        {
            // Must not be called after Dispose, because ControlEngine is reached without a null
            // check.
            DataSource res = new DataSource(this.FrameEngine.ControlEngine);
            // RefCount is raised once for the reference handed to the add-in, so that count
            // belongs to the caller. CreateData, CreateCheckableData and CreateImage do the same.
            res.RefCount++;
            return res;
        }

        /// <summary>
        /// ITalretecFrameEngine.CreateData
        /// </summary>
        /// <param name="caption">Item Name</param>
        /// <param name="image">Item Image</param>
        /// <param name="tag">Custom property</param>
        /// <returns>created data object.</returns>
        public ITalretecData CreateData(string caption, ITalretecImage image, object tag)
        {
            Data res = new Data(caption, image as Image, tag);
            res.RefCount++;
            return res;
        }

        /// <summary>
        /// ITalretecFrameEngine.CreateCheckableData
        /// </summary>
        /// <param name="isChecked">Checkable Flag</param>
        /// <param name="caption">Item Name</param>
        /// <param name="image">Item Image</param>
        /// <param name="tag">Custom property</param>
        /// <returns>created data object</returns>
        public ITalretecCheckableData CreateCheckableData(bool isChecked, string caption, ITalretecImage image, object tag)
        {
            // IsChecked is set in the initializer, before RefCount is raised and the object is
            // handed out.
            CheckableData res = new CheckableData(caption, image as Image, tag)
            {
                IsChecked = isChecked
            };
            res.RefCount++;
            return res;
        }

        /// <summary>
        /// ITalretecFrameEngine.CreateImage
        /// </summary>
        /// <param name="source">BitmapSource</param>
        /// <returns>ITalretecImage</returns>
        public ITalretecImage CreateImage(BitmapSource source)
        {
            Talretec.Controls.Image res = new Talretec.Controls.Image(source);
            res.RefCount++;
            return res;
        }

        /// <summary>
        /// ITalretecFrameEngine.GetImageByPath
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>ITalretecImage</returns>
        public ITalretecImage GetImageByPath(string path)
        {
            // Unlike the Create methods, images from ImageManager get no RefCount increment here.
            return this.FrameEngine.ControlEngine.ImageManager.GetFullPathImage(path);
        }

        /// <summary>
        /// ITalretecFrameEngine.GetImageByName
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>ITalretecImage</returns>
        public ITalretecImage GetImageByName(string name)
        {
            // Like GetImageByPath, this must not be called after Dispose, because FrameEngine is
            // dereferenced directly.
            return this.FrameEngine.ControlEngine.ImageManager.GetImage(name);
        }

        /// <summary>
        /// ITalretecFrameEngine.GetCommand
        /// </summary>
        /// <param name="commandName">name of command</param>
        /// <returns>ITalretecCommand</returns>
        public ITalretecCommand GetCommand(string commandName)
        {
            if (this.FrameEngine != null && this.FrameEngine.CommandManager != null)
            {
                // Returns null after Dispose or when no CommandManager exists.
                return this.FrameEngine.CommandManager.GetCommand(commandName);
            }

            return null;
        }

        /// <summary>
        /// ITalretecFrameEngine.ExecuteCommand
        /// </summary>
        /// <param name="command">ITalretecCommand</param>
        /// <returns>status of command execution.</returns>
        public bool ExecuteCommand(ITalretecCommand command)
        {
            // Short-circuits to false when any link is missing. A command that is not a
            // Talretec.Controls.Command reaches Run as null through the as cast.
            return this.FrameEngine != null && this.FrameEngine.ControlEngine != null && this.FrameEngine.ControlEngine.ActorManager != null && this.FrameEngine.ControlEngine.ActorManager.Run(command as Talretec.Controls.Command, null);
        }

        /// <summary>
        /// ITalretecFrameEngine.ExecuteAction: runs the frame command named by action. With data the
        /// command goes to the framework as an add-in command (data as JSON), without it to its actor.
        /// </summary>
        /// <param name="action">command name</param>
        /// <param name="data">arguments of the command, or null</param>
        /// <returns>status of command execution.</returns>
        public bool ExecuteAction(string action, object data)
        {
            if (this.FrameEngine == null || this.FrameEngine.CommandManager == null || this.FrameEngine.ControlEngine == null || this.FrameEngine.ControlEngine.ActorManager == null)
            {
                return false;
            }

            Talretec.Controls.Command command = this.FrameEngine.CommandManager.GetCommand(action);
            if (command == null)
            {
                return false;
            }

            if (data != null)
            {
                this.FrameEngine.ControlEngine.Framework.ExecuteCommand_ExternalAddin(command.Name, data as string ?? JsonConvert.SerializeObject(data));
                return true;
            }

            return this.FrameEngine.ControlEngine.ActorManager.Run(command, null);
        }

        /// <summary>
        /// ITalretecFrameEngine.GetShortcuts
        /// </summary>
        /// <param name="commandName">command name</param>
        /// <returns>key-binding list for current command</returns>
        public IList<string> GetShortcuts(string commandName)
        {
            if (this.FrameEngine != null && this.FrameEngine.ControlEngine != null)
            {
                return this.FrameEngine.FrameManager.GetShortcutStrings(commandName);
            }

            return null;
        }

        /// <summary>
        /// ITalretecFrameEngine.SendDataToApp
        /// </summary>
        /// <param name="jsonData">sent data</param>
        /// <returns>returned data</returns>
        public string SendDataToApp(string jsonData)
        {
            // Same as the two-argument form with a null target frame Id.
            return this.SendDataToApp(jsonData, null);
        }

        /// <summary>
        /// ITalretecFrameEngine.SendDataToApp
        /// </summary>
        /// <param name="jsonData">sent data</param>
        /// <param name="targetFrameId">target frame location</param>
        /// <returns>returned data</returns>
        public string SendDataToApp(string jsonData, string targetFrameId)
        {
            if (this.FrameEngine != null)
            {
                // The calling add-in's adapter is passed with the data. After Dispose, null is
                // returned and nothing is sent.
                return this.FrameEngine.OnReceiveAddinData(this.AddinAdapter, jsonData, targetFrameId);
            }

            return null;
        }

        /// <summary>
        /// ITalretecFrameEngine.GetSkinDicObject
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>given color</returns>
        public object GetSkinDicObject(string key)
        {
            if (this.FrameEngine != null && this.FrameEngine.ControlEngine != null && this.FrameEngine.ControlEngine.SkinManager != null)
            {
                // Null only when the engine chain is broken, and otherwise the result is whatever
                // SkinManager.Dic's indexer gives for the key.
                return this.FrameEngine.ControlEngine.SkinManager.Dic[key];
            }

            return null;
        }

        private Talretec.Controls.Manager.FrameSite GetFrameSite()
        {
            // Returns null when any link is missing, so every member based on FrameSite fails
            // softly instead of throwing.
            if (this.FrameEngine == null || this.FrameEngine.ControlEngine == null || this.FrameEngine.ControlEngine.FrameSite == null)
            {
                return null;
            }

            return this.FrameEngine.ControlEngine.FrameSite;
        }

        private Talretec.Controls.Views.FrameWindow GetWindowFrame(string id = null)
        {
            Talretec.Controls.Manager.FrameSite frameSite = this.GetFrameSite();
            if (frameSite == null || frameSite.Frames == null)
            {
                return null;
            }

            // An id that is null, empty or unknown falls back to the current frame. For example,
            // ShowStatusBar(false, "missing") hides the current frame's status bar.
            if (!string.IsNullOrEmpty(id) && frameSite.Frames.ContainsKey(id))
            {
                return frameSite.Frames[id];
            }

            return frameSite.CurrentFrame;
        }
        #endregion

        /// <summary>
        /// CreateMenuItem
        /// </summary>
        /// <returns>ITalretecMenuItem가 구현된 객체</returns>
        public ITalretecMenuItem CreateMenuItem()
        {
            Talretec.Controls.Widgets.Button res = Talretec.Controls.Widgets.Button.Create(this.FrameEngine.ControlEngine);
            // The button is turned into a menu item before it is returned. Unlike the Create
            // methods, no RefCount increment happens here.
            res.ToMenuItem();

            return res;
        }

        /// <summary>
        /// CheckEnableWeb
        /// </summary>
        /// <param name="url">url에 있는 서버가 접속중인지 확인합니다.</param>
        /// <returns>접속되어 있으면 true 아니면 false를 리턴합니다.</returns>
        public bool CheckEnableWeb(string url)
        {
            if (string.IsNullOrEmpty(url) || this.FrameEngine == null || this.FrameEngine.ControlEngine == null)
            {
                return false;
            }

            // Fail shows a network warning and then returns false, and Cancel returns false
            // without a message. Every other state counts as reachable.
            var state = Talretec.Controls.HelpUtil.CheckEnableWeb(this.FrameEngine.ControlEngine, url, "IDS_InternetCheck", "IDS_AppName", true);
            if (state == Talretec.Controls.EnableWebState.Fail)
            {
                string str = this.FrameEngine.ControlEngine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);
                this.FrameEngine.ControlEngine.Framework.WarningMessage(str, this.FrameEngine.ControlEngine.StringManager.AppName);
                return false;
            }

            if (state == Talretec.Controls.EnableWebState.Cancel)
            {
                return false;
            }

            return true;
        }

        #region ITalretecFrameEngine Membmer
        /// <summary>
        /// Event ServiceModeClosed
        /// </summary>
        public event EventHandler ServiceModeClosed;

        /// <summary>
        /// Event UpdateUI
        /// </summary>
        public event EventHandler UpdateUI;

        /// <summary>
        /// Event DocumentAfterSave
        /// </summary>
        public event EventHandler DocumentAfterSave;

        /// <summary>
        /// Event DocumentAfterOpen
        /// </summary>
        public event EventHandler DocumentAfterOpen;

        /// <summary>
        /// Frame engine의 ServiceModeClosed event thread.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">FrameworkEventArgs</param>
        private void FrameEngine_ServiceModeClosed(object sender, EventArgs e)
        {
            // All four forwarders pass this wrapper as sender and null event args, so add-in
            // handlers must not rely on e.
            this.ServiceModeClosed?.Invoke(this, null);
        }

        /// <summary>
        /// Frame engine의 UpdateUI event thread.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">FrameworkEventArgs</param>
        private void FrameEngine_UpdateUI(object sender, EventArgs e)
        {
            this.UpdateUI?.Invoke(this, null);
        }

        /// <summary>
        /// Frame engine의 DocumentAfterSave event thread.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">FrameworkEventArgs</param>
        private void FrameEngine_DocumentAfterSave(object sender, EventArgs e)
        {
            this.DocumentAfterSave?.Invoke(this, null);
        }

        /// <summary>
        /// Frame engine의 DocumentAfterOpen event thread.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">FrameworkEventArgs</param>
        private void FrameEngine_DocumentAfterOpen(object sender, EventArgs e)
        {
            this.DocumentAfterOpen?.Invoke(this, null);
        }
        #endregion

        #region ITalretecFrameEngine Member
        /// <summary>
        /// ShowStatusBar
        /// </summary>
        /// <param name="isShow">상태바 숨김 여부</param>
        /// <param name="id">상태바가 포함된 프레임 아이디(없으면 현재 프레임)</param>
        /// <returns>성공여부</returns>
        public bool ShowStatusBar(bool isShow, string id = null)
        {
            Talretec.Controls.Views.FrameWindow frame = this.GetWindowFrame(id);
            if (frame == null)
            {
                return false;
            }

            // Returns true once the call is made, but does not report whether the bar actually
            // changed.
            frame.ShowStatusBar(isShow);
            return true;
        }

        /// <summary>
        /// ShowToolBar
        /// </summary>
        /// <param name="isShow">툴바 숨김 여부</param>
        /// <param name="id">툴바가 포함된 프레임 아이디(없으면 현재 프레임)</param>
        /// <returns>성공여부</returns>
        public bool ShowToolBar(bool isShow, string id = null)
        {
            Talretec.Controls.Views.FrameWindow frame = this.GetWindowFrame(id);
            if (frame == null)
            {
                return false;
            }

            frame.ShowToolBar(isShow);
            return true;
        }

        /// <summary>
        /// Getter of CurrentFilename
        /// </summary>
        /// <returns>Current file name</returns>
        public string CurrentFileName
        {
            get
            {
                if (this.FrameEngine != null)
                {
                    return this.FrameEngine.GetCurrentFileName();
                }

                // After Dispose the session getters return an empty string, while AppName and the
                // similar getters return null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Getter of OTT(One Time Token)
        /// </summary>
        /// <returns>OTT(One Time Token)</returns>
        public string OTT
        {
            get
            {
                if (this.FrameEngine != null)
                {
                    return this.FrameEngine.GetOTT();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Getter of AccountSid
        /// </summary>
        /// <returns>Account Sid</returns>
        public string AccountSid
        {
            get
            {
                if (this.FrameEngine != null)
                {
                    return this.FrameEngine.GetAccountSid();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Getter of IsSessionValid
        /// </summary>
        /// <returns>a bool value which indicates whether session is valid.</returns>
        public bool IsSessionValid
        {
            get
            {
                // False both after Dispose and when the engine reports an invalid session.
                return this.FrameEngine != null && this.FrameEngine.IsSessionValid();
            }
        }

        /// <summary>
        /// Setter - Run ServiceMode
        /// </summary>
        /// <param name="serviceToolBoxId">ServiceMode에 표시할 ToolBox ID</param>
        /// <param name="view">ServiceMode에 표시할 ToolBoxPanel에 추가할 웹뷰</param>
        /// <returns>성공여부</returns>
        public bool RunServiceMode(string serviceToolBoxId, ITalretecFrameWebView view)
        {
            // Fails early on an empty id, a missing view, or a current frame with no ToolBoxPanel.
            // The frame site is fetched again for each check.
            if (string.IsNullOrEmpty(serviceToolBoxId) || view == null || this.GetFrameSite() == null
                || this.GetFrameSite().CurrentFrame == null || this.GetFrameSite().CurrentFrame.ToolBoxPanel == null)
            {
                return false;
            }

            bool res = this.FrameEngine.FrameManager.RunServiceMode(this.AddinAdapter.Manifest.Id, serviceToolBoxId, view);
            // The app is told about the mode change only when the frame manager reports success.
            // The message is a JSON object whose AddinJsonKey.CommandName key holds
            // StartServiceFrameMode.
            if (res)
            {
                const string commandName = AddinCommandName.StartServiceFrameMode;
                this.SendDataToApp(JsonConvert.SerializeObject(new Dictionary<string, object>() { { AddinJsonKey.CommandName, commandName } }));
            }

            return res;
        }

        /// <summary>
        /// CloseServiceMode
        /// </summary>
        public void CloseServiceMode()
        {
            const string commandName = AddinCommandName.CloseServiceFrameMode;
            // Only sends the close command to the app, and no frame state is checked or changed
            // here. After Dispose it sends nothing.
            this.SendDataToApp(JsonConvert.SerializeObject(new Dictionary<string, object>() { { AddinJsonKey.CommandName, commandName } }));
        }

        /// <summary>
        /// UpdateToolBox
        /// </summary>
        /// <param name="toolBoxId">ToolBox ID</param>
        public void UpdateToolBox(string toolBoxId)
        {
            if (string.IsNullOrEmpty(toolBoxId) || this.FrameEngine == null || this.FrameEngine.FrameManager == null
                || this.FrameEngine.FrameManager.CurrentFrame == null || this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel == null)
            {
                return;
            }

            // IsExist is checked before Find. If any step finds nothing, the tool box is left
            // untouched and the caller gets no signal.
            if (!this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel.IsExist(toolBoxId))
            {
                return;
            }

            ITalretecView toolBox = this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel.Find(toolBoxId, false);
            if (toolBox == null)
            {
                return;
            }

            byte updateFlag = 0;
            toolBox.Update(updateFlag);
        }

        /// <summary>
        /// ITalretecFrameWebView - CreateFrameWebView
        /// </summary>
        /// <returns>ITalretecFrameWebView</returns>
        public ITalretecFrameWebView CreateFrameWebView()
        {
            if (this.FrameEngine == null || this.FrameEngine.ControlEngine == null)
            {
                return null;
            }

            // A new web view is created on every call, and null is returned after Dispose.
            return new Talretec.Controls.Native.FrameWebView(this.FrameEngine.ControlEngine);
        }

        /// <summary>
        /// ITalretecInternalFrameEngine.RunServiceMode: the internal interface names its own copy of the
        /// web view interface; the view is the same FrameWebView.
        /// </summary>
        bool ITalretecInternalFrameEngine.RunServiceMode(string serviceToolBoxId, Talretec.Foundation.InternalInterface.ITalretecFrameWebView view)
        {
            return this.RunServiceMode(serviceToolBoxId, view as ITalretecFrameWebView);
        }

        /// <summary>
        /// ITalretecInternalFrameEngine.CreateFrameWebView
        /// </summary>
        Talretec.Foundation.InternalInterface.ITalretecFrameWebView ITalretecInternalFrameEngine.CreateFrameWebView()
        {
            return this.CreateFrameWebView() as Talretec.Foundation.InternalInterface.ITalretecFrameWebView;
        }

        #endregion

        #region Utility
        /// <summary>
        /// ButtonStyle을 ButtonStyle 형식으로 변환
        /// </summary>
        /// <param name="buttonStyle">변환할 ButtonStyle</param>
        /// <returns>변환된 ButtonStyle</returns>
        private Talretec.Controls.MessageBox.ButtonStyle ToMBType(MBType.ButtonStyle buttonStyle)
        {
            // Any style not listed, including values outside the enum, maps to Ok.
            switch (buttonStyle)
            {
                case MBType.ButtonStyle.AbortRetryIgnore:
                    return Talretec.Controls.MessageBox.ButtonStyle.AbortRetryIgnore;
                case MBType.ButtonStyle.Ok:
                    return Talretec.Controls.MessageBox.ButtonStyle.Ok;
                case MBType.ButtonStyle.OkCancel:
                    return Talretec.Controls.MessageBox.ButtonStyle.OkCancel;
                case MBType.ButtonStyle.RetryCancel:
                    return Talretec.Controls.MessageBox.ButtonStyle.RetryCancel;
                case MBType.ButtonStyle.YesNo:
                    return Talretec.Controls.MessageBox.ButtonStyle.YesNo;
                case MBType.ButtonStyle.YesNoAllCancel:
                    return Talretec.Controls.MessageBox.ButtonStyle.YesNoAllCancel;
                case MBType.ButtonStyle.YesNoCancel:
                    return Talretec.Controls.MessageBox.ButtonStyle.YesNoCancel;
                default:
                    return Talretec.Controls.MessageBox.ButtonStyle.Ok;
            }
        }

        /// <summary>
        /// IconStyle을 IconStyle 형식으로 변환
        /// </summary>
        /// <param name="iconStyle">변환할 IconStyle</param>
        /// <returns>변환된 IconStyle</returns>
        private Talretec.Controls.MessageBox.IconStyle ToMBType(MBType.IconStyle iconStyle)
        {
            // Unlisted values map to IconStyle.None.
            switch (iconStyle)
            {
                case MBType.IconStyle.Error:
                    return Talretec.Controls.MessageBox.IconStyle.Error;
                case MBType.IconStyle.Information:
                    return Talretec.Controls.MessageBox.IconStyle.Information;
                case MBType.IconStyle.Question:
                    return Talretec.Controls.MessageBox.IconStyle.Question;
                case MBType.IconStyle.Warning:
                    return Talretec.Controls.MessageBox.IconStyle.Warning;
                default:
                    return Talretec.Controls.MessageBox.IconStyle.None;
            }
        }

        /// <summary>
        /// Result을 Result 형식으로 변환
        /// </summary>
        /// <param name="result">변환할 Result</param>
        /// <returns>변환된 Result</returns>
        private MBType.Result ToMBType(Talretec.Controls.MessageBox.Result result)
        {
            // Any result not listed maps to None, so an unmapped result is never passed
            // through as is.
            switch (result)
            {
                case Talretec.Controls.MessageBox.Result.Abort:
                    return MBType.Result.Abort;
                case Talretec.Controls.MessageBox.Result.All:
                    return MBType.Result.All;
                case Talretec.Controls.MessageBox.Result.Cancel:
                    return MBType.Result.Cancel;
                case Talretec.Controls.MessageBox.Result.Ignore:
                    return MBType.Result.Ignore;
                case Talretec.Controls.MessageBox.Result.No:
                    return MBType.Result.No;
                case Talretec.Controls.MessageBox.Result.Ok:
                    return MBType.Result.Ok;
                case Talretec.Controls.MessageBox.Result.Retry:
                    return MBType.Result.Retry;
                case Talretec.Controls.MessageBox.Result.Yes:
                    return MBType.Result.Yes;
                default:
                    return MBType.Result.None;
            }
        }
        #endregion

        #region ITalretecInternalFrameEngine Member
        /// <summary>
        /// ITalretecInternalFrameEngine.InvokeMethod
        /// </summary>
        /// <param name="jsonData">sent data</param>
        /// <returns>returned data</returns>
        public string InvokeMethod(string jsonData)
        {
            if (this.FrameEngine != null)
            {
                // Same shape as SendDataToApp, but routed through OnInvokeMethod. Returns null
                // after Dispose.
                return this.FrameEngine.OnInvokeMethod(this.AddinAdapter, jsonData);
            }

            return null;
        }

        /// <summary>
        /// ITalretecInternalFrameEngine.Assistant
        /// </summary>
        public ITalretecAssistant Assistant
        {
            get
            {
                // Null after Dispose, or whenever the engine has no Assistant.
                return this.FrameEngine?.Assistant;
            }
        }
        #endregion
    }
}
