using System;
using System.IO;
using System.Runtime.CompilerServices;
using BrineVo;
using Talretec.Controls;
using Talretec.Office.Controls.Manager;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Keeps an app's settings in the cloud space: the config folder (PathManager.ConfigsPath)
    /// is mirrored in the folder Configs\&lt;version&gt; of the signed-in drive; the app's
    /// TalretecSpaceConfigManager saves its settings into that folder and applies them from it.
    /// </summary>
    public static class TalretecSpaceConfigUtil
    {
        private static readonly ConditionalWeakTable<Engine, TalretecSpaceConfigManager> managers = new ConditionalWeakTable<Engine, TalretecSpaceConfigManager>();

        internal static void Register(Engine engine, TalretecSpaceConfigManager manager)
        {
            managers.Remove(engine);
            managers.Add(engine, manager);
        }

        /// <summary>
        /// True when the app of engine keeps settings in the space.
        /// </summary>
        public static bool HasTalretecSpaceConfigManager(Engine engine)
        {
            return GetManager(engine) != null;
        }

        /// <summary>
        /// Saves the app's settings and copies the config folder to the space.
        /// </summary>
        public static bool UploadConfigs(Engine engine)
        {
            TalretecSpaceConfigManager manager = GetManager(engine);
            string spaceFolder = GetSpaceConfigFolder(engine);
            if (manager == null || spaceFolder == null)
            {
                return false;
            }

            manager.OnSaveConfigs();
            return CopyFolder(engine.PathManager.ConfigsPath, spaceFolder);
        }

        /// <summary>
        /// Copies the space's settings into the config folder and applies them, after keeping a
        /// copy of the app's own settings.
        /// </summary>
        public static bool DownloadConfigs(Engine engine)
        {
            TalretecSpaceConfigManager manager = GetManager(engine);
            string spaceFolder = GetSpaceConfigFolder(engine);
            if (manager == null || spaceFolder == null || !Directory.Exists(spaceFolder))
            {
                return false;
            }

            if (!CopyFolder(spaceFolder, engine.PathManager.ConfigsPath))
            {
                return false;
            }

            manager.OnBackUpLocalConfigs();
            manager.OnApplyConfigs();
            manager.OnChangedAutosaveConfigs();
            return true;
        }

        /// <summary>
        /// Deletes the app's settings kept in the space and in the config folder.
        /// </summary>
        public static bool ResetConfigs(Engine engine)
        {
            TalretecSpaceConfigManager manager = GetManager(engine);
            string spaceFolder = GetSpaceConfigFolder(engine);
            if (manager == null || spaceFolder == null)
            {
                return false;
            }

            string appFolder = Path.Combine(spaceFolder, engine.PathManager.AppName);
            global::Talretec.Util.PathUtil.Remove(appFolder);
            manager.OnDeleteLocalConfigs();
            return !Directory.Exists(appFolder);
        }

        /// <summary>
        /// On sign-out: puts back the app's own settings and drops the space's from the config folder.
        /// </summary>
        public static void Logout(Engine engine)
        {
            TalretecSpaceConfigManager manager = GetManager(engine);
            if (manager == null)
            {
                return;
            }

            manager.OnRestoreLocalConfigs();
            manager.OnDeleteLocalConfigs();
            manager.OnChangedAutosaveConfigs();
        }

        private static TalretecSpaceConfigManager GetManager(Engine engine)
        {
            TalretecSpaceConfigManager manager;
            return engine != null && managers.TryGetValue(engine, out manager) ? manager : null;
        }

        /// <summary>
        /// Configs\&lt;version&gt; on the signed-in drive; null without a session or mounted drive.
        /// </summary>
        private static string GetSpaceConfigFolder(Engine engine)
        {
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (!util.InitProtocolModule() || !util.FindSessionByNetfficeDriveUrl())
                {
                    return null;
                }

                string root = util.GetNetfficeDriveRootPath();
                if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                {
                    return null;
                }

                return Path.Combine(root, "Configs", engine.PathManager.VersionName);
            }
        }

        /// <summary>
        /// Copies every file below source into target, keeping the folders; false on a failed copy.
        /// </summary>
        private static bool CopyFolder(string source, string target)
        {
            if (!Directory.Exists(source))
            {
                return false;
            }

            try
            {
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    string targetFile = Path.Combine(target, file.Substring(source.Length).TrimStart('\\', '/'));
                    Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                    File.Copy(file, targetFile, true);
                }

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
    }
}
