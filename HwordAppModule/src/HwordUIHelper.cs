/*
 * Gives the UI a set of overridable queries and actions about the frame's document, plus a few
 * answers drawn from the environment. Most virtual members return a no-value default for a derived
 * helper to override: -1 for indexes, null for names and parameter sets, false for checks, and -1
 * or 0 for counts. GetUserInfo, GetDateString, GetProductInfo and GetProductFolderInfo answer from
 * the process, the culture and the assembly. SerializePrintSettingData keeps one stored copy of
 * the print settings in the helper between a save and a later load.
 */
using System;
using System.Collections.Generic;

// BrineVo
using BriraTor;

namespace HwordAppModule
{
    public class HwordUIHelper : IDisposable
    {
        /// <summary>
        /// Protected so that derived helpers can reach the frame. An explicit Dispose sets it to
        /// null, after which it must not be used.
        /// </summary>
        protected HwordFrameProxy m_Frame;
        public HwordUIHelper(HwordFrameProxy frame)
        {
            this.m_Frame = frame;
        }
        /// <summary>
        /// Only an explicit Dispose clears the frame; the class has no finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_Frame = null;
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Null here means no parameter set is available, so callers must check before use.
        /// </summary>
        public virtual TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            return null;
        }

        public virtual bool IsCheckedAction(int actionId)
        {
            return false;
        }

        /// <summary>
        /// -1 stands for no value, which keeps it apart from a real index 0.
        /// </summary>
        public virtual int GetGeometryShapeType(int groupIndex, int itemIndex)
        {
            return -1;
        }

        public virtual void RunInsertShapeAction(int groupIndex, int itemIndex)
        {
            
        }

        /// <summary>
        /// Returns -1 rather than 0, so this default stays distinct from a real count of zero.
        /// </summary>
        public virtual int GetItemCount(int ctrlId, int groupIndex)
        {
            return -1;
        }

        public virtual int GetSelectedItemIndex(int ctrlId, int groupIndex)
        {
            return -1;
        }

        public virtual bool GetItemSet(int ctrlId, int groupIndex, int itemIndex, TalretecParameterSet set)
        {
            return false;
        }

        public virtual bool ApplyItem(int ctrlId, int groupIndex, int itemIndex)
        {
            return false;
        }

        public virtual string GetItemName(int ctrlId, int groupIndex, int itemIndex)
        {
            return null;
        }
        public virtual bool TableCreateRowCol(int rows, int cols)
        {
            return false;
        }

        public virtual int GetChartStyleCount()
        {
            return -1;
        }

        public virtual int GetChartLayoutCount()
        {
            return -1;
        }

        public virtual int GetChartLayoutGroupIndex()
        {
            return -1;
        }

        public virtual bool GetChartSeriesColorIndex(ref int groupIndex, ref int itemIndex)
        {
            return false;
        }

        public virtual void SetRecentBrush(TalretecParameterSet set, bool isPen)
        {
            
        }

        public virtual TalretecParameterSet GetRecentBrush(int brushType, bool isPen)
        {
            return null;
        }

        public virtual int GetDashStyleIndex()
        {
            return -1;
        }

        public virtual int GetThicknessIndex()
        {
            return -1;
        }

        public virtual int GetArrowInfoIndex()
        {
            return -1;
        }

        public virtual int GetChartDashStyleIndex()
        {
            return -1;
        }

        public virtual int GetChartThicknessIndex()
        {
            return -1;
        }

        public virtual int GetChartArrowInfoIndex()
        {
            return -1;
        }

        /// <summary>
        /// Both parts of the pair are -1, the same no-value mark that the single-index queries use.
        /// </summary>
        public virtual KeyValuePair<int, int> GetShapeShadowIndex()
        {
            return new KeyValuePair<int, int>(-1, -1);
        }

        public virtual int GetShapeGlowIndex()
        {
            return -1;
        }

        public virtual int GetShapeReflectionIndex()
        {
            return -1;
        }

        public virtual int GetShapeSoftEdgeIndex()
        {
            return -1;
        }

        public virtual int GetShapeBevelIndex()
        {
            return -1;
        }

        public virtual KeyValuePair<int, int> GetChartShapeShadowIndex()
        {
            return new KeyValuePair<int, int>(-1, -1);
        }

        public virtual int GetChartShapeGlowIndex()
        {
            return -1;
        }

        public virtual int GetChartShapeSoftEdgeIndex()
        {
            return -1;
        }

        public virtual int GetChartBrushType(bool isPen)
        {
            return -1;
        }

        public virtual int GetChartPenBrushType()
        {
            return -1;
        }

        public virtual Dictionary<int, string> GetChartFormsIndex()
        {
            return new Dictionary<int, string>();
        }

        public virtual KeyValuePair<bool, float> GetValue(int ctrlId)
        {
            return new KeyValuePair<bool, float>(false, 0);
        }

        public virtual KeyValuePair<int, int> GetSelctionIndex(int ctrlId)
        {
            return new KeyValuePair<int, int>(-1, -1);
        }

        public virtual int GetShapeFillTypeIndex()
        {
            return -1;
        }

        public virtual int GetShapeFillAlphaValue()
        {
            return -1;
        }

        public virtual int GetShapeLineFillTypeIndex()
        {
            return -1;
        }

        public virtual int GetShapeLineAlphaValue()
        {
            return -1;
        }

        public virtual int GetTextFillTypeIndex()
        {
            return -1;
        }

        /// <summary>
        /// items is left untouched and false is returned.
        /// </summary>
        public virtual bool GetUndoRedoItem(bool undo, IList<string> items)
        {
            return false;
        }

        public virtual string GetCurrentFont()
        {
            return null;
        }

        public virtual float GetCurrentFontSize()
        {
            return 0;
        }

        public virtual bool IsSafeFont(string fontName, int fontType)
        {
            return false;
        }

        public virtual UnderLineType GetCurrentUnderlineIndex()
        {
            return UnderLineType.NONE;
        }

        public virtual int GetCurrentLanguageCode()
        {
            return 0;
        }

        public virtual bool ContainsInnerShadow()
        {
            return false;
        }

        public virtual int GetMathPresetValue(int ctrlId, int groupIndex, int itemIndex)
        {
            return 0;
        }

        public virtual int GetMathPresetItemCount(int ctrlId, int groupIndex)
        {
            return 0;
        }

        public virtual bool LoadThemeLibrary(int type)
        {
            return false;
        }

        public virtual int GetThemePresetItemCount(int ctrlId, int groupIndex)
        {
            return 0;
        }

        public virtual int GetCurThemeLibraryIndex(int type)
        {
            return 0;
        }

        public virtual int GetCurTableStyleIndex(int type)
        {
            return -1;
        }

        public virtual string GetShapeName(int shapeType)
        {
            return null;
        }
        public virtual string GetPathToAbsolute(string path)
        {
            return null;
        }
        public virtual void SetUserInfo(UserInfo infoType, string userName)
        {
            
        }

        public virtual uint GetDefualtUnit()
        {
            return 0;
        }

        public virtual int GetGradientGroupType()
        {
            return -1;
        }

        public virtual int GetChartGradientGroupType()
        {
            return -1;
        }

        /// <summary>
        /// -1 paired with false: no brush index and the flag off.
        /// </summary>
        public virtual KeyValuePair<int, bool> GetChartGradientBrushIndex()
        {
            return new KeyValuePair<int, bool>(-1, false);
        }

        public virtual void SetUpdateStylePreset(bool isUpdate, bool isWorkspace)
        {

        }

        public virtual int GetLocalStyleIndex(int itemIndex, bool isWorkspace)
        {
            return -1;
        }
        public virtual string GetStyleName(int styleIndex, bool isAlias, bool isLocale)
        {
            return null;
        }

        public virtual string GetDisplayStyleName(int styleIndex, bool acceptAlternate)
        {
            return null;
        }

        public virtual int GetChartSeriesCount()
        {
            return 0;
        }

        public virtual int GetChartCategoryCount()
        {
            return 0;
        }

        public virtual KeyValuePair<int, int> GetChangeChartIndex()
        {
            return new KeyValuePair<int, int>(-1, -1);
        }

        public virtual TalretecParameterSet GetImageBrush(int brushType, string path)
        {
            return null;
        }

        public virtual KeyValuePair<int, int> GetCurrentAddShapeUIIndex()
        {
            return new KeyValuePair<int, int>(-1, -1);
        }

        public virtual bool IsEnableChartBrush()
        {
            return false;
        }

        public virtual int GetChartTextDirection()
        {
            return 0;
        }

        public virtual bool Is3DChart()
        {
            return false;
        }

        public virtual bool IsChartDataEnable()
        {
            return false;
        }

        public virtual bool Is3DChartPenEnable()
        {
            return false;
        }

        public virtual bool StgOpenStorage(string path)
        {
            return false;
        }

        public virtual bool DBConnectorOpen(string dataSource, ref string extendInfo)
        {
            return false;
        }

        public virtual bool GetTrendlineErrData()
        {
            return false;
        }

    
        /// <summary>
        /// The user's name, machine name or security id.
        /// </summary>
        public virtual string GetUserInfo(UserInfo infoType)
        {
            // USER_NAME and USER_MACHINE come from Environment. Any other infoType returns the
            // current Windows account's security id as text, an S-1-... string.
            switch (infoType)
            {
                case UserInfo.USER_NAME: return Environment.UserName;
                case UserInfo.USER_MACHINE: return Environment.MachineName;
                // When the identity has no user security id, User is null and the plain user name
                // is returned instead.
                default: return System.Security.Principal.WindowsIdentity.GetCurrent().User?.Value ?? Environment.UserName;
            }
        }

        /// <summary>
        /// A stored date (round-trip or any parsable form) in the current culture's long form;
        /// text that is no date is given back as it is.
        /// </summary>
        public virtual string GetDateString(string date)
        {
            DateTime value;
            // Parsing uses the invariant culture, so stored text reads the same on every machine.
            // RoundtripKind keeps a trailing Z as UTC and turns an offset into local time rather
            // than dropping the kind. 'F' then gives the current culture's full date and long time
            // pattern. A null or unparsable date fails TryParse and comes back unchanged.
            if (DateTime.TryParse(date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out value))
                return value.ToString("F", System.Globalization.CultureInfo.CurrentCulture);
            return date;
        }

        /// <summary>
        /// Product name, version, build and the licence holder (none: unlicensed).
        /// </summary>
        public virtual string[] GetProductInfo()
        {
            // GetEntryAssembly is null when the process was started from unmanaged code; this
            // library's own assembly is then used. ToString(2) keeps only major.minor, ToString()
            // keeps all four parts, and the last element is always empty.
            System.Reflection.Assembly main = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(HwordUIHelper).Assembly;
            System.Reflection.AssemblyName name = main.GetName();
            return new string[] { name.Name, name.Version.ToString(2), name.Version.ToString(), string.Empty };
        }

        /// <summary>
        /// The program, shared, user data, user shared data, temp and template folders.
        /// </summary>
        public virtual string[] GetProductFolderInfo()
        {
            // The user data folder is 'Talretec' under the roaming ApplicationData folder.
            // Path.Combine does not resolve '..', so the shared folder is returned with the '..'
            // segment still in its text.
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string userData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec");
            // Shared sits one level above the program folder; the template folder is nested three
            // levels below user data.
            return new string[] { baseDir, System.IO.Path.Combine(baseDir, "..", "Shared"), userData, System.IO.Path.Combine(userData, "Shared"),
                System.IO.Path.GetTempPath(), System.IO.Path.Combine(userData, "User", "Hword", "Template") };
        }

        /// <summary>
        /// Saves the print settings of set (save) into the frame's print settings, or loads them
        /// back into set.
        /// </summary>
        public virtual void SerializePrintSettingData(TalretecParameterSet set, bool save)
        {
            // A null set is ignored for both save and load.
            if (set == null)
                return;
            if (save)
            {
                // The previous stored copy is disposed before it is replaced, so the helper holds
                // at most one.
                if (m_PrintSettings != null) m_PrintSettings.Dispose();
                // The stored object is a new set with the caller's set id, into which set is
                // merged. It is not the caller's own instance.
                m_PrintSettings = new TalretecParameterSet(set.GetSetID());
                m_PrintSettings.Merge(set);
            }
            else if (m_PrintSettings != null)
            {
                // A load before any save leaves set unchanged.
                set.Merge(m_PrintSettings);
            }
        }

        /// <summary>
        /// Lives as long as this helper; one saved copy serves every later load made through it.
        /// </summary>
        private TalretecParameterSet m_PrintSettings;
    }
}
