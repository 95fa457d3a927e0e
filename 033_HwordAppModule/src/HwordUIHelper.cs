using System;
using System.Collections.Generic;

// BrineVo
using BriraTor;

namespace HwordAppModule
{
    /// <summary>
    /// Base helper whose virtual members return a fixed default on every query; each method returns
    /// its own sentinel, so callers must check for -1, 0, false, null or an empty collection before
    /// using a result.
    /// </summary>
    public class HwordUIHelper : IDisposable
    {
        protected HwordFrameProxy m_Frame;
        public HwordUIHelper(HwordFrameProxy frame)
        {
            this.m_Frame = frame;
        }
        /// <summary>
        /// Clears the frame reference only when called from Dispose(); the class has no finalizer,
        /// so the false branch is never taken from this class itself.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the reference is dropped; the frame object is not disposed here, so its
                // lifetime stays with whoever passed it in.
                this.m_Frame = null;
            }
        }
        public void Dispose()
        {
            // SuppressFinalize after Dispose(true) keeps a derived finalizer, if one is added,
            // from running cleanup a second time.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns null, so a caller that dereferences the result without a check throws
        /// NullReferenceException.
        /// </summary>
        public virtual TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            TalretecParameterSet retval = null;
            return retval;
        }

        public virtual bool IsCheckedAction(int actionId)
        {
            bool retval = false;
            return retval;
        }

        /// <summary>
        /// -1 means no shape type; 0 may be a valid type, so callers should test for negative
        /// values instead of zero.
        /// </summary>
        public virtual int GetGeometryShapeType(int groupIndex, int itemIndex)
        {
            int retval = -1;
            return retval;
        }

        public virtual void RunInsertShapeAction(int groupIndex, int itemIndex)
        {
            
        }

        /// <summary>
        /// -1 here means unknown count, not an empty list; a loop of the form i &lt; count runs
        /// zero times on it, but arithmetic on the count does not.
        /// </summary>
        public virtual int GetItemCount(int ctrlId, int groupIndex)
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetSelectedItemIndex(int ctrlId, int groupIndex)
        {
            int retval = -1;
            return retval;
        }

        /// <summary>
        /// The passed set is left unchanged; false tells the caller nothing was filled.
        /// </summary>
        public virtual bool GetItemSet(int ctrlId, int groupIndex, int itemIndex, TalretecParameterSet set)
        {
            bool retval = false;
            return retval;
        }

        public virtual bool ApplyItem(int ctrlId, int groupIndex, int itemIndex)
        {
            bool retval = false;
            return retval;
        }

        public virtual string GetItemName(int ctrlId, int groupIndex, int itemIndex)
        {
            string retval = null;
            return retval;
        }
        public virtual bool TableCreateRowCol(int rows, int cols)
        {
            bool retval = false;
            return retval;
        }

        public virtual int GetChartStyleCount()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartLayoutCount()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartLayoutGroupIndex()
        {
            int retval = -1;
            return retval;
        }

        /// <summary>
        /// The ref arguments are left untouched, so they keep whatever the caller stored before the
        /// call; read them only when true is returned.
        /// </summary>
        public virtual bool GetChartSeriesColorIndex(ref int groupIndex, ref int itemIndex)
        {
            bool retval = false;
            return retval;
        }

        public virtual void SetRecentBrush(TalretecParameterSet set, bool isPen)
        {
            
        }

        public virtual TalretecParameterSet GetRecentBrush(int brushType, bool isPen)
        {
            TalretecParameterSet retval = null;
            return retval;
        }

        public virtual int GetDashStyleIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetThicknessIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetArrowInfoIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartDashStyleIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartThicknessIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartArrowInfoIndex()
        {
            int retval = -1;
            return retval;
        }

        /// <summary>
        /// Both halves of the pair are -1, meaning no group and no item is selected.
        /// </summary>
        public virtual KeyValuePair<int, int> GetShapeShadowIndex()
        {
            KeyValuePair<int, int> retval = new KeyValuePair<int, int>(-1, -1);
            return retval;
        }

        public virtual int GetShapeGlowIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetShapeReflectionIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetShapeSoftEdgeIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetShapeBevelIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual KeyValuePair<int, int> GetChartShapeShadowIndex()
        {
            KeyValuePair<int, int> retval = new KeyValuePair<int, int>(-1, -1);
            return retval;
        }

        public virtual int GetChartShapeGlowIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartShapeSoftEdgeIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartBrushType(bool isPen)
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartPenBrushType()
        {
            int retval = -1;
            return retval;
        }

        /// <summary>
        /// Returns a new empty dictionary on every call, never null, so callers can enumerate it
        /// without a check.
        /// </summary>
        public virtual Dictionary<int, string> GetChartFormsIndex()
        {
            Dictionary<int, string> retval = new Dictionary<int, string>();
            return retval;
        }

        /// <summary>
        /// The pair's Key is the validity flag; a false Key means the 0 in Value is not a real
        /// reading.
        /// </summary>
        public virtual KeyValuePair<bool, float> GetValue(int ctrlId)
        {
            KeyValuePair<bool, float> retval = new KeyValuePair<bool, float>(false, 0);
            return retval;
        }

        public virtual KeyValuePair<int, int> GetSelctionIndex(int ctrlId)
        {
            KeyValuePair<int, int> retval = new KeyValuePair<int, int>(-1, -1);
            return retval;
        }

        public virtual int GetShapeFillTypeIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetShapeFillAlphaValue()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetShapeLineFillTypeIndex()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetShapeLineAlphaValue()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetTextFillTypeIndex()
        {
            int retval = -1;
            return retval;
        }

        /// <summary>
        /// The items list is neither cleared nor filled; the false result alone signals no undo or
        /// redo entries.
        /// </summary>
        public virtual bool GetUndoRedoItem(bool undo, IList<string> items)
        {
            bool retval = false;
            return retval;
        }

        public virtual string GetCurrentFont()
        {
            string retval = null;
            return retval;
        }

        /// <summary>
        /// 0 means no size is known, not a zero-point font.
        /// </summary>
        public virtual float GetCurrentFontSize()
        {
            float retval = 0;
            return retval;
        }

        public virtual bool IsSafeFont(string fontName, int fontType)
        {
            bool retval = false;
            return retval;
        }

        /// <summary>
        /// NONE is returned as the no-underline default instead of -1, unlike the index getters
        /// above.
        /// </summary>
        public virtual UnderLineType GetCurrentUnderlineIndex()
        {
            UnderLineType retval = UnderLineType.NONE;
            return retval;
        }

        /// <summary>
        /// Language code 0 is returned when none is known.
        /// </summary>
        public virtual int GetCurrentLanguageCode()
        {
            int retval = 0;
            return retval;
        }

        public virtual bool ContainsInnerShadow()
        {
            bool retval = false;
            return retval;
        }

        /// <summary>
        /// The math and theme preset queries return 0 rather than -1 for missing data, so 0 counts
        /// cannot be told apart from an empty preset list.
        /// </summary>
        public virtual int GetMathPresetValue(int ctrlId, int groupIndex, int itemIndex)
        {
            int retval = 0;
            return retval;
        }

        public virtual int GetMathPresetItemCount(int ctrlId, int groupIndex)
        {
            int retval = 0;
            return retval;
        }

        public virtual bool LoadThemeLibrary(int type)
        {
            bool retval = false;
            return retval;
        }

        public virtual int GetThemePresetItemCount(int ctrlId, int groupIndex)
        {
            int retval = 0;
            return retval;
        }

        public virtual int GetCurThemeLibraryIndex(int type)
        {
            int retval = 0;
            return retval;
        }

        /// <summary>
        /// Unlike GetCurThemeLibraryIndex, which returns 0, this returns -1 for no current style.
        /// </summary>
        public virtual int GetCurTableStyleIndex(int type)
        {
            int retval = -1;
            return retval;
        }

        public virtual string GetShapeName(int shapeType)
        {
            string retval = null;
            return retval;
        }
        public virtual string GetPathToAbsolute(string path)
        {
            string retval = null;
            return retval;
        }
        public virtual void SetUserInfo(UserInfo infoType, string userName)
        {
            
        }

        public virtual uint GetDefualtUnit()
        {
            uint retval = 0;
            return retval;
        }

        public virtual int GetGradientGroupType()
        {
            int retval = -1;
            return retval;
        }

        public virtual int GetChartGradientGroupType()
        {
            int retval = -1;
            return retval;
        }

        /// <summary>
        /// Key -1 means no gradient brush; the bool Value is false along with it.
        /// </summary>
        public virtual KeyValuePair<int, bool> GetChartGradientBrushIndex()
        {
            KeyValuePair<int, bool> retval = new KeyValuePair<int, bool>(-1, false);
            return retval;
        }

        public virtual void SetUpdateStylePreset(bool isUpdate, bool isWorkspace)
        {

        }

        public virtual int GetLocalStyleIndex(int itemIndex, bool isWorkspace)
        {
            int retval = -1;
            return retval;
        }
        public virtual string GetStyleName(int styleIndex, bool isAlias, bool isLocale)
        {
            string retval = null;
            return retval;
        }

        public virtual string GetDisplayStyleName(int styleIndex, bool acceptAlternate)
        {
            string retval = null;
            return retval;
        }

        public virtual int GetChartSeriesCount()
        {
            int retval = 0;
            return retval;
        }

        public virtual int GetChartCategoryCount()
        {
            int retval = 0;
            return retval;
        }

        public virtual KeyValuePair<int, int> GetChangeChartIndex()
        {
            KeyValuePair<int, int> retval = new KeyValuePair<int, int>(-1, -1);
            return retval;
        }

        public virtual TalretecParameterSet GetImageBrush(int brushType, string path)
        {
            TalretecParameterSet retval = null;
            return retval;
        }

        public virtual KeyValuePair<int, int> GetCurrentAddShapeUIIndex()
        {
            KeyValuePair<int, int> retval = new KeyValuePair<int, int>(-1, -1);
            return retval;
        }

        public virtual bool IsEnableChartBrush()
        {
            bool retval = false;
            return retval;
        }

        public virtual int GetChartTextDirection()
        {
            int retval = 0;
            return retval;
        }

        public virtual bool Is3DChart()
        {
            bool retval = false;
            return retval;
        }

        public virtual bool IsChartDataEnable()
        {
            bool retval = false;
            return retval;
        }

        public virtual bool Is3DChartPenEnable()
        {
            bool retval = false;
            return retval;
        }

        public virtual bool StgOpenStorage(string path)
        {
            bool retval = false;
            return retval;
        }

        /// <summary>
        /// extendInfo is left as the caller passed it.
        /// </summary>
        public virtual bool DBConnectorOpen(string dataSource, ref string extendInfo)
        {
            bool reval = false;
            return reval;
        }

        public virtual bool GetTrendlineErrData()
        {
            bool reval = false;
            return reval;
        }

    
        /// <summary>
        /// The user's name, machine name or security id.
        /// </summary>
        public virtual string GetUserInfo(UserInfo infoType)
        {
            switch (infoType)
            {
                case UserInfo.USER_NAME: return Environment.UserName;
                case UserInfo.USER_MACHINE: return Environment.MachineName;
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
            if (DateTime.TryParse(date, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out value))
                return value.ToString("F", System.Globalization.CultureInfo.CurrentCulture);
            return date;
        }

        /// <summary>
        /// Product name, version, build and the licence holder (none: unlicensed).
        /// </summary>
        public virtual string[] GetProductInfo()
        {
            System.Reflection.Assembly main = System.Reflection.Assembly.GetEntryAssembly() ?? typeof(HwordUIHelper).Assembly;
            System.Reflection.AssemblyName name = main.GetName();
            return new string[] { name.Name, name.Version.ToString(2), name.Version.ToString(), string.Empty };
        }

        /// <summary>
        /// The program, shared, user data, user shared data, temp and template folders.
        /// </summary>
        public virtual string[] GetProductFolderInfo()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string userData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec");
            return new string[] { baseDir, System.IO.Path.Combine(baseDir, "..", "Shared"), userData, System.IO.Path.Combine(userData, "Shared"),
                System.IO.Path.GetTempPath(), System.IO.Path.Combine(userData, "User", "Hword", "Template") };
        }

        /// <summary>
        /// Saves the print settings of set (save) into the frame's print settings, or loads them
        /// back into set.
        /// </summary>
        public virtual void SerializePrintSettingData(TalretecParameterSet set, bool save)
        {
            if (set == null)
                return;
            if (save)
            {
                if (m_PrintSettings != null) m_PrintSettings.Dispose();
                m_PrintSettings = new TalretecParameterSet(set.GetSetID());
                m_PrintSettings.Merge(set);
            }
            else if (m_PrintSettings != null)
            {
                set.Merge(m_PrintSettings);
            }
        }

        private TalretecParameterSet m_PrintSettings;
    }
}
