/*
 * Stores finder settings through the inherited IniManager, under the application's name in the
 * DocFinderInfos group, with one section per kind of data: the application version, indexed folder
 * paths, recent search keywords and per-tab column visibility. Each value is written as an XML
 * element built by RecentManager.DataToXml and read back with RecentManager.XmlToData. Writers
 * clear their section and then add every entry again, so a section holds the last list written.
 * List readers return null rather than an empty list when a section has no elements.
 * GetHeaderVisibilityList writes defaults when its section is empty or does not hold exactly one
 * element.
 */
using Talretec.Controls.Manager;
using Talretec.Office.Util;
using Talretec.Util;
using System.Collections.Generic;

namespace TalretecFinder
{
    /// <summary>
    /// FinderApp(.exe)정보를 관리하는.
    /// </summary>
    class TalretecFinderRecentManager : OfficeRecentManager
    {

        public string GetFinderAppVersion()
        {
            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "AppInfo";
            string key = "Version";

            int count = this.IniManager.GetElementCount(appName, group, section);
            // Returns null when the AppInfo section is empty, and CheckIndexedFolder treats that
            // as 0.0.0.0.
            if (count == 0)
                return null;

            return RecentManager.XmlToData(this.IniManager.GetElement(appName, group, section), key);
        }

        public void SetFinderAppVersion(string appVersion)
        {
            // An empty version returns before Clear, so the stored value is kept.
            if (string.IsNullOrEmpty(appVersion) == true)
                return;

            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "AppInfo";
            string key = "Version";

            this.IniManager.Clear(appName, group, section);
            this.IniManager.AddData(appName, group, RecentManager.DataToXml(section, key, appVersion));
        }

        /// <summary>
        /// Keeps indexed folders most-recent first: a stored entry equal to folderDir is removed
        /// and the folder is inserted at the front. Example: with B, A stored, adding A removes it
        /// at index 1 and writes A, B.
        /// </summary>
        public void AddIndexedFolderDir(string folderDir)
        {
            if (string.IsNullOrEmpty(folderDir) == true)
                return;

            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "IndexInfo";
            string key = "IndexedFolderDir";

            List<string> folderDirList = this.GetIndexedFolderDirList();
            if (folderDirList == null)
            {
                folderDirList = new List<string>();
            }
            else
            {
                for (int ii = 0; ii < folderDirList.Count; ii++)
                {
                    // Paths are compared with plain string equality, so entries that differ only
                    // in case or a trailing separator count as different folders.
                    if (folderDirList[ii] == folderDir)
                    {
                        folderDirList.RemoveAt(ii);
                    }
                }
            }
            folderDirList.Insert(0, folderDir);

            // The whole section is rewritten in list order, one element per folder.
            this.IniManager.Clear(appName, group, section);
            for (int ii = 0; ii < folderDirList.Count; ii++)
                this.IniManager.AddData(appName, group, RecentManager.DataToXml(section, key, folderDirList[ii]));
        }

        /// <summary>
        /// Removes entries equal to path and writes the rest back. When nothing is stored, the
        /// section is simply cleared.
        /// </summary>
        public void DeleteIndexedFolderDir(string path)
        {
            if (string.IsNullOrEmpty(path) == true)
                return;

            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "IndexInfo";
            string key = "IndexedFolderDir";

            List<string> folderDirList = this.GetIndexedFolderDirList();
            if (folderDirList == null)
            {
                folderDirList = new List<string>();
            }
            else
            {
                for (int ii = 0; ii < folderDirList.Count; ii++)
                {
                    if (folderDirList[ii] == path)
                    {
                        folderDirList.RemoveAt(ii);
                    }
                }
            }

            this.IniManager.Clear(appName, group, section);
            for (int ii = 0; ii < folderDirList.Count; ii++)
                this.IniManager.AddData(appName, group, RecentManager.DataToXml(section, key, folderDirList[ii]));
        }

        /// <summary>
        /// Returns null for an empty section. Empty values are skipped, so the list can be shorter
        /// than the element count.
        /// </summary>
        public List<string> GetIndexedFolderDirList()
        {
            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "IndexInfo";
            string key = "IndexedFolderDir";

            int count = this.IniManager.GetElementCount(appName, group, section);
            if (count == 0)
                return null;

            List<string> folderDirList = new List<string>();
            for (int ii = 0; ii < count; ii++)
            {
                string folderDir = RecentManager.XmlToData(this.IniManager.GetElement(appName, group, section, ii), key);
                if (string.IsNullOrEmpty(folderDir) == false)
                    folderDirList.Add(folderDir);
            }
            return folderDirList;
        }

        /// <summary>
        /// 기존의 검색어 목록을 추출합니다.
        /// </summary>
        public List<string> GetSearchKeywordList()
        {
            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "SearchInfo";
            string key = "Keyword";

            // Follows the same rules as GetIndexedFolderDirList: null when the section is empty,
            // and blank values skipped.
            int count = this.IniManager.GetElementCount(appName, group, section);
            if (count == 0)
                return null;

            List<string> keywordList = new List<string>();
            for (int ii = 0; ii < count; ii++)
            {
                string keyword = RecentManager.XmlToData(this.IniManager.GetElement(appName, group, section, ii), key);
                if (string.IsNullOrEmpty(keyword) == false)
                    keywordList.Add(keyword);
            }
            return keywordList;
        }

        /// <summary>
        /// 검색어 목록을 기록합니다.
        /// </summary>
        public void SetSearchKeywordList(List<string> keywordList)
        {
            // A null list leaves the stored keywords untouched, while an empty list clears them.
            if (keywordList == null)
                return;

            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string section = "SearchInfo";
            string key = "Keyword";

            this.IniManager.Clear(appName, group, section);
            for (int ii = 0; ii < keywordList.Count; ii++)
                this.IniManager.AddData(appName, group, RecentManager.DataToXml(section, key, keywordList[ii]));
        }

        /// <summary>
        ///  색인 칼럼 보이기 정보를.
        /// </summary>
        /// <param name="tabType"></param>
        /// <returns></returns>
        public List<string> GetHeaderVisibilityList(int tabType)
        {
            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string[] sectionList = { "ToTalHeaderInfo", "DocHeaderInfo", "FileHeaderInfo", "FolderHeaderInfo"};
            string[] keySet = { "name", "size", "type", "date", "author", "path" };
            // tabType selects one of the four section names and must be 0 to 3; any other value
            // makes the array index throw IndexOutOfRangeException.
            string section = sectionList[tabType];

            // 헤더 보이기 여부 초기값
            string[] defaultHeadervisibilityValue = { "true", "false", "false", "true", "false", "true" };
            // With zero elements or more than one, the six defaults are written, showing name,
            // date and path and hiding size, type and author. The values are then read back in
            // keySet order.
            int count = this.IniManager.GetElementCount(appName, group, section);
            if(count == 0)
            {
                // 헤더 보이기 여부 초기값
                this.IniManager.SetData(appName, group, section, keySet, defaultHeadervisibilityValue);
            }
            else if (count != 1)
            {
                // 헤더 보이기 여부 초기값
                this.IniManager.SetData(appName, group, section, keySet, defaultHeadervisibilityValue);
            }
            return RecentManager.XmlToData(this.IniManager.GetElement(appName, group, section), keySet);
        }

        /// <summary>
        /// 색인 칼럼 Show/Hide 정보를 기록합니다.
        /// </summary>
        /// <param name="tabType"></param>
        /// <param name="headerInfo"></param>
        public void SetHeaderVisibilityList(int tabType, List<string> headerInfo)
        {
            if (headerInfo == null)
                return;

            string appName = this.PathManager.AppName;
            string group = "DocFinderInfos";
            string[] sectionList = { "ToTalHeaderInfo", "DocHeaderInfo", "FileHeaderInfo", "FolderHeaderInfo" };
            string[] keySet = { "name", "size", "type", "date", "author", "path" };
            // The list must hold exactly six values, matched by position to name, size, type,
            // date, author and path; any other count writes nothing.
            if (headerInfo.Count != keySet.Length)
                return;
            
            // Clearing first leaves only the six values set below, under the same tabType range
            // rule as the getter.
            this.IniManager.Clear(appName, group, sectionList[tabType]);
            for (int ii = 0; ii < headerInfo.Count; ii++)
            {
                this.IniManager.SetValue(appName, group, sectionList[tabType], keySet[ii], headerInfo[ii]);
            }
        }
    }
}
