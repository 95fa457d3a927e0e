/*
 * Keeps the editor's settings file, its user-defined data file and a registry value in step across
 * load, close, backup, restore and delete. Each settings path is built from the version name: a
 * JSON file lives in the user app-data folder and is mirrored to the app config info folder or to
 * a backup subfolder. The registry value UserDataFilePath, under a key named after the dotted
 * version, is read and cleared when loading. It is filled again once a settings copy succeeds,
 * written back on restore, and supplies the save location for user data. The engine singleton's
 * SaveState and LoadState are called around the file copies.
 */
using System;
using System.IO;
using Talretec.Office.Controls.Manager;
using HwpEngineWrapper;
using Microsoft.Win32;

namespace Hwp
{
    class HwpSpaceConfigManager : TalretecSpaceConfigManager
    {
        /// <summary>
        /// Holds the UserDataFilePath registry value captured by OnApplyConfigs until
        /// OnRestoreLocalConfigs writes it back and resets it to empty; it stays null if the value
        /// was empty when loading.
        /// </summary>
        private string userDataFilePath { get; set; }

        /// <summary>
        /// Apply config when loading
        /// </summary>
        public override void OnApplyConfigs()
        {
            string sVersion = PathManager.VersionName;
            // Inserts a dot before the last character to form the registry key name, so a version
            // name of "120" becomes "12.0".
            sVersion = (sVersion.Insert(sVersion.Length - 1, ".")).ToString();

            RegistryKey userDataFilePaths = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(sVersion).CreateSubKey("UserDataFilePaths");
            // A missing value is created as empty first, so the GetValue call below never returns
            // null.
            if (userDataFilePaths.GetValue("UserDataFilePath") == null)
            {
                userDataFilePaths.SetValue("UserDataFilePath", "");
            }
            string strUserDataFilePath = userDataFilePaths.GetValue("UserDataFilePath").ToString();
            if (strUserDataFilePath.Length > 0)
            {
                this.userDataFilePath = strUserDataFilePath;
            }
            // The value is cleared before OnApplyAppConfig runs. It stays empty unless a settings
            // copy succeeds there, in which case it is set to the app-data folder.
            userDataFilePaths.SetValue("UserDataFilePath", "", RegistryValueKind.String);

            // The settings file is applied first, then the user-defined data from the same config
            // folder, replacing rather than merging.
            this.OnApplyAppConfig();
            this.OnApplyUserDefinedData(PathManager.AppConfigInfoPath, false);
        }

        /// <summary>
        /// Save config when closing
        /// </summary>
        public override void OnSaveConfigs()
        {
            // OnSaveAppConfig calls SaveState before copying, so the mirrored JSON is the one
            // written on this close.
            this.OnSaveAppConfig();
            this.OnSaveUserDefinedData(PathManager.AppConfigInfoPath);
        }

        /// <summary>
        /// Backup config when closing
        /// </summary>
        public override void OnBackUpLocalConfigs()
        {
            string sVersion = PathManager.VersionName;
            string strAppConfig = string.Format("Config{0}.json", sVersion);
            string strAppConfigPath = string.Format("{0}{1}", PathManager.AppDataUserAppDir, strAppConfig);

            // The backup folder sits under the app-data folder and is created on demand, so the
            // later copy and user-data save have a destination.
            string strAppConfigBackupFolderPath = string.Format(@"{0}\backup\", PathManager.AppDataUserAppDir);
            if (!Directory.Exists(strAppConfigBackupFolderPath))
            {
                this.CreateDirectory(strAppConfigBackupFolderPath);
            }

            if (File.Exists(strAppConfigPath))
            {
                // The engine state is saved just before the copy, and only when a settings file
                // already exists.
                HwpEngineSiteCli.GetInstance().SaveState();

                this.FileCopy(strAppConfigPath, string.Format(@"{0}\{1}", strAppConfigBackupFolderPath, strAppConfig), true);
            }

            // The user-defined data is written to the backup folder even when no settings file
            // existed to copy.
            this.OnSaveUserDefinedData(strAppConfigBackupFolderPath);
        }

        /// <summary>
        /// Delete user's config
        /// </summary>
        public override void OnDeleteLocalConfigs()
        {
            // Remove config file
            if (Directory.Exists(PathManager.AppConfigInfoPath))
            {
                // AppConfigInfoPath is treated as a folder here and is removed as a whole, taking
                // the mirrored settings file and the user data file with it.
                Talretec.Util.PathUtil.Remove(PathManager.AppConfigInfoPath);
            }
        }

        /// <summary>
        /// Restore user's config
        /// </summary>
        public override void OnRestoreLocalConfigs()
        {
            string sVersion = PathManager.VersionName;
            string strAppConfig = string.Format("Config{0}.json", sVersion);

            string strAppConfigPath = string.Format("{0}{1}", PathManager.AppDataUserAppDir, strAppConfig);
            string strAppConfigBackupPath = string.Format(@"{0}\backup\{1}", PathManager.AppDataUserAppDir, strAppConfig);

            // The dotted form is needed only for the registry key; the JSON file names above use
            // the undotted version name.
            sVersion = (sVersion.Insert(sVersion.Length - 1, ".")).ToString();

            RegistryKey userDataFilePaths = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(sVersion).CreateSubKey("UserDataFilePaths");
            // The captured path is written back only when the value already exists. A missing
            // value is just created empty, and the field is reset either way.
            if (userDataFilePaths.GetValue("UserDataFilePath") == null)
            {
                userDataFilePaths.SetValue("UserDataFilePath", "");
            }
            else if (this.userDataFilePath != null)
            {
                userDataFilePaths.SetValue("UserDataFilePath", this.userDataFilePath, RegistryValueKind.String);
            }
            this.userDataFilePath = string.Empty;

            if (File.Exists(strAppConfigBackupPath))
            {
                // The backup settings overwrite the live file, and LoadState follows so the engine
                // picks up the restored copy.
                this.FileCopy(strAppConfigBackupPath, strAppConfigPath, true);
                HwpEngineSiteCli.GetInstance().LoadState();
            }

            string sAppConfigBackupFolderPath = string.Format(@"{0}\backup", PathManager.AppDataUserAppDir);
            // User data is restored without merging and before the backup folder is removed, since
            // the load reads from that folder.
            this.OnApplyUserDefinedData(sAppConfigBackupFolderPath, false);
            if (Directory.Exists(sAppConfigBackupFolderPath))
            {
                Talretec.Util.PathUtil.Remove(sAppConfigBackupFolderPath);
            }
        }

        /// <summary>
        /// Changed autosave config when the config is changed on configEngine
        /// </summary>
        public override void OnChangedAutosaveConfigs()
        {
            bool bAutoSaveOnline = this.IsAutoSaveOnline();
            HwpEngineSiteCli hwpSite = HwpEngineSiteCli.GetInstance();
            hwpSite.SetProperty((int)HwpProperty.P_OPTION_DOC_setTimeOutAutoSave, bAutoSaveOnline);

            bool bIdleAutoSaveOnline = this.IsIdleAutoSaveOnline();
            hwpSite.SetProperty((int)HwpProperty.P_OPTION_DOC_setTimeOutAutoSaveIdle, bIdleAutoSaveOnline);

            int nIdleAutoSaveOnlineInterval = this.GetIdleAutoSaveOnlineInterval();
            // The interval is multiplied by 60 before it is handed to the engine, so a value of 5
            // is passed as 300.
            hwpSite.SetProperty((int)HwpProperty.P_OPTION_DOC_setTimeOutAutoSaveIdleInterval, nIdleAutoSaveOnlineInterval * 60);
        }

        /// <summary>
        /// Works as the reverse of OnSaveAppConfig: it copies the mirrored settings from the config
        /// folder back to app-data. It returns true only when that file exists and the copy
        /// succeeds.
        /// </summary>
        private bool OnApplyAppConfig()
        {
            bool bRet = false;

            string sVersion = PathManager.VersionName;
            string strAppConfig = string.Format("Config{0}.json", sVersion);

            string strAppConfigPath = string.Format("{0}{1}", PathManager.AppDataUserAppDir, strAppConfig);
            string strAppConfigBackupPath = string.Format(@"{0}\{1}", PathManager.AppConfigInfoPath, strAppConfig);

            if (File.Exists(strAppConfigBackupPath))
            {
                if (this.FileCopy(strAppConfigBackupPath, strAppConfigPath, true))
                {
                    HwpEngineSiteCli hwp = HwpEngineSiteCli.GetInstance();
                    hwp.LoadState();

                    bRet = true;

                    // After a successful load, the registry save location points at the app-data
                    // folder, which OnSaveUserDefinedData then uses.
                    sVersion = (sVersion.Insert(sVersion.Length - 1, ".")).ToString();

                    Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(sVersion).CreateSubKey("UserDataFilePaths").SetValue("UserDataFilePath", PathManager.AppDataUserAppDir, RegistryValueKind.String);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Always saves the engine state first, then mirrors the app-data settings file into the
        /// config folder. It returns false if the file is absent or the copy fails.
        /// </summary>
        private bool OnSaveAppConfig()
        {
            bool bRet = false;

            HwpEngineSiteCli hwp = HwpEngineSiteCli.GetInstance();
            hwp.SaveState();

            string sVersion = PathManager.VersionName;
            string strAppConfig = string.Format("Config{0}.json", sVersion);

            string strAppConfigPath = string.Format("{0}{1}", PathManager.AppDataUserAppDir, strAppConfig);
            string strAppConfigBackupPath = string.Format(@"{0}\{1}", PathManager.AppConfigInfoPath, strAppConfig);

            if (File.Exists(strAppConfigPath))
            {
                if (this.FileCopy(strAppConfigPath, strAppConfigBackupPath, true))
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Loads UserDataFile.udf from the given folder through the engine's load-user-data action.
        /// It returns false when the file is missing, otherwise the action's result.
        /// </summary>
        private bool OnApplyUserDefinedData(string path, bool merge)
        {
            bool bRet = false;

            string udfFileFullPath = string.Format(@"{0}\UserDataFile.udf", path);
            if (File.Exists(udfFileFullPath))
            {
                HwpAction hwpExecAction = new HwpAction(HwpActionManager.GetInstance());
                HwpActionContext hwpActionContextLoadUserData = new HwpActionContext((int)HwpCommand.EnumCommandCli.AT_Load_UserData);
                HwpActionManager.GetInstance().CreateAction(hwpExecAction, hwpActionContextLoadUserData);

                if (hwpExecAction == null)
                {
                    hwpActionContextLoadUserData?.Dispose();
                    return false;
                }

                BriraTor.TalretecParameterSet hwpExecParamSet = new BriraTor.TalretecParameterSet((int)HwpCommand.ParameterSetIDCli.PI_File_OpenSave);
                hwpExecParamSet.SetString((int)HwpCommand.File_OpenSaveCli.Item.FileName, udfFileFullPath);

                // The two flags are set as opposites: merge turns the merge-info open method on
                // and the style option off, while no merge does the reverse.
                if (merge)
                {
                    hwpExecParamSet.SetInt((int)HwpCommand.File_OpenSaveCli.Item.FileOpenMethod, (int)HwpCommand.File_OpenSaveCli.AttrFileOpenMethod.ProhibitOverwriteMergeInfo, 1);
                    hwpExecParamSet.SetInt((int)HwpCommand.File_OpenSaveCli.Item.KeepformatMethod, (int)HwpCommand.File_OpenSaveCli.AttrKeepformatMethod.DoNotkeepStyle, 0);
                }
                else
                {
                    hwpExecParamSet.SetInt((int)HwpCommand.File_OpenSaveCli.Item.FileOpenMethod, (int)HwpCommand.File_OpenSaveCli.AttrFileOpenMethod.ProhibitOverwriteMergeInfo, 0);
                    hwpExecParamSet.SetInt((int)HwpCommand.File_OpenSaveCli.Item.KeepformatMethod, (int)HwpCommand.File_OpenSaveCli.AttrKeepformatMethod.DoNotkeepStyle, 1);
                }

                bRet = hwpExecAction.Execute(hwpActionContextLoadUserData, hwpExecParamSet);

                // The parameter set, context and action are disposed after Execute, whether or not
                // it succeeded.
                hwpExecParamSet.Dispose();
                hwpExecParamSet = null;

                hwpActionContextLoadUserData?.Dispose();
                hwpExecAction.Dispose();
                hwpExecAction = null;
            }

            return bRet;
        }

        /// <summary>
        /// Runs the engine's save-user-data action, writing UserDataFile.udf into the given folder.
        /// It also passes a save path taken from the registry value, or the app-data folder when
        /// that value is empty.
        /// </summary>
        private bool OnSaveUserDefinedData(string path)
        {
            HwpAction hwpExecAction = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext hwpActionContextSaveUserData = new HwpActionContext((int)HwpCommand.EnumCommandCli.AT_Save_UserData);
            HwpActionManager.GetInstance().CreateAction(hwpExecAction, hwpActionContextSaveUserData);

            if (hwpExecAction == null)
            {
                hwpActionContextSaveUserData?.Dispose();
                return false;
            }

            BriraTor.TalretecParameterSet hwpExecParamSet = new BriraTor.TalretecParameterSet(12347);

            string version = PathManager.VersionName;
            version = (version.Insert(version.Length - 1, ".")).ToString();

            RegistryKey userDataFilePaths = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(version).CreateSubKey("UserDataFilePaths");
            // A missing value is created as empty, so the ToString call below has a value to read.
            if (userDataFilePaths.GetValue("UserDataFilePath") == null)
            {
                userDataFilePaths.SetValue("UserDataFilePath", "");
            }

            string strUserDataFilePath = "";
            string strSettingtDataFilePath = userDataFilePaths.GetValue("UserDataFilePath").ToString();
            if (strSettingtDataFilePath.Length > 0)
            {
                strUserDataFilePath = strSettingtDataFilePath;
            }
            else
            {
                // An empty registry value, as left by OnApplyConfigs when no settings copy
                // happened, falls back to the app-data folder.
                strUserDataFilePath = string.Format("{0}", PathManager.AppDataUserAppDir);
            }

            hwpExecParamSet.SetInt((int)HwpCommand.File_OpenSaveCli.Item.KeepformatMethod, 4, 1);
            hwpExecParamSet.SetString((int)HwpCommand.File_OpenSaveCli.Item.FilePathForSave, strUserDataFilePath);

            string udfFileFullPath = string.Format(@"{0}\UserDataFile.udf", path);
            hwpExecParamSet.SetString(28678, udfFileFullPath);

            // The result of Execute is returned after the native objects are disposed.
            bool Ret = hwpExecAction.Execute(hwpActionContextSaveUserData, hwpExecParamSet);

            hwpExecParamSet.Dispose();
            hwpExecParamSet = null;

            hwpActionContextSaveUserData?.Dispose();
            hwpExecAction.Dispose();
            hwpExecAction = null;

            return Ret;
        }
    }
}
