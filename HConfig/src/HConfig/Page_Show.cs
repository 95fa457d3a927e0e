/*
 * Manages the MelvaNor start-file folder. Initialize reads it from the recentInfo XML into
 * startFilePath, seeding a missing attribute, and falls back to the NIS work path or the user's
 * documents folder. DoJobs writes the folder back; for defaults, it also deletes the app's
 * current-user registry key and resets the folder.
 */
using System;
using Microsoft.Win32;

namespace HConfig
{
    class Page_Show : Page_Classes
    {
        Utils utils;
        internal bool isAppDefaultChecked;
        internal bool isUserdataDefaultChecked;
        internal string startFilePath;

        private readonly string regHKCUHShow = @"Software\TALRETEC\MelvaNor\13.0";
        private readonly string melvanorStartFileFolderNodePath = "/root/MelvaNor/ConfigInfo/StartFileFolder";

        public Page_Show(string tag)
        {
            class_Tag = tag;
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            isAppDefaultChecked = false;
            isUserdataDefaultChecked = false;
            startFilePath = "";

            bool isRecentPath = true;
            
            string recentInfoPath = "";
            // Counts as having no recent path only when the lookup fails and returns an empty
            // path.
            if (!utils.recentInfoXml.GetRecentInfoXmlPath(ref recentInfoPath) &&
                string.IsNullOrEmpty(recentInfoPath))
            {
                isRecentPath = false;
            }
            else
            {
                if (!utils.recentInfoXml.LoadXml(recentInfoPath))
                {
                    isRecentPath = false;
                }
                else
                {
                    string value = "";
                    if (!utils.recentInfoXml.GetAttributeValue(melvanorStartFileFolderNodePath, "value", ref value))
                    {
                        if (!utils.recentInfoXml.IsExistNode(melvanorStartFileFolderNodePath))
                        {
                            utils.recentInfoXml.AppendNode(melvanorStartFileFolderNodePath);
                        }

                        // A missing value attribute is seeded with the NIS work path on NIS builds
                        // and the Personal folder otherwise, and that seed becomes startFilePath.
                        if(utils.Is_NIS)
                        {
                            value = utils.nisDefaultWorkPath;
                        }
                        else
                        {
                            value = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        }

                        utils.recentInfoXml.SetAttributeValue(melvanorStartFileFolderNodePath, "value", value);
                    }

                    startFilePath = value;
                }
            }

            // Covers both a missing XML and an empty stored value. On NIS builds the NIS path is
            // used and the method returns; otherwise Personal is tried, then CommonDocuments if
            // Personal resolves empty.
            if (string.IsNullOrEmpty(startFilePath) || !isRecentPath) 
            {
                if (utils.Is_NIS)
                {
                    startFilePath = utils.nisDefaultWorkPath;
                    return result;
                }

                startFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (string.IsNullOrEmpty(startFilePath))
                {
                    startFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                }
            }

            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;
            
            // Nothing is written when MelvaNor is not installed, and false is returned.
            if(!utils.Installed_MelvaNor)
            {
                return false;
            }

            //설치시 초기화(앱/문서)
            if (is_Seleced_Default)
            {
                isAppDefaultChecked = true;
                isUserdataDefaultChecked = true;
            }
            
            // The folder is written first. A user-data reset below overwrites it with the default
            // folder, which, unlike in Initialize, has no CommonDocuments fallback.
            utils.recentInfoXml.SetAttributeValue(melvanorStartFileFolderNodePath, "value", startFilePath);

            if (isAppDefaultChecked)
            {
                utils.RegDeleteKey(Registry.CurrentUser, regHKCUHShow);
            }

            if (isUserdataDefaultChecked)
            {
                if (utils.Is_NIS)
                {
                    startFilePath = utils.nisDefaultWorkPath;
                }
                else
                {
                    startFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                utils.recentInfoXml.SetAttributeValue(melvanorStartFileFolderNodePath, "value", startFilePath);
            }

            return result;
        }
    }
}
