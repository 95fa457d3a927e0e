using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Talretec.Controls.Manager;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The recent info of an office app: on top of the framework's, the find and replace
    /// histories, the recent symbols, shapes and templates, the launcher, PDF and watermark
    /// choices and the OCR convert settings. Lists are kept newest first. The apps' recent managers derive from
    /// it and override the options they keep elsewhere (e.g. in their engine).
    /// </summary>
    public class OfficeRecentManager : RecentManager
    {
        private const int MaxFindStringCount = 10;
        private const int MaxRecentSymbolCount = 30;
        private const int MaxShapeCount = 10;
        private const int MaxFileTemplateCount = 10;

        /// <summary>
        /// The values of a watermark kept in the recent info; the attribute names of the stored
        /// element are these names.
        /// </summary>
        public enum WatermarkInfoType
        {
            Path,
            PictureBrightness,
            PictureConstrast,
            PictureZoom,
            PictureTransparent,
            Brightness,
            Text,
            FontName,
            FontSize,
            FontStyle,
            FontOrientation,
            FontColor,
            FontTransparent,
        }

        #region Options

        public virtual bool IsSearchByNamesFirst
        {
            get { return GetOptionBool("IsSearchByNamesFirst", true); }
            set { SetOptionBool("IsSearchByNamesFirst", value); }
        }

        /// <summary>
        /// Whether the suite's own fonts come first in the font lists.
        /// </summary>
        public virtual bool DramezaFontsOnTop
        {
            get { return GetOptionBool("DramezaFontsOnTop", true); }
            set { SetOptionBool("DramezaFontsOnTop", value); }
        }

        /// <summary>
        /// Whether the smart tags of the editing view are used.
        /// </summary>
        public virtual bool OptionEditSmartTag
        {
            get { return GetOptionBool("EditSmartTag", true); }
            set { SetOptionBool("EditSmartTag", value); }
        }

        private bool GetOptionBool(string elementName, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetString("Option", elementName, "value"), out value) ? value : defaultValue;
        }

        private void SetOptionBool(string elementName, bool value)
        {
            SetString("Option", elementName, "value", value.ToString());
        }

        #endregion

        #region Launcher

        /// <summary>
        /// Whether the user asked not to see the launcher (start page) of the app again.
        /// </summary>
        public virtual bool GetLauncherDontShowAgain(string appName)
        {
            return IniManager.GetValue(appName, "Launcher", "DontShowAgain", "value") == bool.TrueString;
        }

        public virtual void AddLauncherDontShowAgain(string appName, bool dontShowAgain)
        {
            IniManager.SetValue(appName, "Launcher", "DontShowAgain", "value", dontShowAgain.ToString());
        }

        #endregion

        #region Last files

        /// <summary>
        /// Records a document the app closed with where the user stopped (page, times) in the
        /// app's recent list; a pinned or read-only entry of the same file keeps that state.
        /// </summary>
        public virtual void AddLastFileList(RecentFileData data)
        {
            if (data == null || string.IsNullOrEmpty(data.PathName))
            {
                return;
            }
            if (string.IsNullOrEmpty(data.AppName))
            {
                data.AppName = PathManager.AppName;
            }

            foreach (RecentFileData item in GetRecentFileListInfos(data.AppName))
            {
                if (string.Equals(item.PathName, data.PathName, StringComparison.OrdinalIgnoreCase))
                {
                    data.IsFixed = item.IsFixed;
                    data.IsReadOnly = item.IsReadOnly;
                    break;
                }
            }
            AddRecentFileList(data);
        }

        #endregion

        #region Find and replace

        /// <summary>
        /// The texts searched for in the app, newest first.
        /// </summary>
        public List<string> GetFindStringList(string appName)
        {
            return GetStringList(appName, "FindStrings", "FindString");
        }

        public void AddFindString(string appName, string text)
        {
            AddString(appName, "FindStrings", "FindString", text, MaxFindStringCount);
        }

        /// <summary>
        /// The replacement texts used in the app, newest first.
        /// </summary>
        public List<string> GetReplaceStringList(string appName)
        {
            return GetStringList(appName, "ReplaceStrings", "ReplaceString");
        }

        public void AddReplaceString(string appName, string text)
        {
            AddString(appName, "ReplaceStrings", "ReplaceString", text, MaxFindStringCount);
        }

        private List<string> GetStringList(string appName, string groupName, string elementName)
        {
            List<string> result = new List<string>();
            List<string> xmls = IniManager.GetElements(appName, groupName, elementName);
            if (xmls != null)
            {
                foreach (string xml in xmls)
                {
                    string value = XmlToData(xml, "value");
                    if (!string.IsNullOrEmpty(value))
                    {
                        result.Add(value);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the text first; an older copy is dropped and the list keeps maxCount texts.
        /// </summary>
        private void AddString(string appName, string groupName, string elementName, string text, int maxCount)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            List<string> texts = GetStringList(appName, groupName, elementName);
            texts.Remove(text);
            texts.Insert(0, text);
            if (texts.Count > maxCount)
            {
                texts.RemoveRange(maxCount, texts.Count - maxCount);
            }

            List<string> xmls = new List<string>();
            foreach (string item in texts)
            {
                xmls.Add(DataToXml(elementName, "value", item));
            }
            IniManager.Clear(appName, groupName, elementName);
            IniManager.AddDatas(appName, groupName, xmls);
        }

        #endregion

        #region Symbols

        /// <summary>
        /// The symbols last inserted in the app, newest first.
        /// </summary>
        public List<string> GetRecentSymbols(string appName)
        {
            return GetStringList(appName, "RecentSymbols", "RecentSymbol");
        }

        /// <summary>
        /// Puts an inserted symbol first in the recent symbols (as many as the symbol gallery shows).
        /// </summary>
        public void AddRecentSymbol(string appName, string symbol)
        {
            AddString(appName, "RecentSymbols", "RecentSymbol", symbol, MaxRecentSymbolCount);
        }

        #endregion

        #region Shapes

        /// <summary>
        /// The shapes last inserted in the app as (group index, item index) of the shape
        /// gallery, newest first.
        /// </summary>
        public List<KeyValuePair<int, int>> GetShapes(string appName)
        {
            List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();
            List<string> xmls = IniManager.GetElements(appName, "RecentShapes", "RecentShape");
            if (xmls != null)
            {
                foreach (string xml in xmls)
                {
                    List<string> values = XmlToData(xml, new string[] { "GroupIndex", "ItemIndex" });
                    int groupIndex;
                    int itemIndex;
                    if (int.TryParse(values[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out groupIndex) &&
                        int.TryParse(values[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out itemIndex))
                    {
                        result.Add(new KeyValuePair<int, int>(groupIndex, itemIndex));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the shape first; the same shape inserted before is dropped and the list keeps ten
        /// shapes.
        /// </summary>
        public void AddShape(string appName, int groupIndex, int itemIndex)
        {
            List<KeyValuePair<int, int>> shapes = GetShapes(appName);
            KeyValuePair<int, int> shape = new KeyValuePair<int, int>(groupIndex, itemIndex);
            shapes.Remove(shape);
            shapes.Insert(0, shape);
            if (shapes.Count > MaxShapeCount)
            {
                shapes.RemoveRange(MaxShapeCount, shapes.Count - MaxShapeCount);
            }

            List<string> xmls = new List<string>();
            foreach (KeyValuePair<int, int> item in shapes)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("RecentShape");
                element.SetAttribute("GroupIndex", item.Key.ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("ItemIndex", item.Value.ToString(CultureInfo.InvariantCulture));
                xmls.Add(element.OuterXml);
            }
            IniManager.Clear(appName, "RecentShapes", "RecentShape");
            IniManager.AddDatas(appName, "RecentShapes", xmls);
        }

        #endregion

        #region File templates

        /// <summary>
        /// The templates last chosen in the app's template dialog, newest first, as a flat list
        /// of the values each was added with (e.g. group, item, group, item, ...).
        /// </summary>
        public List<string> GetFileTemplateRecentInfos()
        {
            List<string> result = new List<string>();
            foreach (List<string> values in GetFileTemplateEntries())
            {
                result.AddRange(values);
            }
            return result;
        }

        /// <summary>
        /// Puts the template (its values, e.g. group and item index) first; the same template
        /// chosen before is dropped and the list keeps ten templates.
        /// </summary>
        public void AddFileTemplateRecentInfo(List<string> values)
        {
            if (values == null || values.Count == 0)
            {
                return;
            }

            List<List<string>> entries = GetFileTemplateEntries();
            entries.RemoveAll(item => item.SequenceEqual(values));
            entries.Insert(0, new List<string>(values));
            if (entries.Count > MaxFileTemplateCount)
            {
                entries.RemoveRange(MaxFileTemplateCount, entries.Count - MaxFileTemplateCount);
            }

            List<string> xmls = new List<string>();
            foreach (List<string> entry in entries)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("FileTemplate");
                element.SetAttribute("Count", entry.Count.ToString(CultureInfo.InvariantCulture));
                for (int i = 0; i < entry.Count; i++)
                {
                    element.SetAttribute("Value" + i.ToString(CultureInfo.InvariantCulture), entry[i] ?? string.Empty);
                }
                xmls.Add(element.OuterXml);
            }
            IniManager.Clear(PathManager.AppName, "FileTemplates", "FileTemplate");
            IniManager.AddDatas(PathManager.AppName, "FileTemplates", xmls);
        }

        /// <summary>
        /// The tab the template dialog was closed on; 0 when none is stored.
        /// </summary>
        public int GetFileTemplateTabIndex()
        {
            int index;
            string value = GetString("FileTemplates", "TabIndex", "value");
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? index : 0;
        }

        public void AddFileTemplateTabIndex(int index)
        {
            SetString("FileTemplates", "TabIndex", "value", index.ToString(CultureInfo.InvariantCulture));
        }

        private List<List<string>> GetFileTemplateEntries()
        {
            List<List<string>> entries = new List<List<string>>();
            List<string> xmls = IniManager.GetElements(PathManager.AppName, "FileTemplates", "FileTemplate");
            if (xmls == null)
            {
                return entries;
            }

            foreach (string xml in xmls)
            {
                int count;
                if (!int.TryParse(XmlToData(xml, "Count"), NumberStyles.Integer, CultureInfo.InvariantCulture, out count) || count <= 0)
                {
                    continue;
                }
                List<string> values = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    values.Add(XmlToData(xml, "Value" + i.ToString(CultureInfo.InvariantCulture)) ?? string.Empty);
                }
                entries.Add(values);
            }
            return entries;
        }

        #endregion

        #region Save as PDF

        /// <summary>
        /// Adds the stored PDF export choices of the app (Range, Target, Quality, HiddenSheet,
        /// StartPage, EndPage: the attributes of its SaveAsPdfOption element) to list.
        /// </summary>
        public void GetSaveAsPdfOption(ref List<KeyValuePair<string, string>> list)
        {
            if (list == null)
            {
                list = new List<KeyValuePair<string, string>>();
            }

            string xml = IniManager.GetElement(PathManager.AppName, "SaveAsPdfOptions", "SaveAsPdfOption");
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlAttribute attr in doc.DocumentElement.Attributes)
            {
                list.Add(new KeyValuePair<string, string>(attr.Name, attr.Value));
            }
        }

        #endregion

        #region Watermark

        /// <summary>
        /// The kind of watermark last set in the app; null when none is stored.
        /// </summary>
        public int? GetWatermakrType(string appName)
        {
            return GetNullableInt(appName, "WatermarkInfos", "WatermarkType");
        }

        /// <summary>
        /// Where the last watermark was placed; null when none is stored.
        /// </summary>
        public int? GetWatermarkPlacement(string appName)
        {
            return GetNullableInt(appName, "WatermarkInfos", "WatermarkPlacement");
        }

        /// <summary>
        /// The values of the last picture watermark that are stored; null when none is.
        /// </summary>
        public Dictionary<WatermarkInfoType, string> GetPictureWatermarkInfo(string appName)
        {
            return GetWatermarkInfo(appName, "PictureWatermark");
        }

        /// <summary>
        /// The values of the last text watermark that are stored; null when none is.
        /// </summary>
        public Dictionary<WatermarkInfoType, string> GetTextWatermarkInfo(string appName)
        {
            return GetWatermarkInfo(appName, "TextWatermark");
        }

        private Dictionary<WatermarkInfoType, string> GetWatermarkInfo(string appName, string elementName)
        {
            string xml = IniManager.GetElement(appName, "WatermarkInfos", elementName);
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            Dictionary<WatermarkInfoType, string> info = new Dictionary<WatermarkInfoType, string>();
            foreach (WatermarkInfoType type in Enum.GetValues(typeof(WatermarkInfoType)))
            {
                string value = XmlToData(xml, type.ToString());
                if (value != null)
                {
                    info.Add(type, value);
                }
            }
            return info;
        }

        private int? GetNullableInt(string appName, string groupName, string elementName)
        {
            int value;
            string text = IniManager.GetValue(appName, groupName, elementName, "value");
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        #endregion

        #region OCR convert settings

        /// <summary>
        /// Writes the convert settings of the OCR (name and value each) into the app's section.
        /// </summary>
        public void SaveConvertSettings(IDictionary<string, string> settings)
        {
            if (settings == null)
            {
                return;
            }

            List<string> xmls = new List<string>();
            foreach (KeyValuePair<string, string> setting in settings)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("ConvertSetting");
                element.SetAttribute("name", setting.Key);
                element.SetAttribute("value", setting.Value ?? string.Empty);
                xmls.Add(element.OuterXml);
            }
            IniManager.Clear(PathManager.AppName, "ConvertSettings", "ConvertSetting");
            IniManager.AddDatas(PathManager.AppName, "ConvertSettings", xmls);
        }

        /// <summary>
        /// Puts the stored convert settings into settings, over the values of the same name;
        /// isForcedDontUseCache reads the file instead of the cache.
        /// </summary>
        public void LoadConvertSettings(IDictionary<string, string> settings, bool isForcedDontUseCache)
        {
            if (settings == null)
            {
                return;
            }

            List<string> xmls = IniManager.GetElements(PathManager.AppName, "ConvertSettings", "ConvertSetting", isForcedDontUseCache);
            if (xmls == null)
            {
                return;
            }
            foreach (string xml in xmls)
            {
                List<string> values = XmlToData(xml, new string[] { "name", "value" });
                if (!string.IsNullOrEmpty(values[0]))
                {
                    settings[values[0]] = values[1] ?? string.Empty;
                }
            }
        }

        #endregion
    }
}
