/*
 * Keeps per-user app state in one XML settings file through a caching IniManager. Init builds that
 * manager on the version's path from PathManager. Typed getters and setters turn values into
 * attribute text (invariant culture, "R" for doubles, bool names) and back, with defaults when
 * text is missing. Most writes go only to the in-memory copy and reach the file when Save locks
 * the file across processes and writes the app's section and "Common". A few calls pass
 * isForcedDontUseCache to write at once, and static helpers open their own uncached manager so
 * they can read without an engine. List-like data (recent files, searches, colors, dialog
 * placements) is read, edited in memory, cleared and appended again as XML text, while workspace
 * layouts are gathered in a dictionary that only Save writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shell;
using System.Xml;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What the app remembers between runs (recentInfo.xml of the version): frame and dialog
    /// placement, workspace layout, recent files and searches, user choices. Values live in the
    /// app's section, the user id in "Common". Changes are kept in memory until Save, except
    /// frame placement, which other processes read and so is written at once.
    /// </summary>
    public class RecentManager : IDisposable
    {
        /// <summary>
        /// The section of values shared across apps; UserGuid lives here, and Save writes it
        /// alongside the app's own section.
        /// </summary>
        private const string CommonSection = "Common";
        /// <summary>
        /// Length the quick search list is cut to in AddQuickSearch.
        /// </summary>
        private const int MaxQuickSearchCount = 10;

        /// <summary>
        /// Layouts recorded this run, keyed by workspace id, so a later AddWorkspaceInfo with the
        /// same id replaces the earlier one; Save turns them into the WorkspaceInfos group.
        /// </summary>
        private readonly Dictionary<string, WorkspaceInfo> workspaceInfos = new Dictionary<string, WorkspaceInfo>();
        /// <summary>
        /// Layouts read from the file by the first GetSerializedWorkspaceInfos, kept so later calls
        /// don't reread; ClearWorkspaceSerialInfo sets it to an empty list.
        /// </summary>
        private List<WorkspaceInfo> serializedWorkspaceInfos;
        private bool disposed;

        /// <summary>
        /// Leaves Engine, PathManager and IniManager null; Init must run before any member that
        /// reads or writes values.
        /// </summary>
        public RecentManager()
        {
        }

        protected Engine Engine { get; private set; }

        public PathManager PathManager { get; private set; }

        public IniManager IniManager { get; private set; }

        /// <summary>
        /// Set once the Windows jump list has been registered in this process.
        /// </summary>
        public bool IsJumpList { get; set; }

        /// <summary>
        /// Creates the caching IniManager, so the file is read on first access and changes stay in
        /// memory until Save; calling it again replaces the manager and drops unsaved changes.
        /// </summary>
        public virtual void Init(Engine engine)
        {
            this.Engine = engine;
            this.PathManager = engine.PathManager;
            this.IniManager = new IniManager(this.PathManager.RecentInfoPath, true);
        }

        /// <summary>
        /// The section every member reads and writes unless the method takes its own app name.
        /// </summary>
        private string AppName
        {
            get { return this.PathManager.AppName; }
        }

        #region Options

        /// <summary>
        /// Each option is the "value" attribute of an element in the app's Option group, e.g.
        /// &lt;Option&gt;&lt;IsBallonTip value="False"/&gt;&lt;/Option&gt;; a missing or unreadable
        /// value gives the default named in the getter.
        /// </summary>
        public virtual bool IsBallonTip
        {
            get { return GetBool("Option", "IsBallonTip", true); }
            set { SetBool("Option", "IsBallonTip", value); }
        }

        public virtual bool IsShowToastTip
        {
            get { return GetBool("Option", "IsShowToastTip", true); }
            set { SetBool("Option", "IsShowToastTip", value); }
        }

        public virtual bool IsShowRecentFileList
        {
            get { return GetBool("Option", "IsShowRecentFileList", true); }
            set { SetBool("Option", "IsShowRecentFileList", value); }
        }

        public virtual bool UseOtherAppRecentFileList
        {
            get { return GetBool("Option", "UseOtherAppRecentFileList", false); }
            set { SetBool("Option", "UseOtherAppRecentFileList", value); }
        }

        public virtual bool UseTempFileRecentFileList
        {
            get { return GetBool("Option", "UseTempFileRecentFileList", false); }
            set { SetBool("Option", "UseTempFileRecentFileList", value); }
        }

        public virtual bool IsFontNamePreview
        {
            get { return GetBool("Option", "IsFontNamePreview", true); }
            set { SetBool("Option", "IsFontNamePreview", value); }
        }

        public virtual bool IsCategoryFontNameCombo
        {
            get { return GetBool("Option", "IsCategoryFontNameCombo", true); }
            set { SetBool("Option", "IsCategoryFontNameCombo", value); }
        }

        public virtual bool HasRecentFontName
        {
            get { return GetBool("Option", "HasRecentFontName", true); }
            set { SetBool("Option", "HasRecentFontName", value); }
        }

        public virtual bool IsNotifyUnLicenseFont
        {
            get { return GetBool("Option", "IsNotifyUnLicenseFont", true); }
            set { SetBool("Option", "IsNotifyUnLicenseFont", value); }
        }

        public virtual bool OptionEditAIEditViewButton
        {
            get { return GetBool("Option", "EditAIEditViewButton", true); }
            set { SetBool("Option", "EditAIEditViewButton", value); }
        }

        /// <summary>
        /// Written as invariant text and read back by GetInt, so 8 applies only while the element
        /// is missing or holds no whole number.
        /// </summary>
        public virtual int MaxRecentFileCount
        {
            get { return GetInt("Option", "MaxRecentFileCount", 8); }
            set { SetString("Option", "MaxRecentFileCount", "value", value.ToString(CultureInfo.InvariantCulture)); }
        }

        public virtual int MaxRecentFontCount
        {
            get { return GetInt("Option", "MaxRecentFontCount", 5); }
            set { SetString("Option", "MaxRecentFontCount", "value", value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Anonymous id of this user, made on first use and shared by all apps.
        /// </summary>
        public string UserGuid
        {
            // The read loads the cache. On first use a new GUID is written to the file at once
            // with isForcedDontUseCache, and because the cache is already loaded the change lands
            // there too, so a later Save keeps it.
            get
            {
                string guid = this.IniManager.GetValue(CommonSection, "User", "Guid", "value");
                if (string.IsNullOrEmpty(guid))
                {
                    guid = Guid.NewGuid().ToString();
                    this.IniManager.SetValue(CommonSection, "User", "Guid", "value", guid, true);
                }
                return guid;
            }
        }

        #endregion

        #region Strings

        /// <summary>
        /// Reads the attribute from the app's section of the cache; null when the element or
        /// attribute is missing.
        /// </summary>
        public string GetString(string groupName, string elementName, string attrName)
        {
            return this.IniManager.GetValue(this.AppName, groupName, elementName, attrName);
        }

        /// <summary>
        /// Changes only the cached document; nothing reaches the file until Save.
        /// </summary>
        public void SetString(string groupName, string elementName, string attrName, string value)
        {
            this.IniManager.SetValue(this.AppName, groupName, elementName, attrName, value);
        }

        #endregion

        #region Frame

        /// <summary>
        /// A missing value makes Enum.TryParse fail, which gives null.
        /// </summary>
        public WindowState? GetFrameState(string name)
        {
            WindowState state;
            if (Enum.TryParse(GetString("FrameState", name, "value"), out state))
                return state;
            return null;
        }

        /// <summary>
        /// Stored as the enum's name, e.g. "Maximized".
        /// </summary>
        public void SetFrameState(string name, WindowState state)
        {
            SetString("FrameState", name, "value", state.ToString());
        }

        /// <summary>
        /// Returns false and leaves size and point as passed when any of the four values is missing
        /// or not a number.
        /// </summary>
        public bool GetPositionInfo(string name, ref Size size, ref Point point, bool isForcedDontUseCache = false)
        {
            return ReadPosition(this.IniManager, this.AppName, name, ref point, ref size, isForcedDontUseCache);
        }

        /// <summary>
        /// With isForcedDontUseCache the placement is written to the file at once (the splash and
        /// ad screens of the next start read it before any engine exists).
        /// </summary>
        public void SetPositionInfo(string name, Size size, Point point, bool isForcedDontUseCache = false)
        {
            // SetData replaces any earlier element of the name, so each placement has exactly one
            // x/y/width/height element; with the flag the file is written at once and the loaded
            // cache is changed too.
            this.IniManager.SetData(this.AppName, "PositionInfo", name,
                new string[] { "x", "y", "width", "height" },
                new string[] { ToText(point.X), ToText(point.Y), ToText(size.Width), ToText(size.Height) },
                isForcedDontUseCache);
        }

        /// <summary>
        /// The last frame placement of an app, read from the file without an engine.
        /// </summary>
        public static bool GetFramePositionInfo(string appName, string versionName, ref Point point, ref Size size)
        {
            // A separate uncached manager, so each GetValue in ReadPosition reads the file afresh;
            // the AppDataUserDir text is joined to "Common" without adding a separator.
            IniManager ini = new IniManager(string.Format(@"{0}Common\{1}\recentInfo.xml", PathManager.AppDataUserDir, versionName), false);
            return ReadPosition(ini, appName, "Frame", ref point, ref size, false);
        }

        /// <summary>
        /// All four attributes must parse as invariant doubles before point and size are assigned,
        /// so a partial record never changes the caller's values: x="10" y="20" width="800" with no
        /// height gives false and leaves both untouched.
        /// </summary>
        private static bool ReadPosition(IniManager ini, string appName, string name, ref Point point, ref Size size, bool isForcedDontUseCache)
        {
            double x, y, width, height;
            if (!TryParse(ini.GetValue(appName, "PositionInfo", name, "x", isForcedDontUseCache), out x) ||
                !TryParse(ini.GetValue(appName, "PositionInfo", name, "y", isForcedDontUseCache), out y) ||
                !TryParse(ini.GetValue(appName, "PositionInfo", name, "width", isForcedDontUseCache), out width) ||
                !TryParse(ini.GetValue(appName, "PositionInfo", name, "height", isForcedDontUseCache), out height))
                return false;

            point = new Point(x, y);
            size = new Size(width, height);
            return true;
        }

        /// <summary>
        /// Forgets the frame placement of another app (it then opens at its default place).
        /// </summary>
        public void ClearFramePosition(string appName)
        {
            // Forced, so the Frame element leaves the file at once (and the cache when loaded),
            // where GetFramePositionInfo for that app reads it.
            this.IniManager.Clear(appName, "PositionInfo", "Frame", true);
        }

        public bool GetToolBoxPanelVisibility()
        {
            // Defaults to true, so the panel shows when nothing has been saved.
            return GetBool("FrameState", "ToolBoxPanel", true);
        }

        public void SetToolBoxPanelVisibility(bool isVisible)
        {
            SetBool("FrameState", "ToolBoxPanel", isVisible);
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// The order is fixed: GetDlgSerialInfo reads indexes 0 to 9 as numbers and 10 and 11 as
        /// flags, and SetDlgSerialInfo writes its values in the same order.
        /// </summary>
        private static readonly string[] DlgSerialKeys =
        {
            "x", "y", "width", "height", "minWidth", "minHeight",
            "firstWidth", "firstHeight", "firstMinWidth", "firstMinHeight", "isModifiedSize", "isModifiedPos"
        };

        public bool GetDlgSerialInfo(string dlgId, ref Point position, ref Size size, ref double minWidth, ref double minHeight,
            ref double firstWidth, ref double firstHeight, ref double firstMinWidth, ref double firstMinHeight,
            ref bool isModifiedSize, ref bool isModifiedPos)
        {
            // Uses the first element named by the dialog id; false when the dialog has never been
            // saved.
            string xml = this.IniManager.GetElement(this.AppName, "DlgSerialInfo", dlgId);
            if (xml == null)
                return false;

            // Each key parses the XML again; a missing attribute gives null.
            List<string> values = XmlToData(xml, DlgSerialKeys);
            double[] numbers = new double[10];
            for (int i = 0; i < numbers.Length; i++)
            {
                // An absent or unreadable number becomes NaN rather than 0; e.g. after
                // ClearDlgPosition removed x and y, the position comes back as (NaN, NaN).
                if (!TryParse(values[i], out numbers[i]))
                    numbers[i] = double.NaN;
            }

            position = new Point(numbers[0], numbers[1]);
            // Math.Max keeps a negative saved width or height from reaching Size, which rejects
            // negatives; NaN stays NaN because Math.Max returns NaN when either argument is NaN.
            size = new Size(Math.Max(0, numbers[2]), Math.Max(0, numbers[3]));
            minWidth = numbers[4];
            minHeight = numbers[5];
            firstWidth = numbers[6];
            firstHeight = numbers[7];
            firstMinWidth = numbers[8];
            firstMinHeight = numbers[9];
            // Only the exact text "True" counts, so a missing flag reads as false.
            isModifiedSize = values[10] == bool.TrueString;
            isModifiedPos = values[11] == bool.TrueString;
            return true;
        }

        public void SetDlgSerialInfo(string dlgId, Point position, Size size, double minWidth, double minHeight,
            double firstWidth, double firstHeight, double firstMinWidth, double firstMinHeight,
            bool isModifiedSize, bool isModifiedPos)
        {
            // Written to the cache only; SetData leaves one element per dialog id.
            this.IniManager.SetData(this.AppName, "DlgSerialInfo", dlgId, DlgSerialKeys, new string[]
            {
                ToText(position.X), ToText(position.Y), ToText(size.Width), ToText(size.Height), ToText(minWidth), ToText(minHeight),
                ToText(firstWidth), ToText(firstHeight), ToText(firstMinWidth), ToText(firstMinHeight),
                isModifiedSize.ToString(), isModifiedPos.ToString()
            });
        }

        /// <summary>
        /// Free-form per-dialog values: one element per dialog id, one attribute per key.
        /// </summary>
        public string GetDlgInfo(string dlgId, string key)
        {
            return GetString("DlgInfo", dlgId, key);
        }

        public void SetDlgInfo(string dlgId, string key, string value)
        {
            SetString("DlgInfo", dlgId, key, value);
        }

        /// <summary>
        /// Dialogs open centred again on the next start; their sizes are kept.
        /// </summary>
        public void ClearDlgPosition()
        {
            // Sizes and first-measure values stay; the missing x and y read back as NaN.
            RemoveDlgSerialAttributes("x", "y", "isModifiedPos");
        }

        public void ClearDlgSizeAndLocationChangedInfo()
        {
            RemoveDlgSerialAttributes("isModifiedSize", "isModifiedPos");
        }

        public void ClearDlgFirstMeasureInfo()
        {
            RemoveDlgSerialAttributes("firstWidth", "firstHeight", "firstMinWidth", "firstMinHeight");
        }

        /// <summary>
        /// After a skin or culture change the saved dialog placement no longer fits.
        /// </summary>
        public void ClearDlgPositionAndSize()
        {
            // With no element name Clear removes the whole group, so every dialog loses position
            // and size together.
            this.IniManager.Clear(this.AppName, "DlgSerialInfo");
        }

        /// <summary>
        /// Edits a detached copy of the group, because ReadGroup parses the group's XML anew, then
        /// writes every element back in the same order. Non-element nodes are not carried over, and
        /// an element left with no attributes is still written back.
        /// </summary>
        private void RemoveDlgSerialAttributes(params string[] attrNames)
        {
            XmlElement group = ReadGroup("DlgSerialInfo");
            if (group == null)
                return;

            List<string> xmls = new List<string>();
            foreach (XmlNode node in group.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;
                foreach (string attrName in attrNames)
                    element.RemoveAttribute(attrName);
                xmls.Add(element.OuterXml);
            }
            // Clearing before appending keeps one element per dialog; appending alone would leave
            // the old elements ahead of the edited ones, and GetElement would keep reading the old
            // first one.
            this.IniManager.Clear(this.AppName, "DlgSerialInfo");
            this.IniManager.AddDatas(this.AppName, "DlgSerialInfo", xmls);
        }

        /// <summary>
        /// Forgets the last folder of every cloud file dialog.
        /// </summary>
        public void ClearAllTFCLastDirPath()
        {
            // No element name, so the whole group goes, every service's entry included.
            this.IniManager.Clear(this.AppName, "TFCLastDirPath");
        }

        /// <summary>
        /// Forgets the last folder of one cloud service's file dialog.
        /// </summary>
        public void ClearTFCLastDirPath(string serviceType)
        {
            // Removes only the elements named by the service type.
            this.IniManager.Clear(this.AppName, "TFCLastDirPath", serviceType);
        }

        #endregion

        #region Workspaces

        /// <summary>
        /// The workspace layout saved by the last run; null when none was saved.
        /// </summary>
        public List<WorkspaceInfo> GetSerializedWorkspaceInfos()
        {
            // The file is parsed only on the first call, and later calls return the same list even
            // if the group changes meanwhile; a missing group memoizes nothing, so the next call
            // looks again.
            if (this.serializedWorkspaceInfos == null)
            {
                XmlElement group = ReadGroup("WorkspaceInfos");
                if (group == null)
                    return null;

                this.serializedWorkspaceInfos = new List<WorkspaceInfo>();
                foreach (XmlNode node in group.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element != null)
                        this.serializedWorkspaceInfos.Add(ToWorkspaceInfo(element));
                }
            }
            return this.serializedWorkspaceInfos;
        }

        public void ClearWorkspaceSerialInfo()
        {
            // An empty list, not null, so later calls report no layout without reading the file.
            this.serializedWorkspaceInfos = new List<WorkspaceInfo>();
            this.IniManager.Clear(this.AppName, "WorkspaceInfos");
        }

        public WorkspaceInfo GetWorkspaceInfo(string id)
        {
            WorkspaceInfo info;
            // TryGetValue leaves info null for an unknown id.
            this.workspaceInfos.TryGetValue(id, out info);
            return info;
        }

        /// <summary>
        /// Records the layout of a workspace; Save writes all recorded layouts.
        /// </summary>
        public void AddWorkspaceInfo(WorkspaceInfo info)
        {
            // Overwrites by id; nothing is written until Save.
            this.workspaceInfos[info.Id] = info;
        }

        private static WorkspaceInfo ToWorkspaceInfo(XmlElement element)
        {
            // Missing or unparsable attributes leave the constructor's dock and index, give NaN
            // for the sizes and false for the flags.
            WorkspaceInfo info = new WorkspaceInfo(element.GetAttribute("id"));
            AttrType.Dock dock;
            if (Enum.TryParse(element.GetAttribute("dock"), out dock))
                info.Dock = dock;
            info.Floating = element.GetAttribute("floating") == bool.TrueString;
            info.FloatingX = ParseOrNaN(element.GetAttribute("floatingX"));
            info.FloatingY = ParseOrNaN(element.GetAttribute("floatingY"));
            info.FloatingWidth = ParseOrNaN(element.GetAttribute("floatingWidth"));
            info.FloatingHeight = ParseOrNaN(element.GetAttribute("floatingHeight"));
            info.DockingWidth = ParseOrNaN(element.GetAttribute("dockingWidth"));
            info.NeedToShowOnStart = element.GetAttribute("needToShowOnStart") == bool.TrueString;
            int index;
            if (int.TryParse(element.GetAttribute("index"), NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                info.WorkspaceIndex = index;
            return info;
        }

        /// <summary>
        /// The reverse of ToWorkspaceInfo with the same attribute names; doubles go through ToText
        /// so they parse back exactly.
        /// </summary>
        private static string ToXml(WorkspaceInfo info)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("WorkspaceInfo");
            element.SetAttribute("id", info.Id);
            element.SetAttribute("dock", info.Dock.ToString());
            element.SetAttribute("floating", info.Floating.ToString());
            element.SetAttribute("floatingX", ToText(info.FloatingX));
            element.SetAttribute("floatingY", ToText(info.FloatingY));
            element.SetAttribute("floatingWidth", ToText(info.FloatingWidth));
            element.SetAttribute("floatingHeight", ToText(info.FloatingHeight));
            element.SetAttribute("dockingWidth", ToText(info.DockingWidth));
            element.SetAttribute("needToShowOnStart", info.NeedToShowOnStart.ToString());
            element.SetAttribute("index", info.WorkspaceIndex.ToString(CultureInfo.InvariantCulture));
            return element.OuterXml;
        }

        #endregion

        #region Recent lists

        /// <summary>
        /// The recent files of the app, newest first; a null app name gives the lists of every
        /// app in the settings file, one app after another.
        /// </summary>
        public List<RecentFileData> GetRecentFileListInfos(string appName = null, string groupName = null)
        {
            List<RecentFileData> result = new List<RecentFileData>();
            if (groupName == null)
                groupName = "RecentFileListInfos";

            // A null app name reads every section of the file, "Common" included; sections without
            // the group are skipped, and each app's entries stay together in file order.
            IEnumerable<string> appNames = appName != null ? new[] { appName } : this.IniManager.GetAppNames();
            // values[0] to values[5] below follow the order of this array.
            string[] keys = { "PathName", "IsFixed", "LastPageIndex", "LastWorkingTime", "LastModifiedTime", "IsReadOnly" };
            foreach (string name in appNames)
            {
                List<string> xmls = this.IniManager.GetElements(name, groupName, "RecentFileListInfo");
                if (xmls == null)
                    continue;

                foreach (string xml in xmls)
                {
                    List<string> values = XmlToData(xml, keys);
                    int lastPageIndex;
                    // A missing or bad page index leaves TryParse's out value of 0.
                    int.TryParse(values[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out lastPageIndex);
                    RecentFileData data = new RecentFileData(name, values[0], lastPageIndex, values[3], values[4]);
                    data.IsFixed = values[1] == bool.TrueString;
                    data.IsReadOnly = values[5] == bool.TrueString;
                    result.Add(data);
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the file first in its app's recent list; an older entry of the same path is
        /// replaced, and entries past MaxRecentFileCount that are not pinned are dropped.
        /// </summary>
        public void AddRecentFileList(RecentFileData data)
        {
            // Without a path or app name the entry could be neither matched nor stored, so it is
            // ignored.
            if (data == null || string.IsNullOrEmpty(data.PathName) || string.IsNullOrEmpty(data.AppName))
                return;

            List<RecentFileData> list = GetRecentFileListInfos(data.AppName);
            // Paths compare case-insensitively, so "C:\A.doc" and "c:\a.doc" are one entry; the
            // new data replaces the old one, pin flag included.
            list.RemoveAll(item => string.Equals(item.PathName, data.PathName, StringComparison.OrdinalIgnoreCase));
            list.Insert(0, data);
            // Trimming happens in SaveRecentFileList, so a list longer than the limit shrinks on
            // any add.
            SaveRecentFileList(data.AppName, list);
        }

        /// <summary>
        /// Drops the entry at index (newest first) from the app's recent list.
        /// </summary>
        public void RemoveRecentFileList(string appName, int index)
        {
            List<RecentFileData> list = GetRecentFileListInfos(appName);
            // An index out of range does nothing.
            if (index < 0 || index >= list.Count)
                return;

            list.RemoveAt(index);
            SaveRecentFileList(appName, list);
        }

        /// <summary>
        /// Writes the app's recent list, newest first; entries past MaxRecentFileCount that are
        /// not pinned are dropped.
        /// </summary>
        private void SaveRecentFileList(string appName, List<RecentFileData> list)
        {
            // Pinned entries are always kept and don't count toward the limit. With a limit of 2
            // and [A, B pinned, C, D]: A is kept (1), B is kept, C is kept (2) and D is dropped,
            // giving A, B, C. A limit of 0 keeps only pinned entries.
            int maxCount = this.MaxRecentFileCount;
            int kept = 0;
            List<string> xmls = new List<string>();
            foreach (RecentFileData item in list)
            {
                if (!item.IsFixed && kept >= maxCount)
                    continue;
                if (!item.IsFixed)
                    kept++;

                // Each entry gets its own throwaway document only to produce its XML text.
                XmlDocument doc = new XmlDocument();
                XmlElement element = doc.CreateElement("RecentFileListInfo");
                element.SetAttribute("PathName", item.PathName);
                element.SetAttribute("IsFixed", item.IsFixed.ToString());
                element.SetAttribute("LastPageIndex", item.LastPageIndex.ToString(CultureInfo.InvariantCulture));
                // A null time becomes an empty attribute.
                element.SetAttribute("LastWorkingTime", item.LastWorkingTime ?? string.Empty);
                element.SetAttribute("LastModifiedTime", item.LastModifiedTime ?? string.Empty);
                element.SetAttribute("IsReadOnly", item.IsReadOnly.ToString());
                xmls.Add(element.OuterXml);
            }

            // Only the entry elements are cleared, so other elements of the group stay; the new
            // entries follow in list order.
            this.IniManager.Clear(appName, "RecentFileListInfos", "RecentFileListInfo");
            this.IniManager.AddDatas(appName, "RecentFileListInfos", xmls);
        }

        /// <summary>
        /// Empties the recent list of the app; a null app name empties the list of every app.
        /// </summary>
        public void ClearRecentFileList(string appName = null)
        {
            // A null name clears the list in every section; a section without the group is left as
            // it is.
            IEnumerable<string> appNames = appName != null ? new[] { appName } : this.IniManager.GetAppNames();
            foreach (string name in appNames)
                this.IniManager.Clear(name, "RecentFileListInfos", "RecentFileListInfo");
        }

        /// <summary>
        /// The quick search texts, newest first.
        /// </summary>
        public List<string> GetQuickSearchs()
        {
            List<string> result = new List<string>();
            // A stored element without a value attribute comes back as null.
            List<string> xmls = this.IniManager.GetElements(this.AppName, "QuickSearchs", "QuickSearch");
            if (xmls != null)
            {
                foreach (string xml in xmls)
                    result.Add(XmlToData(xml, "value"));
            }
            return result;
        }

        /// <summary>
        /// Puts the text first; an older copy is dropped and the list keeps ten texts.
        /// </summary>
        public void AddQuickSearch(string text)
        {
            List<string> searches = GetQuickSearchs();
            // List.Remove drops the first exact, case-sensitive match. Ten texts plus a new one
            // make eleven, and the oldest at index 10 goes; re-adding an existing text only moves
            // it to the front.
            searches.Remove(text);
            searches.Insert(0, text);
            if (searches.Count > MaxQuickSearchCount)
                searches.RemoveRange(MaxQuickSearchCount, searches.Count - MaxQuickSearchCount);

            List<string> xmls = new List<string>();
            foreach (string search in searches)
                xmls.Add(DataToXml("QuickSearch", "value", search));

            this.IniManager.Clear(this.AppName, "QuickSearchs", "QuickSearch");
            this.IniManager.AddDatas(this.AppName, "QuickSearchs", xmls);
        }

        #endregion

        #region Recent colors

        /// <summary>
        /// The colors last chosen in the color pickers of the app (id names one picker's list),
        /// newest first.
        /// </summary>
        public List<ColorInfo> GetColors(string appName, string id = null)
        {
            List<ColorInfo> result = new List<ColorInfo>();
            // All pickers share the RecentColors group; id names the element that makes up one
            // picker's list, "RecentColor" by default.
            List<string> xmls = this.IniManager.GetElements(appName, "RecentColors", id ?? "RecentColor");
            if (xmls != null)
            {
                foreach (string xml in xmls)
                {
                    ColorInfo colorInfo = XmlToColor(xml);
                    // Entries XmlToColor can't read are skipped.
                    if (colorInfo != null)
                        result.Add(colorInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Puts the color first; the same color chosen before is dropped and the list keeps
        /// maxCount colors.
        /// </summary>
        public void AddColor(string appName, ColorInfo colorInfo, int maxCount = 10, string id = null)
        {
            if (colorInfo == null)
                return;

            string elementName = id ?? "RecentColor";
            List<ColorInfo> colors = GetColors(appName, id);
            // Two entries are the same color when their types match and then, for scheme colors,
            // the scheme style matches, otherwise the ARGB value.
            colors.RemoveAll(item => item.Type == colorInfo.Type &&
                (item.Type == ColorInfoType.ColorSchemeStyle ? item.ColorSchemeStyle == colorInfo.ColorSchemeStyle : item.ArgbValue == colorInfo.ArgbValue));
            colors.Insert(0, colorInfo);
            // With maxCount 0 the new color is cut as well and the list ends up empty.
            if (colors.Count > maxCount)
                colors.RemoveRange(maxCount, colors.Count - maxCount);

            List<string> xmls = new List<string>();
            foreach (ColorInfo color in colors)
                xmls.Add(ColorToXml(color, elementName));

            // Only this picker's elements are cleared, so other pickers' lists in the group stay.
            this.IniManager.Clear(appName, "RecentColors", elementName);
            this.IniManager.AddDatas(appName, "RecentColors", xmls);
        }

        /// <summary>
        /// E.g. &lt;RecentColor Type="Argb" Argb="#FFFF0000" /&gt; or Type="ColorSchemeStyle" with
        /// the scheme color's name in SchemeStyle.
        /// </summary>
        public static string ColorToXml(ColorInfo colorInfo, string elementName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement(elementName);
            element.SetAttribute("Type", colorInfo.Type.ToString());
            // Only one of SchemeStyle or Argb is written, matching the branch XmlToColor takes on
            // Type.
            if (colorInfo.Type == ColorInfoType.ColorSchemeStyle)
                element.SetAttribute("SchemeStyle", colorInfo.ColorSchemeStyle.ToString());
            else
                element.SetAttribute("Argb", colorInfo.ArgbValue.ToString(CultureInfo.InvariantCulture));
            return element.OuterXml;
        }

        /// <summary>
        /// The color written by ColorToXml; null when the XML holds none.
        /// </summary>
        public static ColorInfo XmlToColor(string xml)
        {
            ColorInfoType type;
            // A missing Type makes Enum.TryParse fail, which gives null.
            if (!Enum.TryParse(XmlToData(xml, "Type"), out type))
                return null;

            if (type == ColorInfoType.ColorSchemeStyle)
            {
                ColorSchemeStyle style;
                return Enum.TryParse(XmlToData(xml, "SchemeStyle"), out style) ? new ColorInfo(style) : null;
            }

            string argb = XmlToData(xml, "Argb");
            if (string.IsNullOrEmpty(argb))
                return null;
            // The Argb text is read by WPF's ColorConverter, which takes forms such as
            // "#FFFF0000".
            return new ColorInfo((Color)ColorConverter.ConvertFromString(argb));
        }

        #endregion

        #region Once-only notices

        public bool GetTourIsShow(string appName)
        {
            // Only the exact text "True" counts; a missing value means false.
            return this.IniManager.GetValue(appName, "Tour", "IsShow", "value") == bool.TrueString;
        }

        public void AddTourIsShow(string appName, bool isShow)
        {
            this.IniManager.SetValue(appName, "Tour", "IsShow", "value", isShow.ToString());
        }

        public bool GetOnBoardDontShowAgain(string appName)
        {
            return this.IniManager.GetValue(appName, "OnBoard", "DontShowAgain", "value") == bool.TrueString;
        }

        public void AddOnBoardDontShowAgain(string appName, bool dontShowAgain)
        {
            this.IniManager.SetValue(appName, "OnBoard", "DontShowAgain", "value", dontShowAgain.ToString());
        }

        /// <summary>
        /// Whether the easter egg was already shown for the app and version, read from the file.
        /// </summary>
        public static bool GetIsAlreadyEasterEgg(string appName, string versionName)
        {
            // Uncached, so it sees what was written to the file at once, such as
            // SetIsAlreadyEasterEgg, but not a running engine's cached changes before its Save.
            IniManager ini = new IniManager(string.Format(@"{0}Common\{1}\recentInfo.xml", PathManager.AppDataUserDir, versionName), false);
            return ini.GetValue(appName, "EasterEgg", "IsAlready", "value") == bool.TrueString;
        }

        public void SetIsAlreadyEasterEgg(bool value)
        {
            // Forced so the file holds it at once for GetIsAlreadyEasterEgg, which reads the file
            // without a cache.
            this.IniManager.SetValue(this.AppName, "EasterEgg", "IsAlready", "value", value.ToString(), true);
        }

        public bool GetIsStartedEasterEgg()
        {
            return GetBool("EasterEgg", "IsStarted", false);
        }

        public void SetIsStartedEasterEgg(bool value)
        {
            SetBool("EasterEgg", "IsStarted", value);
        }

        #endregion

        /// <summary>
        /// Shows the recent documents in the Windows taskbar jump list of the app.
        /// </summary>
        public static void RegisterJumpList()
        {
            // Without a WPF application object there is nothing to attach the list to.
            if (Application.Current == null)
                return;

            JumpList jumpList = new JumpList();
            // The list adds no items of its own; the recent category shows what the Windows shell
            // records as recently used for the app.
            jumpList.ShowRecentCategory = true;
            JumpList.SetJumpList(Application.Current, jumpList);
            // Apply commits the list to the shell; IsJumpList is not set here.
            jumpList.Apply();
        }

        /// <summary>
        /// Writes the workspace layouts and the cached values of the app and of "Common".
        /// </summary>
        public virtual void Save()
        {
            // Layouts go into the cache first so the section Save writes includes them. The group
            // is replaced only when at least one layout was recorded, and then layouts of the last
            // run that were not recorded again are dropped.
            if (this.workspaceInfos.Count > 0)
            {
                List<string> xmls = new List<string>();
                foreach (WorkspaceInfo info in this.workspaceInfos.Values)
                    xmls.Add(ToXml(info));
                this.IniManager.Clear(this.AppName, "WorkspaceInfos");
                this.IniManager.AddDatas(this.AppName, "WorkspaceInfos", xmls);
            }

            // The named mutex covers IniManager.Save's read, merge and write, so two processes
            // saving the same file don't overwrite each other's sections; finally releases it even
            // when writing fails.
            this.IniManager.Lock();
            try
            {
                // Each Save reloads the file and swaps in the cached copy of one section, so
                // sections other apps wrote meanwhile stay; only these two sections are taken from
                // the cache.
                this.IniManager.Save(this.AppName);
                this.IniManager.Save(CommonSection);
            }
            finally
            {
                this.IniManager.Unlock();
            }
        }

        #region Xml helpers

        /// <summary>
        /// E.g. DataToXml("Keyword", "value", "abc") gives &lt;Keyword value="abc" /&gt;.
        /// </summary>
        public static string DataToXml(string elementName, string attrName, string value)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement(elementName);
            element.SetAttribute(attrName, value ?? string.Empty);
            return element.OuterXml;
        }

        /// <summary>
        /// The attribute of an element given as XML; null when the XML or attribute is missing.
        /// </summary>
        public static string XmlToData(string xml, string attrName)
        {
            // Null or empty XML gives null without parsing; malformed XML makes LoadXml throw.
            if (string.IsNullOrEmpty(xml))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Looks the attribute up on the root element: absent gives null, and present but empty
            // gives "".
            XmlAttribute attr = doc.DocumentElement.Attributes[attrName];
            return attr == null ? null : attr.Value;
        }

        /// <summary>
        /// Parses the XML once per name; results follow the order of attrNames.
        /// </summary>
        public static List<string> XmlToData(string xml, string[] attrNames)
        {
            List<string> result = new List<string>();
            foreach (string attrName in attrNames)
                result.Add(XmlToData(xml, attrName));
            return result;
        }

        private XmlElement ReadGroup(string groupName)
        {
            // GetGroupXml returns text, so the element built here is a copy and edits to it don't
            // touch the cache.
            string xml = this.IniManager.GetGroupXml(this.AppName, groupName);
            if (xml == null)
                return null;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        private bool GetBool(string groupName, string elementName, bool defaultValue)
        {
            bool value;
            // bool.TryParse ignores case and surrounding whitespace, unlike the exact "True"
            // comparisons elsewhere; missing text gives the default.
            return bool.TryParse(GetString(groupName, elementName, "value"), out value) ? value : defaultValue;
        }

        private void SetBool(string groupName, string elementName, bool value)
        {
            SetString(groupName, elementName, "value", value.ToString());
        }

        private int GetInt(string groupName, string elementName, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(groupName, elementName, "value"), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private static string ToText(double value)
        {
            // "R" with invariant culture gives text that parses back to the same double whatever
            // the user's locale, e.g. 0.1 stays "0.1" rather than "0,1".
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static bool TryParse(string text, out double value)
        {
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no thousands
            // separators.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static double ParseOrNaN(string text)
        {
            double value;
            // NaN marks a missing or unreadable value.
            return TryParse(text, out value) ? value : double.NaN;
        }

        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Recorded layouts are cleared, so a Save after Dispose writes no workspace group; the
        /// IniManager and its cache stay in place.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.workspaceInfos.Clear();
                this.serializedWorkspaceInfos = null;
                this.Engine = null;
            }
            this.disposed = true;
        }
    }
}
