using System;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Util;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// An app's handling of its settings kept in the cloud space: the app says how its settings
    /// are saved into and applied from its config folder (PathManager.AppConfigInfoPath), backed
    /// up, restored and deleted; TalretecSpaceConfigUtil moves the config folder to and from the
    /// space. Init attaches the manager to the app's engine.
    /// </summary>
    public abstract class TalretecSpaceConfigManager
    {
        public Engine Engine { get; private set; }

        public PathManager PathManager
        {
            get { return this.Engine.PathManager; }
        }

        /// <summary>
        /// Attaches the manager to engine, so the space config commands of its app use it.
        /// </summary>
        public void Init(Engine engine)
        {
            this.Engine = engine;
            TalretecSpaceConfigUtil.Register(engine, this);
        }

        /// <summary>
        /// Applies the settings of the config folder to the app (after they came from the space).
        /// </summary>
        public abstract void OnApplyConfigs();

        /// <summary>
        /// Saves the app's settings into the config folder (before they go to the space).
        /// </summary>
        public abstract void OnSaveConfigs();

        /// <summary>
        /// Keeps a copy of the app's own settings before the space's settings replace them.
        /// </summary>
        public abstract void OnBackUpLocalConfigs();

        /// <summary>
        /// Deletes the config folder's settings.
        /// </summary>
        public abstract void OnDeleteLocalConfigs();

        /// <summary>
        /// Puts back the app's own settings kept by OnBackUpLocalConfigs.
        /// </summary>
        public abstract void OnRestoreLocalConfigs();

        /// <summary>
        /// Passes the online auto-save options on to the app after the settings changed.
        /// </summary>
        public abstract void OnChangedAutosaveConfigs();

        /// <summary>
        /// Creates the folder (and its parents); false when it cannot be created.
        /// </summary>
        protected bool CreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies a file, creating the target folder; false when the source is missing or the
        /// copy fails.
        /// </summary>
        protected bool FileCopy(string sourcePath, string targetPath, bool overwrite)
        {
            if (!File.Exists(sourcePath))
            {
                return false;
            }

            try
            {
                string folder = Path.GetDirectoryName(targetPath);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                File.Copy(sourcePath, targetPath, overwrite);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Option AutoSaveOnline: documents of the space are saved automatically.
        /// </summary>
        protected bool IsAutoSaveOnline()
        {
            return this.Engine.Framework.IsOption("AutoSaveOnline");
        }

        /// <summary>
        /// Option IdleAutoSaveOnline: documents of the space are saved when the user is idle.
        /// </summary>
        protected bool IsIdleAutoSaveOnline()
        {
            return this.Engine.Framework.IsOption("IdleAutoSaveOnline");
        }

        /// <summary>
        /// Option IdleAutoSaveOnlineInterval: the idle time, in minutes, before such a save.
        /// </summary>
        protected int GetIdleAutoSaveOnlineInterval()
        {
            return this.Engine.Framework.GetOption("IdleAutoSaveOnlineInterval");
        }
    }
}
