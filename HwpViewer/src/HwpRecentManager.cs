/*
 * Stores user settings in two forms: lists kept as small XML fragments through the static
 * IniManager, and single flags and counts kept as numbered engine properties through
 * HwpEngineSiteCli. The recent numbering list is read from the base class, reordered in memory as
 * a most-recently-used list and then written back whole. Status bar, frame view and typing speed
 * data are saved by clearing the stored elements of a kind and adding one XML element per
 * dictionary entry; loading reads them back by position and parses each element. The property
 * overrides read an engine value into a preset local and pass assigned values straight back to the
 * engine.
 */
using System;
using System.Collections.Generic;
using HwpEngineWrapper;
using System.Xml;
using System.Text;
using System.Globalization;
using Hwp.Dlg;

namespace Hwp
{
    /// <summary>
    /// 최근 사용한 문서 및 폰트 이름 데이터를 관리한다. 
    /// </summary>
    class HwpRecentManager : HwpDlgRecentManager
    {
        #region 생성자 메서드 - public HwpRecentManager()
        public HwpRecentManager() { }
        #endregion

        /// <summary>
        /// Moves or adds one numbering choice to the front of the recent list for ctrlid, keeps at
        /// most maxCount entries, then rewrites the stored list. Example with maxCount 3 and a
        /// stored list of A, B, C: adding B removes it and inserts it first, giving B, A, C. Adding
        /// a new D to A, B, C drops C and gives D, A, B.
        /// </summary>
        public void AddNumbering(string ctrlid, int groupindex, int index, int maxCount)
        {
            string element = "RecentNumbering";
            List<HwpDlgRecentManager.NumberingItem> nums = GetNumbering(ctrlid);
            // A null list from storage is treated as an empty list.
            if (nums == null)
            {
                nums = new List<HwpDlgRecentManager.NumberingItem>();
            }
            else
            {
                foreach (HwpDlgRecentManager.NumberingItem item in nums)
                {
                    if (item.IsEqual(groupindex, index))
                    {
                        // The break is required: the list is changed while foreach walks it, and
                        // continuing the loop would throw InvalidOperationException.
                        nums.Remove(item);
                        break;
                    }
                }
            }
            // This check runs after any duplicate was removed, so re-adding an entry that is
            // already in a full list does not drop the oldest entry.
            if (nums.Count == maxCount)
            {
                nums.RemoveAt(maxCount - 1);
            }
            
            // The values are stored as strings. The new entry goes first, so the list runs from
            // newest to oldest.
            nums.Insert(0, new HwpDlgRecentManager.NumberingItem(groupindex.ToString(), index.ToString()));          

            // Clears the stored entries for ctrlid before writing the list back one item at a time
            // in its new order.
            ResetItem(element, ctrlid);
            foreach (HwpDlgRecentManager.NumberingItem item in nums)
            {
                AddNumberItem(element, ctrlid, item.GroupIndex, item.ItemIndex);
            }
        }

        /// <summary>
        /// Reads the list for ctrlid from the same RecentNumbering element that AddNumbering
        /// writes.
        /// </summary>
        public List<HwpDlgRecentManager.NumberingItem> GetNumbering(string ctrlid)
        {
            List<HwpDlgRecentManager.NumberingItem> retItem = new List<HwpDlgRecentManager.NumberingItem>();
            string element = "RecentNumbering";
            return GetNumberItem(element, ctrlid);
        }

        public int GetNumberingCount(string ctrlid)
        {
            string element = "RecentNumbering";
            return GetItemCount(element, ctrlid);
        }

        #region 옵션값 관리

        /// <summary>
        /// 셀 보호 혹은 필드 이름 보이기 등 데이터 값 불러오기. 
        /// </summary>
        /// <param name="group">그룹</param>
        /// <param name="item">키값</param>
        /// <returns>"true"일 땐 참, "false"일 땐 거짓을 리턴.</returns>
        public bool GetToggleOption(string group, string item)
        {
            // Only the first stored value is examined, because the loop returns on its first pass.
            // If nothing is stored, the result is false.
            foreach (string val in GetItem(group, item))
            {
                // CompareTo is case-sensitive, so only the lowercase text "true" written by
                // SetToggleOption reads as true; "True" or any other text reads as false.
                return val.CompareTo("true") == 0 ? true : false;
            }
            return false;
        }

        /// <summary>
        /// 셀 보호 혹은 필드 이름 보이기 등 데이터 값 변경하기. 
        /// </summary>
        /// <param name="group">그룹</param>
        /// <param name="item">키값(ex. 셀 보호는 cell보호, 필드 이름 보이기는 field_name)</param>
        /// <param name="opt">"true"일 땐 true, "false"일 땐 false.</param>
        public void SetToggleOption(string group, string item, bool opt)
        {
            // Clearing before adding keeps this item from piling up entries. GetToggleOption reads
            // only the first entry it finds.
            IniManager.Clear(HwpDlgRecentManager.hwpAppName, group, item);

            string vale; 
            if (opt == true)
            {
                vale = HwpDlgRecentManager.ItemToXml(item, "true");                     
            }
            else
            {
                vale = HwpDlgRecentManager.ItemToXml(item, "false");
            }
            IniManager.AddData(HwpDlgRecentManager.hwpAppName, group, vale);
        }
        #endregion
        #region 번역 언어 설정 값
        /// <summary>
        /// Stored under the Language element of the Translate group, with one value per key.
        /// </summary>
        public void SaveTranslateLanguage(string key, string value)
        {
            IniManager.SetValue(HwpDlgRecentManager.hwpAppName, "Translate", "Language", key, value);
        }

        public string LoadTranslateLanguage(string key)
        {
            string value = IniManager.GetValue(HwpDlgRecentManager.hwpAppName, "Translate", "Language", key);
            // A missing key yields an empty string instead of null, so callers can use the result
            // directly.
            if(value == null)
                return "";

            return value;
        }
        #endregion

        #region 상태 표시줄 설정
        /// <summary>
        /// Clears the StatusbarInfo entries, then writes one element per dictionary id, so the
        /// stored set follows the current dictionary.
        /// </summary>
        public void SaveStatusbarInfos(Dictionary<string, bool> infos)
        {
            IniManager.Clear(PathManager.AppName, "StatusbarInfos", "StatusbarInfo");
            foreach (KeyValuePair<string, bool> item in infos)
            {
                IniManager.AddData(PathManager.AppName, "StatusbarInfos", VisibleInfoToXml("StatusbarInfo", item.Key, item.Value));
            }
        }

        public void LoadStatusbarInfos(Dictionary<string, bool> infos)
        {            
            int cnt = IniManager.GetElementCount(PathManager.AppName, "StatusbarInfos", "StatusbarInfo");
            for (int i = 0; i < cnt; ++i)
            {
                string id = string.Empty;
                // These values apply if the element has no root: id stays empty and visible stays
                // true.
                bool visible = true;

                XmltoVisibleInfo(IniManager.GetElement(PathManager.AppName, "StatusbarInfos", "StatusbarInfo", i), ref id, ref visible);
                // Only ids already in infos are updated. Stored ids the caller did not seed are
                // ignored, and seeded ids with no stored entry keep their preset value. Remove
                // followed by Add replaces the value for an existing key.
                if (infos.TryGetValue(id, out bool _))
                {
                    infos.Remove(id);
                    infos.Add(id, visible);
                }
            }
        }

        /// <summary>
        /// Builds one element without an XML declaration, for example &lt;StatusbarInfo
        /// id="PageInfo" visible="True" /&gt;. bool.ToString gives True or False, and
        /// Convert.ToBoolean in XmltoVisibleInfo reads either back.
        /// </summary>
        static string VisibleInfoToXml(string elementName, string id, bool visible)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            settings.NewLineChars = Environment.NewLine;
            StringBuilder strb = new StringBuilder();

            using (XmlWriter xmlWriter = XmlWriter.Create(strb, settings))
            {
                xmlWriter.WriteStartElement(elementName);
                xmlWriter.WriteAttributeString("id", id);
                xmlWriter.WriteAttributeString("visible", visible.ToString());
                xmlWriter.WriteEndElement();
                xmlWriter.Flush();
            }
            return strb.ToString();
        }

        /// <summary>
        /// Parses one element written by VisibleInfoToXml and fills id and visible. LoadXml throws
        /// on malformed text, and a missing attribute throws when its Value is read. Neither
        /// exception is caught here or in LoadStatusbarInfos or LoadFrameViewInfo.
        /// </summary>
        static void XmltoVisibleInfo(string xml, ref string id, ref bool visible)
        {
            XmlDocument element = new XmlDocument();
            element.LoadXml(xml);
            XmlNode node = element.DocumentElement;
            // With no root element, both outputs keep the values the caller passed in.
            if (null == node) return;

            id = node.Attributes["id"].Value;
            visible = Convert.ToBoolean(node.Attributes["visible"].Value);
        }
        #endregion

        #region 정백수/분당타 설정
        /// <summary>
        /// Each of the three element kinds is cleared and rewritten as id and value attribute
        /// pairs. SortedDictionary enumerates in ascending key order, so the entries are stored
        /// sorted by id.
        /// </summary>
        public void SaveTypingSpeed(
            SortedDictionary<int, int> toastInfos,
            SortedDictionary<int, int> dayInfos,
            SortedDictionary<int, int> monthInfos)
        {
            IniManager.Clear(PathManager.AppName, "TypingSpeed", "ToastInfo");
            IniManager.Clear(PathManager.AppName, "TypingSpeed", "DayInfo");
            IniManager.Clear(PathManager.AppName, "TypingSpeed", "MonthInfo");

            string[] attrNames = { "id", "value" };
            foreach (KeyValuePair<int, int> item in toastInfos)
            {
                string[] attrValues = { item.Key.ToString(), item.Value.ToString() };
                IniManager.AddData(PathManager.AppName, "TypingSpeed", "ToastInfo", attrNames, attrValues);
            }

            foreach (KeyValuePair<int, int> item in dayInfos)
            {
                string[] attrValues = { item.Key.ToString(), item.Value.ToString() };
                IniManager.AddData(PathManager.AppName, "TypingSpeed", "DayInfo", attrNames, attrValues);
            }

            foreach (KeyValuePair<int, int> item in monthInfos)
            {
                string[] attrValues = { item.Key.ToString(), item.Value.ToString() };
                IniManager.AddData(PathManager.AppName, "TypingSpeed", "MonthInfo", attrNames, attrValues);
            }
        }

        /// <summary>
        /// Reads back the three lists written by SaveTypingSpeed into the caller's dictionaries,
        /// which are added to rather than cleared first.
        /// </summary>
        public void LoadTypingSpeed(
            SortedDictionary<int, int> toastInfos, 
            SortedDictionary<int, int> dayInfos, 
            SortedDictionary<int, int> monthInfos)
        {
            // One XmlDocument is reused for every entry; each LoadXml replaces its previous
            // content.
            XmlDocument element = new XmlDocument();

            int cnt = IniManager.GetElementCount(PathManager.AppName, "TypingSpeed", "ToastInfo");
            for (int i = 0; i < cnt; ++i)
            {
                try
                {
                    element.LoadXml(IniManager.GetElement(PathManager.AppName, "TypingSpeed", "ToastInfo", i));
                    int id = Int32.Parse(element.DocumentElement.Attributes["id"].Value);
                    int value = Int32.Parse(element.DocumentElement.Attributes["value"].Value);
                    // The parsed date is discarded. The call only checks that the id forms a real
                    // yyyyMMdd date; an id whose month part is 13, for example, throws, and the
                    // entry is skipped.
                    DateTime.ParseExact(id.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None);
                    // Add throws on an id that is already present, whether it came from an earlier
                    // stored entry or from the caller, so the first value for an id is kept and
                    // later ones are skipped.
                    toastInfos.Add(id, value);
                }
                catch (Exception)
                {
                    // Any failure drops only that entry and loading continues. Failures include
                    // malformed XML, a missing attribute, a non-numeric value, an invalid date and
                    // a duplicate id.
                    continue;
                }
            }

            cnt = IniManager.GetElementCount(PathManager.AppName, "TypingSpeed", "DayInfo");
            for (int i = 0; i < cnt; ++i)
            {
                try
                {
                    element.LoadXml(IniManager.GetElement(PathManager.AppName, "TypingSpeed", "DayInfo", i));
                    int id = Int32.Parse(element.DocumentElement.Attributes["id"].Value);
                    int value = Int32.Parse(element.DocumentElement.Attributes["value"].Value);
                    DateTime.ParseExact(id.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None);
                    dayInfos.Add(id, value);
                }
                catch (Exception)
                {
                    continue;
                }
            }


            cnt = IniManager.GetElementCount(PathManager.AppName, "TypingSpeed", "MonthInfo");
            for (int i = 0; i < cnt; ++i)
            {
                try
                {
                    element.LoadXml(IniManager.GetElement(PathManager.AppName, "TypingSpeed", "MonthInfo", i));
                    int id = Int32.Parse(element.DocumentElement.Attributes["id"].Value);
                    int value = Int32.Parse(element.DocumentElement.Attributes["value"].Value);
                    // Month entries use a six-digit yyyyMM id, so an eight-digit day id in this
                    // list fails the check and is skipped.
                    DateTime.ParseExact(id.ToString(), "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None);
                    monthInfos.Add(id, value);
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }
        #endregion

        #region 표/그림 프레임 표시
        /// <summary>
        /// Writes one FrameViewInfo element per entry, in the same format as the status bar
        /// settings.
        /// </summary>
        public void SaveFrameViewInfo(Dictionary<string, bool> infos)
        {
            IniManager.Clear(HwpDlgRecentManager.hwpAppName, "FrameViewInfos", "FrameViewInfo");
            foreach (KeyValuePair<string, bool> item in infos)
            {
                IniManager.AddData(PathManager.AppName, "FrameViewInfos", VisibleInfoToXml("FrameViewInfo", item.Key, item.Value));
            }
        }

        /// <summary>
        /// Unlike LoadStatusbarInfos, this adds every stored id instead of updating known ones.
        /// Dictionary.Add throws ArgumentException if infos already holds an id or an id repeats in
        /// storage, so callers must pass a dictionary without those keys.
        /// </summary>
        public void LoadFrameViewInfo(Dictionary<string, bool> infos)
        {
            int cnt = IniManager.GetElementCount(PathManager.AppName, "FrameViewInfos", "FrameViewInfo");
            for (int i = 0; i < cnt; ++i)
            {
                string id = string.Empty;
                bool visible = true;

                XmltoVisibleInfo(IniManager.GetElement(PathManager.AppName, "FrameViewInfos", "FrameViewInfo", i), ref id, ref visible);
                infos.Add(id, visible);
            }
        }
        #endregion

        /// <summary>
        /// The engine-backed properties below share one pattern. The getter presets a local as the
        /// default and passes it by ref to GetProperty, which may overwrite it. The setter passes
        /// the value straight to SetProperty under the same property number.
        /// </summary>
        public override bool IsBallonTip
        {
            get
            {
                bool v = true;
                HwpEngineSiteCli.GetInstance().GetProperty(125, ref v);
                return v;
            }
            set
            {
                HwpEngineSiteCli.GetInstance().SetProperty(125, value);
            }
        }

        public override bool IsShowToastTip
        {
            get
            {
                bool v = true;
                HwpEngineSiteCli.GetInstance().GetProperty(127, ref v);
                return v;
            }
            set
            {
                HwpEngineSiteCli.GetInstance().SetProperty(127, value);
            }
        }

        #region 최근 문서 보기 옵션

        /// <summary>
        /// 최근 열어 본 문서 사용 여부. 
        /// </summary>
        public override bool UseOtherAppRecentFileList
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(111, ref value);
                return value;
            }
            set
            {
                HwpEngineSiteCli.GetInstance().SetProperty(111, value);
            }
        }

        /// <summary>
        /// 열린 문서 사용 여부. 
        /// </summary>
        public override bool UseTempFileRecentFileList
        {
            get
            {
                // Unlike most flags here, this one falls back to false when the engine leaves the
                // value unchanged.
                bool value = false;
                HwpEngineSiteCli.GetInstance().GetProperty(66, ref value);
                return value;
            }
            set
            {
                HwpEngineSiteCli.GetInstance().SetProperty(66, value);
            }
        }

        /// <summary>
        /// 최근 작업하던 문서의 기록을 보여줄지 여부
        /// </summary>
        public override bool IsShowRecentFileList
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(22, ref value); //kEditShowWindowRecentFile
                return value;
            }
            set
            {
                HwpEngineSiteCli.GetInstance().SetProperty(22, value); //kEditShowWindowRecentFile
            }
        }

        /// <summary>
        /// 최대 최근 열어보기 문서 개수. 
        /// </summary>
        public override int MaxRecentFileCount
        {
            get
            {
                int value = 9; //kDefaultRecentWindowFileCount
                HwpEngineSiteCli.GetInstance().GetProperty(23, ref value);
                return value;
            }

            set
            {
                HwpEngineSiteCli.GetInstance().SetProperty(23, value);
            }
        }
        #endregion

        #region 최근 가용 글꼴 보기 옵션

        /// <summary>
        /// 최근 글꼴 최대 보이기수. 
        /// </summary>
        public override int MaxRecentFontCount
        {
            get
            {
                // The preset 5 is returned if the engine does not overwrite the count.
                int value = 5;
                HwpEngineSiteCli.GetInstance().GetProperty(16, ref value);   // kEditRecentFontMaxCount
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(16, value); }
        }

        /// <summary>
        /// 글꼴 미리보기 사용 여부. 
        /// </summary>
        public override bool IsFontNamePreview
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(13, ref value); //kEditRecentFontPreview
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(13, value); }
        }

        public override bool IsCategoryFontNameCombo
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(34, ref value);
                return value;
            }
            set { HwpEngineSiteCli.GetInstance().SetProperty(34, value); }
        }

        /// <summary>
        /// 최근 선택했던 글꼴이 나타남. 
        /// </summary>
        public override bool HasRecentFontName
        {
            get
            {
                // This flag also falls back to false rather than true.
                bool value = false;
                HwpEngineSiteCli.GetInstance().GetProperty(33, ref value);  // kEditRecentFontPut
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(33, value); }
        }

        #endregion

        /// <summary>
        /// 다시 보지 않기 . 
        /// </summary>
        public override void AddLauncherDontShowAgain(string appName, bool dontNotShowAgain)
        {
            // Passing true stores 0 and passing false stores 6. GetLauncherDontShowAgain treats
            // only 6 as false, so the pair round-trips.
            int v = 0;
            if (dontNotShowAgain)
                v = 0; //kOptionLauncherDefaultValue;
            else
                v = 6;

            HwpEngineSiteCli.GetInstance().SetProperty(36, v); //kOptionLauncherDontShowAgain
        }

        public override bool GetLauncherDontShowAgain(string appName)
        {
            // The preset 0 is kept if GetProperty leaves v unchanged, and it reads as true below,
            // as does any stored value other than 6.
            int v = 0;
            HwpEngineSiteCli.GetInstance().GetProperty(36, ref v);  //kOptionLauncherDontShowAgain

            return (6 != v);
        }

        public override bool IsSearchByNamesFirst
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(129, ref value);
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(129, value); }
        }

        public override bool IsNotifyUnLicenseFont
        {
            get
            {
                // This flag also falls back to false.
                bool value = false;
                HwpEngineSiteCli.GetInstance().GetProperty(105, ref value);
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(105, value); }
        }

        public override bool DramezaFontsOnTop
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(35, ref value);   // kEditRecentFontBasicLocation
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(35, value); }
        }

        #region 편집 포커스 서포터 옵션값

        public override bool OptionEditAIEditViewButton
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(99, ref value);
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(99, value); }
        }

        /// <summary>
        /// SmartTag를 사용할 것인지. 
        /// </summary>
        public override bool OptionEditSmartTag
        {
            get
            {
                bool value = true;
                HwpEngineSiteCli.GetInstance().GetProperty(95, ref value);
                return value;
            }

            set { HwpEngineSiteCli.GetInstance().SetProperty(95, value); }
        }
        #endregion
    }
}
