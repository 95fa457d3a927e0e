/*
 * Keeps user history and settings in the ini store, always under the "Hword" section, through
 * IniManager. Each list setting follows one read-modify-rewrite pattern. The getter reads every
 * element of a group and unwraps one attribute with XmlToData. The editor changes that list in
 * memory, then clears the group and writes every entry back with DataToXml. Getters return null,
 * or -1 for the security level, when a group holds nothing, so each editor first swaps in a fresh
 * list. Side frame and status bar visibility are stored as small XML elements with "id" and
 * "visible" attributes, built and parsed by the two private helpers.
 */
using Talretec.Controls.Manager;
using Talretec.Office.Util;

using System.Xml;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Hword
{
    /// <summary>
    ///  이력 및 설정 정보를 ini에 저장하고 불러오는데 사용
    /// </summary>
    public class HwordRecentManager : OfficeRecentManager
    {
        public HwordRecentManager()
        {
        }

        /// <summary>
        /// id와 보임 여부를 xml 요소 문자열로 변환
        /// </summary>
        private static string VisibleInfoToXml(string elementName, string id, bool visible)
        {
            // Omitting the declaration keeps each stored value to one element. For example, id
            // "Outline" with visible true gives <FrameViewInfo id="Outline" visible="True" />.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            settings.NewLineChars = Environment.NewLine;

            StringBuilder builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder, settings))
            {
                writer.WriteStartElement(elementName);
                writer.WriteAttributeString("id", id);
                // bool.ToString writes "True" or "False", which bool.Parse in XmltoVisibleInfo
                // reads back without regard to case.
                writer.WriteAttributeString("visible", visible.ToString());
                writer.WriteEndElement();
                writer.Flush();
            }

            return builder.ToString();
        }

        /// <summary>
        /// xml 요소 문자열에서 id와 보임 여부를 읽어옴
        /// </summary>
        private static void XmltoVisibleInfo(string xml, ref string id, ref bool visible)
        {
            XmlDocument document = new XmlDocument();
            // Malformed XML throws here. A missing "id" or "visible" attribute throws at the reads
            // below, and a "visible" value other than true or false throws in bool.Parse.
            document.LoadXml(xml);

            XmlNode root = document.DocumentElement;
            // When no root element is present, id and visible keep the values the caller passed
            // in.
            if (root == null)
            {
                return;
            }

            id = root.Attributes["id"].Value;
            visible = bool.Parse(root.Attributes["visible"].Value);
        }

        /// <summary>
        /// Moves an address to the front of the recent e-mail list, dropping an earlier copy, then
        /// rewrites the group. For example, stored [b, a] plus a gives [a, b]. The list is not
        /// capped here, so it grows with each new address.
        /// </summary>
        public void AddRecentEmail(string emailAddress)
        {
            // These three names must match those in GetRecentEmailList and RemoveEmail exactly, or
            // entries are written where the getter does not look.
            string groupName = "Hyperlink";
            string elementName = "RecentEmail";
            string attributeName = "Address";
            List<string> recentEmailList;

            recentEmailList = GetRecentEmailList();

            // A null list means nothing is stored yet, so a fresh list gives the insert below a
            // target.
            if (recentEmailList == null)
            {
                recentEmailList = new List<string>();
            }
            else
            {
                for (int i = 0; i < recentEmailList.Count; i++)
                {
                    // After RemoveAt the index still moves forward, so an element right after a
                    // removed one is skipped.
                    if (recentEmailList[i] == emailAddress)
                    {
                        recentEmailList.RemoveAt(i);
                    }
                }
            }

            // The newest address goes first, so the list runs from most recent to oldest.
            recentEmailList.Insert(0, emailAddress);

            // The group is rewritten wholesale: cleared, then every entry is added back in list
            // order.
            IniManager.Clear("Hword", groupName, elementName, false);

            for (int i = 0; i < recentEmailList.Count; i++)
            {
                // Each AddData appends one element, so the stored order follows the list order,
                // newest first.
                IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, recentEmailList[i]), false);
            }
        }

        /// <summary>
        /// Elements are read in stored order. An element whose unwrapped value is null or empty is
        /// skipped, so the returned list can be shorter than elementCount.
        /// </summary>
        public List<string> GetRecentEmailList()
        {
            string groupName = "Hyperlink";
            string elementName = "RecentEmail";
            string attributeName = "Address";
            var elementCount = IniManager.GetElementCount("Hword", groupName, elementName);

            if (elementCount == 0)
            {
                // An empty store returns null, not an empty list; callers must handle null.
                return null;
            }

            List<string> retList = new List<string>();

            for (int i = 0; i < elementCount; i++)
            {
                string data = XmlToData(IniManager.GetElement("Hword", groupName, elementName, i), attributeName);
                if (string.IsNullOrEmpty(data) == false)
                {
                    retList.Add(data);
                }
            }

            return retList;
        }

        /// <summary>
        /// Drops matching addresses and rewrites the group. When nothing is stored, it still clears
        /// the group and writes nothing back.
        /// </summary>
        public void RemoveEmail(string emailAddress)
        {
            string groupName = "Hyperlink";
            string elementName = "RecentEmail";
            string attributeName = "Address";
            List<string> recentEmailList;

            recentEmailList = GetRecentEmailList();

            if (recentEmailList == null)
            {
                recentEmailList = new List<string>();
            }
            else
            {
                for (int i = 0; i < recentEmailList.Count; i++)
                {
                    if (recentEmailList[i] == emailAddress)
                    {
                        recentEmailList.RemoveAt(i);
                    }
                }
            }

            IniManager.Clear("Hword", groupName, elementName, false);

            for (int i = 0; i < recentEmailList.Count; i++)
            {
                IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, recentEmailList[i]), false);
            }
        }

        /// <summary>
        /// Uses the same move-to-front scheme as AddRecentEmail, in the same "Hyperlink" group but
        /// under another element name, so the two lists are stored apart.
        /// </summary>
        public void AddExistMakeNewFilePath(string filePath)
        {
            string groupName = "Hyperlink";
            string elementName = "ExistMakeNewFileList";
            string attributeName = "List";
            List<string> existMakeNewFileList;

            existMakeNewFileList = GetMakeNewExistFileList();

            if (existMakeNewFileList == null)
            {
                existMakeNewFileList = new List<string>();
            }
            else
            {
                for (int i = 0; i < existMakeNewFileList.Count; i++)
                {
                    // Paths are compared with string equality, which is ordinal and
                    // case-sensitive. For example, "C:\a.doc" and "c:\a.doc" are kept as two
                    // entries.
                    if (existMakeNewFileList[i] == filePath)
                    {
                        existMakeNewFileList.RemoveAt(i);
                    }
                }
            }

            existMakeNewFileList.Insert(0, filePath);

            IniManager.Clear("Hword", groupName, elementName, false);

            for (int i = 0; i < existMakeNewFileList.Count; i++)
            {
                IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, existMakeNewFileList[i]), false);
            }
        }

        public List<string> GetMakeNewExistFileList()
        {
            string groupName = "Hyperlink";
            string elementName = "ExistMakeNewFileList";
            string attributeName = "List";
            var elementCount = IniManager.GetElementCount("Hword", groupName, elementName);

            if (elementCount == 0)
            {
                return null;
            }

            List<string> retList = new List<string>();

            for (int i = 0; i < elementCount; i++)
            {
                string data = XmlToData(IniManager.GetElement("Hword", groupName, elementName, i), attributeName);
                if (string.IsNullOrEmpty(data) == false)
                {
                    // The stored order is kept, so the list runs from most recent to oldest as
                    // AddExistMakeNewFilePath writes it.
                    retList.Add(data);
                }
            }

            return retList;
        }

        /// <summary>
        /// Keeps a single element: the group is cleared before the one value is written, so the
        /// last call wins.
        /// </summary>
        public void AddSecurityLevel(int securityLevel)
        {
            string groupName = "Macro";
            string elementName = "SecurityLevel";
            string attributeName = "Level";

            IniManager.Clear("Hword", groupName, elementName, false);
            IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, Convert.ToString(securityLevel)), false);
        }

        public int GetSecurityLevel()
        {
            string groupName = "Macro";
            string elementName = "SecurityLevel";
            string attributeName = "Level";
            // -1 means no level is stored. A non-numeric stored value makes int.Parse throw.
            int retValue = -1;

            // With no stored element this returns -1, as does an element whose value is empty.
            var elementCount = IniManager.GetElementCount("Hword", groupName, elementName);
            if (elementCount == 0)
            {
                return retValue;
            }

            // Only element 0 is read, which AddSecurityLevel keeps as the only one.
            string data = XmlToData(IniManager.GetElement("Hword", groupName, elementName, 0), attributeName);
            if (string.IsNullOrEmpty(data) == true)
            {
                return retValue;
            }

            retValue = int.Parse(data);
            return retValue;
        }
        /// <summary>
        /// Adding an existing label first removes it, then appends it. For example, [A, B, C] plus
        /// A gives [B, C, A].
        /// </summary>
        public void AddCaptionLabel(string label)
        {
            string groupName = "Caption";
            string elementName = "label";
            string attributeName = "new";
            List<String> labelList;

            labelList = GetCaptionLabelList();

            if (labelList == null)
            {
                labelList = new List<string>();
            }
            else
            {
                for (int i = 0; i < labelList.Count; i++)
                {
                    if (labelList[i] == label)
                    {
                        labelList.RemoveAt(i);
                    }
                }
            }

            // Labels are appended, so they keep the order in which they were first added.
            labelList.Insert(labelList.Count, label);

            IniManager.Clear("Hword", groupName, elementName, false);

            for (int i = 0; i < labelList.Count; i++)
            {
                IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, labelList[i]), false);
            }
        }
        /// <summary>
        /// Replaces the label at a position. With nothing stored, the index is ignored and the
        /// label becomes the only entry. Unlike AddCaptionLabel, this makes no duplicate check, so
        /// the same label can end up stored twice.
        /// </summary>
        public void SetCaptionLabel(int index, string label)
        {
            string groupName = "Caption";
            string elementName = "label";
            string attributeName = "new";
            List<String> labelList;

            labelList = GetCaptionLabelList();

            if (labelList == null)
            {
                labelList = new List<string>();
                IniManager.Clear("Hword", groupName, elementName, false);
                IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, label), false);
            }
            else
            {
                // The label at the index is replaced; an index outside the list appends the label.
                if (index >= 0 && index < labelList.Count)
                {
                    labelList[index] = label;
                }
                else
                {
                    labelList.Add(label);
                }
                IniManager.Clear("Hword", groupName, elementName, false);
                for (int i = 0; i < labelList.Count; i++)
                {
                    IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, labelList[i]), false);
                }
            }
        }
        /// <summary>
        /// Uses the same read scheme as GetRecentEmailList: stored order, empty values skipped, and
        /// null when the group is empty.
        /// </summary>
        public List<string> GetCaptionLabelList()
        {
            string groupName = "Caption";
            string elementName = "label";
            string attributeName = "new";
            var elementCount = IniManager.GetElementCount("Hword", groupName, elementName);

            if (elementCount == 0)
            {
                return null;
            }

            List<string> retList = new List<string>();

            for (int i = 0; i < elementCount; i++)
            {
                string data = XmlToData(IniManager.GetElement("Hword", groupName, elementName, i), attributeName);
                if (string.IsNullOrEmpty(data) == false)
                {
                    retList.Add(data);
                }
            }

            return retList;
        }

        /// <summary>
        /// Drops every match it reaches and rewrites the whole "Caption" group. When nothing is
        /// stored, the group is cleared and stays empty.
        /// </summary>
        public void RemoveCaptionLabel(string label)
        {
            string groupName = "Caption";
            string elementName = "label";
            string attributeName = "new";
            List<string> labelList;

            labelList = GetCaptionLabelList();

            if (labelList == null)
            {
                labelList = new List<string>();
            }
            else
            {
                for (int i = 0; i < labelList.Count; i++)
                {
                    if (labelList[i] == label)
                    {
                        labelList.RemoveAt(i);
                    }
                }
            }

            IniManager.Clear("Hword", groupName, elementName, false);

            for (int i = 0; i < labelList.Count; i++)
            {
                IniManager.AddData("Hword", groupName, DataToXml(elementName, attributeName, labelList[i]), false);
            }
        }

        /// <summary>
        /// Writes one key through SetValue instead of clearing and re-adding a group the way the
        /// list methods do.
        /// </summary>
        public void SaveTranslateLanguage(string key, string value)
        {
            IniManager.SetValue("Hword", "Translate", "Language", key, value, false);
        }

        /// <summary>
        /// Reads the value that SaveTranslateLanguage wrote for the same key, from the same group
        /// and element.
        /// </summary>
        public string LoadTranslateLanguage(string key)
        {
            return IniManager.GetValue("Hword", "Translate", "Language", key, false);
        }

        /// <summary>
        /// 사이드바 프레임의 보임 여부 ini에 저장
        /// </summary>
        /// <param name="infos"></param>
        public void SaveFrameViewInfo(Dictionary<string, bool> infos)
        {
            // The whole group is replaced, so a key missing from the dictionary is dropped from
            // storage.
            IniManager.Clear("Hword", "FrameViewInfos", "FrameViewInfo", false);

            // Each entry becomes one XML element, written in the dictionary's enumeration order.
            foreach (var info in infos)
            {
                IniManager.AddData("Hword", "FrameViewInfos", HwordRecentManager.VisibleInfoToXml("FrameViewInfo", info.Key, info.Value), false);
            }
        }

        /// <summary>
        /// 사이드바 프레임의 보임 여부 ini에서 화면에 보여줄 정보를 가져옴
        /// </summary>
        /// <param name="infos"></param>
        public void LoadFrameViewInfo(Dictionary<string, bool> infos)
        {
            var elementCount = IniManager.GetElementCount("Hword", "FrameViewInfos", "FrameViewInfo");
            for (int i = 0; i < elementCount; i++)
            {
                // These defaults are what the caller receives when an element has no root: an
                // empty name and visible set to true.
                string name = string.Empty;
                bool show = true;

                HwordRecentManager.XmltoVisibleInfo(IniManager.GetElement("Hword", "FrameViewInfos", "FrameViewInfo", i), ref name, ref show);
                // Add throws if the dictionary already holds the key or if the stored data repeats
                // a key.
                infos.Add(name, show);
            }
        }

        /// <summary>
        /// 상태표시줄 항목 보임 정보 ini에 저장
        /// </summary>
        /// <param name="infos"></param>
        public void SaveStatusbarInfos(Dictionary<string, bool> infos)
        {
            // Clears and rewrites the status bar group the same way SaveFrameViewInfo does, under
            // its own group and element names.
            IniManager.Clear("Hword", "StatusbarInfos", "StatusbarInfo", false);

            foreach (var info in infos)
            {
                IniManager.AddData("Hword", "StatusbarInfos", HwordRecentManager.VisibleInfoToXml("StatusbarInfo", info.Key, info.Value), false);
            }
        }

        /// <summary>
        /// 상태표시줄 항목 보임 정보 ini에서 화면에 보여줄 정보를 가져옴
        /// </summary>
        /// <param name="infos"></param>
        public void LoadStatusbarInfos(Dictionary<string, bool> infos)
        {
            // Unlike LoadFrameViewInfo, this never adds keys, so the caller must fill infos with
            // every known item and its default visibility first.
            var elementCount = IniManager.GetElementCount("Hword", "StatusbarInfos", "StatusbarInfo");
            for (int i = 0; i < elementCount; i++)
            {
                string name = string.Empty;
                bool show = true;

                HwordRecentManager.XmltoVisibleInfo(IniManager.GetElement("Hword", "StatusbarInfos", "StatusbarInfo", i), ref name, ref show);

                // current is only the out target; the lookup just tests whether the caller already
                // knows the key.
                bool current;
                // Only keys the caller already has are updated; stored entries for unknown items
                // are ignored.
                if (infos.TryGetValue(name, out current))
                {
                    // Removing and then adding the key replaces its value with the stored
                    // visibility.
                    infos.Remove(name);
                    infos.Add(name, show);
                }
            }
        }
    }
}
