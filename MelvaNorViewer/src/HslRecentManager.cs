/*
 * Keeps a newest-first list of opened documents in the "MelvaNor" section of the ini manager,
 * storing each entry as one XML element string. AddLastFileList reads the stored entries through
 * GetMelvaNorLastFileListInfos and drops any matching entry. It then puts the new entry at the
 * front, cuts the list to 50 and rewrites the whole section. XmlToMelvaNorLastFileListInfo and
 * MelvaNorLastFileListInfoToXml are the two directions of the per-entry format and must use the
 * same attribute names. The rewrite sits between IniManager.Lock and Unlock, and Clear runs before
 * AddDatas so the section holds only the new list.
 */
using Talretec.Controls.Manager;
using Talretec.Office.Util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Hsl
{
    /// <summary>
    /// 최근 문서 관리자
    /// </summary>
    public class HslRecentManager : OfficeRecentManager
    {
        #region [Public Method] =====================================================

        /// <summary>
        /// 최근 문서 리스트 추가
        /// </summary>
        /// <param name="data">최근 문서 데이터</param>
        public override void AddLastFileList(RecentFileData data)
        {
            if (data == null)
            {
                return;
            }

            if ((this.IniManager == null) || (this.PathManager == null))
            {
                return;
            }

            // An entry without a path, an application name or a modified time is ignored without
            // any change to the stored list.
            if (string.IsNullOrEmpty(data.PathName) || 
                string.IsNullOrEmpty(data.AppName) ||
                string.IsNullOrEmpty(data.LastPageIndex.ToString()) ||                
                string.IsNullOrEmpty(data.LastModifiedTime))
            {
                return;
            }

            List<RecentFileData> allFileList = GetMelvaNorLastFileListInfos(this.IniManager);
            if (allFileList == null)
            {
                return;
            }

            RecentFileData existItem = null;

            foreach (RecentFileData item in allFileList)
            {
                // A match needs both the same path and the same modified-time string, so reopening
                // a file whose modified time has changed adds a second entry for that path instead
                // of moving the old one.
                if ((data.LastModifiedTime == item.LastModifiedTime) &&
                    (data.PathName == item.PathName))
                {
                    existItem = item;
                    break;
                }
            }

            if (existItem != null)
            {
                allFileList.Remove(existItem);
            }

            // Index 0 is the newest entry, and TruncateLastFileList relies on this order so that
            // the oldest entries are the ones cut.
            allFileList.Insert(0, data);
            TruncateLastFileList(allFileList);

            this.IniManager.Lock();
            // The old elements are cleared before the new list is added, so the section is
            // replaced as a whole rather than appended to.
            this.IniManager.Clear("MelvaNor", "LastFileListInfos", "LastFileListInfo", false);

            List<string> xmlLastFileListInfos = new List<string>();
            
              for (int i = 0; i < allFileList.Count; i++)
              {
                xmlLastFileListInfos.Add(MelvaNorLastFileListInfoToXml(allFileList[i]));
              }
              
              this.IniManager.AddDatas("MelvaNor", "LastFileListInfos", xmlLastFileListInfos, false);
              // The file is saved under the application name taken from PathManager.
              this.IniManager.Save(this.PathManager.AppName);
              this.IniManager.Unlock();
            
        }
        
        #endregion


        #region [Public Method - 현재 ProcessBase에서는 참조 되지 않는 메소드] ======================================================

        /// <summary>
        /// 최근 문서 리스트 정보를 가져온다.
        /// </summary>
        /// <param name="iniManager">ini 관리자</param>
        public static List<RecentFileData> GetMelvaNorLastFileListInfos(IniManager iniManager)
        {
            List<RecentFileData> allFileList = new List<RecentFileData>();

            // Each returned string is one stored element, and the list keeps the order read, which
            // is newest first when AddLastFileList wrote it.
            List<string> xmlElements = iniManager.GetElements("MelvaNor", "LastFileListInfos", "LastFileListInfo", true);
                  if (xmlElements != null)
            {
                foreach (string xmlElement in xmlElements)
                {
                    allFileList.Add(XmlToMelvaNorLastFileListInfo(xmlElement));
                }
            }
            return allFileList;
        }

        /// <summary>
        /// Xml -> 최근 문서 리스트 정보
        /// </summary>
        /// <param name="xml">xml</param>
        public static RecentFileData XmlToMelvaNorLastFileListInfo(string xml)
        {
            var doc = new XmlDocument();
            // LoadXml throws XmlException on malformed text, and nothing here catches it, so one
            // corrupt element makes the whole read fail.
            doc.LoadXml(xml);
            var el = doc.DocumentElement;

            if (el == null)
            {
                return null;
            }

            var data = new RecentFileData();

            // A missing attribute leaves its field unset, and AppName is not part of the stored
            // element, so it is never restored here.
            if (el.Attributes["PathName"] != null) data.PathName = el.Attributes["PathName"].Value;
            // short.Parse throws on a non-numeric value or on one outside -32768..32767.
            if(el.Attributes["LastPageIndex"] != null) data.LastPageIndex = short.Parse(el.Attributes["LastPageIndex"].Value);
            if(el.Attributes["LastWorkingTime"] != null) data.LastWorkingTime = el.Attributes["LastWorkingTime"].Value;
            if(el.Attributes["LastModifiedTime"] != null) data.LastModifiedTime = el.Attributes["LastModifiedTime"].Value;

            return data;
        }

        /// <summary>
        /// 최근 문서 리스트 정보 -> Xml String을 가져온다.
        /// </summary>
        /// <param name="info">최근 문서 리스트 정보</param>
        protected static string MelvaNorLastFileListInfoToXml(RecentFileData info)
        {
            var setting = new XmlWriterSettings();
            // No declaration is written, so the result is a bare element such as <LastFileListInfo
            // PathName="..." LastPageIndex="3" LastWorkingTime="..." LastModifiedTime="..." />
            // that is stored as one ini data item.
            setting.OmitXmlDeclaration = true;
            setting.Indent = true;
            setting.NewLineChars = Environment.NewLine;
            var build = new StringBuilder();
            using (var writer = XmlWriter.Create(build, setting))
            {
                 writer.WriteStartElement("LastFileListInfo");
                writer.WriteAttributeString("PathName", info.PathName);
                writer.WriteAttributeString("LastPageIndex", info.LastPageIndex.ToString());
                writer.WriteAttributeString("LastWorkingTime", info.LastWorkingTime);
                writer.WriteAttributeString("LastModifiedTime", info.LastModifiedTime);
                writer.WriteEndElement();
                writer.Flush();
            }

            return build.ToString();
        }
        #endregion


        #region [Private Method] ===================================================
        /// <summary>
        /// 50개로 max값 축소
        /// </summary>
        /// <param name="allFileList"></param>
        private void TruncateLastFileList(List<RecentFileData> allFileList)
        {
            if (allFileList == null)
            {
                return;
            }

            if (allFileList.Count == 0)
            {
                return;
            }

            int count = allFileList.Count;
            // Keeps the first 50 entries. For example, with 53 entries RemoveRange(50, 3) drops
            // indexes 50 to 52, which are the three oldest.
            if (50 < count)
            {
                var nTruncateCount = count - 50;
                allFileList.RemoveRange(50, nTruncateCount);
            }
        }
        #endregion

    }

}
