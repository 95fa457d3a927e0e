/*
 * Keeps the frame's application settings behind an integer-keyed get/set interface, where a frame
 * property id selects one private property through a large switch. The first GetProperty or
 * SetProperty call loads a persisted subset from the recent manager: recent hyperlink lists,
 * search keywords, design file type, braille, animation-dialog flags and status-bar toggles. Every
 * other value starts from constructor defaults and lasts only for the session. RegWriteValue
 * writes the same subset back, and only after that first load has run. Several values are
 * parameter sets that are refilled in place by clearing and cloning, so objects handed out earlier
 * keep seeing current values until Dispose releases them.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Talretec.Util;
using Hsl.Define;
using HslAppModule;
using BriraTor;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using System.Xml;

namespace Hsl
{
    /// <summary>
    /// HslAppProperty class
    /// </summary>
    internal class HslAppProperty : IHslAppPropertySiteCli, IDisposable
    {
        /// <summary>
        /// Cap used by SaveRecentKeywordList. Its test is count &lt;= 16, so counts 0 through 16
        /// pass and up to 17 keywords per list are written.
        /// </summary>
        private const int MaxKeywordListCount = 16;

        /// <summary>
        /// Set by Init only after RegReadValue returns. The getters and the setter check it so
        /// persisted values load on first use. RegWriteValue checks it so nothing is written back
        /// before the values were read.
        /// </summary>
        private bool isInit = false;

        /// <summary>
        /// Guards Dispose(bool), so a second call returns at once instead of touching fields that
        /// the first pass set to null.
        /// </summary>
        private bool disposed = false;

        //=============//
        //Skin property//
        //=============//
        private int SkinType { get; set; }

        /// <summary>
        /// Returned as is for HSLSKIN_FONT_DIALOG. It is filled with fixed defaults in the
        /// constructor and is never loaded from or saved to the recent manager.
        /// </summary>
        private TalretecParameterSet SkinFontDialogSet { get; set; }

        //==========================//
        //color, line style property//
        //==========================//
        private HslColorProperty ShapeColor { get; set; }

        /// <summary>
        /// Like ShapeColor above, each color property wraps a parameter set plus an int State. When
        /// State is ErrorNull, GetProperty returns that int instead of the set, so for these ids a
        /// caller gets either a boxed int or a parameter set.
        /// </summary>
        private HslColorProperty OutlineColor { get; set; }

        private HslColorProperty TableOutlineColor { get; set; }

        private HslColorProperty TextColor { get; set; }

        private HslColorProperty TextOutlineColor { get; set; }

        /// <summary>
        /// Exposed through HSL_PROPERTY_TABLE_BORDER_STYLE. SetProperty unboxes with (int), so data
        /// of any other boxed type throws InvalidCastException.
        /// </summary>
        private int TableBorderStyle { get; set; }

        /// <summary>
        /// Stored as the enum but returned by GetProperty as an int. SetProperty casts the incoming
        /// object straight to the enum.
        /// </summary>
        private HslDef.HslAlignMode AlignMode { get; set; }

        private string RecentSymbolString { get; set; }

        private bool AutoUpdateDateTime { get; set; }

        private bool InsertTextBoxMode { get; set; }

        /// <summary>
        /// There is one set per language, all created by the constructor with the same set id and
        /// the same two items set to 0. GetProperty returns the stored object itself, and
        /// SetProperty overwrites its content through SetDefaultDateTime.
        /// </summary>
        private TalretecParameterSet DefaultDateTimeKor { get; set; }

        private TalretecParameterSet DefaultDateTimeJpn { get; set; }

        private TalretecParameterSet DefaultDateTimeEnu { get; set; }

        private TalretecParameterSet DefaultDateTimeAra { get; set; }

        private TalretecParameterSet DefaultDateTimeChs { get; set; }

        private TalretecParameterSet DefaultDateTimeCht { get; set; }

        private TalretecParameterSet DefaultDateTimeDe { get; set; }

        private TalretecParameterSet DefaultDateTimePt { get; set; }

        private TalretecParameterSet DefaultDateTimeRu { get; set; }

        private TalretecParameterSet DefaultDateTimeEs { get; set; }

        private TalretecParameterSet DefaultDateTimeFar { get; set; }

        private TalretecParameterSet DefaultDateTimeIt { get; set; }

        private TalretecParameterSet DefaultDateTimePo { get; set; }

        private TalretecParameterSet DefaultDateTimeGb { get; set; }

        private TalretecParameterSet DefaultDateTimeNl { get; set; }

        private TalretecParameterSet DefaultDateTimeFr { get; set; }

        private TalretecParameterSet DefaultDateTimeVie { get; set; }

        private TalretecParameterSet DefaultDateTimeTha { get; set; }

        private TalretecParameterSet DefaultDateTimeBur { get; set; }

        private TalretecParameterSet DefaultDateTimeLao { get; set; }

        private TalretecParameterSet DefaultDateTimeFrCa { get; set; }

        /// <summary>
        /// RegReadValue fills the web, email, existing-file and both keyword lists, and they are
        /// null before Init. SetProperty swaps in a whole new list, and GetProperty hands out the
        /// live list, so the caller's edits are what RegWriteValue later saves.
        /// </summary>
        private List<string> RecentWebList { get; set; }

        private List<string> RecentEmailList { get; set; }

        private List<string> RecentProgramList { get; set; }

        private List<string> RecentExistFileList { get; set; }

        private List<string> ClipartKeywordList { get; set; }

        private List<string> DesignKeywordList { get; set; }

        /// <summary>
        /// Session-only flag: it has a default and get/set cases but is never persisted.
        /// AnimationPreview, by contrast, is round-tripped by LoadAnimationDialog and
        /// SaveAnimationDialog.
        /// </summary>
        private bool TransitionPreview { get; set; }

        private bool AnimationPreview { get; set; }

        private bool InitSearchKeyword { get; set; }

		/// <summary>
		/// Round-tripped through ConfigInfo/DesignFileType/Value as a decimal string and readable
		/// through GetProperty. No SetProperty case assigns it.
		/// </summary>
		private int UserDesignFileType { get; set; }

		/// <summary>
		/// Created by LoadBraille during Init. SetProperty refills it in place by clearing it and
		/// cloning the incoming set into it, so the object stays the same from Init until Dispose.
		/// </summary>
		private TalretecParameterSet BrailleSet { get; set; }

		/// <summary>
		/// Created by LoadStatusBar during Init and refilled in place by SetProperty, the same way
		/// as BrailleSet.
		/// </summary>
		private TalretecParameterSet StatusBarSet { get; set; }

        /// <summary>
        /// Setting this through SetProperty also updates HslApp.LastError; see the
        /// HSL_PROPERTY_MANY_WINDOW case.
        /// </summary>
        private bool IsManyWindow { get; set; }

        /// <summary>
        /// Persisted as 0 or 1 next to AnimationPreview by the animation-dialog load and save
        /// methods.
        /// </summary>
        private bool IsContinueApplyAnimationEtc { get; set; }

		/// <summary>
		/// Session-only value, returned by GetProperty and set by SetProperty but never saved.
		/// </summary>
		private int ConfigDlgLastTab { get; set; }

        /// <summary>
        /// Null until the first HSL_PROPERTY_DEFAULT_WATERMARK request, when GetDefaultWatermark
        /// builds it. Later requests return the cached set, so watermark changes made in the recent
        /// manager after that are not picked up.
        /// </summary>
        private TalretecParameterSet DefaultWatermark { get; set; }

        /// <summary>
        /// Starts null. SetProperty creates it from the first non-null input, refills it on later
        /// inputs and drops the reference when given null.
        /// </summary>
        private TalretecParameterSet CreateMovieSet { get; set; }

        /// <summary>
        /// Holds the ColorInfo reference exactly as SetProperty received it; null clears it.
        /// </summary>
        private ColorInfo TextHighlight { get; set; }

		#region contructor, destructor

		/// <summary>
		/// Sets defaults only; nothing is read from the recent manager here, that waits for Init on
		/// first property access. Set ids, item keys and type codes passed to the parameter sets
		/// are literals that must match whatever reads these sets.
		/// </summary>
		public HslAppProperty()
        {
            // Skin property
            SkinType = 17;

            // Font-dialog defaults: three items with fixed values, including a literal font name
            // stored as written.
            SkinFontDialogSet = new TalretecParameterSet(647);
            SkinFontDialogSet.SetInt(16384, Def.PIT_I4, -12);
            SkinFontDialogSet.SetInt(16385, Def.PIT_UI4, 1);
            SkinFontDialogSet.SetString(16386, "굴림");

            TalretecParameterSet paramSet;

            // Each color gets its own new parameter set, so no two color properties share one
            // object. The second item is 4 for shape, outline and text outline, and 13 for table
            // outline and text.
            paramSet = new TalretecParameterSet(32772);
            paramSet.SetUInt(40964, Def.PIT_UI1, 2);
            paramSet.SetUInt(40961, Def.PIT_UI1, 4);
            ShapeColor = new HslColorProperty(paramSet);

            paramSet = new TalretecParameterSet(32772);
            paramSet.SetUInt(40964, Def.PIT_UI1, 2);
            paramSet.SetUInt(40961, Def.PIT_UI1, 4);
            OutlineColor = new HslColorProperty(paramSet);

            paramSet = new TalretecParameterSet(32772);
            paramSet.SetUInt(40964, Def.PIT_UI1, 2);
            paramSet.SetUInt(40961, Def.PIT_UI1, 13);
            TableOutlineColor = new HslColorProperty(paramSet);

            paramSet = new TalretecParameterSet(32772);
            paramSet.SetUInt(40964, Def.PIT_UI1, 2);
            paramSet.SetUInt(40961, Def.PIT_UI1, 13);
            TextColor = new HslColorProperty(paramSet);

            paramSet = new TalretecParameterSet(32772);
            paramSet.SetUInt(40964, Def.PIT_UI1, 2);
            paramSet.SetUInt(40961, Def.PIT_UI1, 4);
            TextOutlineColor = new HslColorProperty(paramSet);

            TableBorderStyle = 12;

            //alignment property
            AlignMode = HslDef.HslAlignMode.HslAlignModeObject;

            // Empty rather than null, so GetProperty never returns a null string for this id.
            RecentSymbolString = "";
            InsertTextBoxMode = true;

            // The date-time sets below are built identically for all 21 languages; only the field
            // differs.
            DefaultDateTimeKor = new TalretecParameterSet(641);
            DefaultDateTimeKor.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeKor.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeJpn = new TalretecParameterSet(641);
            DefaultDateTimeJpn.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeJpn.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeEnu = new TalretecParameterSet(641);
            DefaultDateTimeEnu.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeEnu.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeAra = new TalretecParameterSet(641);
            DefaultDateTimeAra.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeAra.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeChs = new TalretecParameterSet(641);
            DefaultDateTimeChs.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeChs.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeCht = new TalretecParameterSet(641);
            DefaultDateTimeCht.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeCht.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeDe = new TalretecParameterSet(641);
            DefaultDateTimeDe.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeDe.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimePt = new TalretecParameterSet(641);
            DefaultDateTimePt.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimePt.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeRu = new TalretecParameterSet(641);
            DefaultDateTimeRu.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeRu.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeEs = new TalretecParameterSet(641);
            DefaultDateTimeEs.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeEs.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeFar = new TalretecParameterSet(641);
            DefaultDateTimeFar.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeFar.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeIt = new TalretecParameterSet(641);
            DefaultDateTimeIt.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeIt.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimePo = new TalretecParameterSet(641);
            DefaultDateTimePo.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimePo.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeGb = new TalretecParameterSet(641);
            DefaultDateTimeGb.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeGb.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeNl = new TalretecParameterSet(641);
            DefaultDateTimeNl.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeNl.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeFr = new TalretecParameterSet(641);
            DefaultDateTimeFr.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeFr.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeVie = new TalretecParameterSet(641);
            DefaultDateTimeVie.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeVie.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeTha = new TalretecParameterSet(641);
            DefaultDateTimeTha.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeTha.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeBur = new TalretecParameterSet(641);
            DefaultDateTimeBur.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeBur.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeLao = new TalretecParameterSet(641);
            DefaultDateTimeLao.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeLao.SetInt(16386, Def.PIT_I4, 0);

            DefaultDateTimeFrCa = new TalretecParameterSet(641);
            DefaultDateTimeFrCa.SetInt(16384, Def.PIT_I4, 0);
            DefaultDateTimeFrCa.SetInt(16386, Def.PIT_I4, 0);

            // Both preview flags default to true. AnimationPreview is set again by
            // LoadAnimationDialog during Init, so the loaded value replaces this default.
            TransitionPreview = true;
            AnimationPreview = true;
            InitSearchKeyword = false;
			UserDesignFileType = 0;

            IsManyWindow = false;

            IsContinueApplyAnimationEtc = false;

			ConfigDlgLastTab = 0;

			// Leaving the watermark null makes GetProperty build it lazily on the first request.
			DefaultWatermark = null;
        }

        /// <summary>
        /// Runs the disposing path of the pattern; repeat calls are ignored through the disposed
        /// flag.
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
        }

        // Pattern to disposable object
        protected virtual void Dispose(bool disposing)
        {
            // A second call stops here before any field access, because the first pass sets the
            // released fields to null.
            if (disposed == true)
                return;

            // Only the disposing path releases objects; with false the method just marks the
            // instance disposed.
            if (disposing == true)
            {
                // Lists are cleared before being dropped, so a caller still holding a list
                // obtained from GetProperty sees it emptied.
                if (RecentWebList != null)
                {
                    RecentWebList.Clear();
                    RecentWebList = null;
                }

                if (RecentEmailList != null)
                {
                    RecentEmailList.Clear();
                    RecentEmailList = null;
                }

                if (RecentProgramList != null)
                {
                    RecentProgramList.Clear();
                    RecentProgramList = null;
                }

                if (RecentExistFileList != null)
                {
                    RecentExistFileList.Clear();
                    RecentExistFileList = null;
                }

                if (ClipartKeywordList != null)
                {
                    ClipartKeywordList.Clear();
                    ClipartKeywordList = null;
                }

                if (DesignKeywordList != null)
                {
                    DesignKeywordList.Clear();
                    DesignKeywordList = null;
                }

                // Parameter sets are disposed and nulled one by one. The null checks cover sets
                // that may never have been created, such as BrailleSet and StatusBarSet before
                // Init.
                if (SkinFontDialogSet != null)
                {
                    SkinFontDialogSet.Dispose();
                    SkinFontDialogSet = null;
                }

                if (DefaultDateTimeKor != null)
                {
                    DefaultDateTimeKor.Dispose();
                    DefaultDateTimeKor = null;
                }

                if (DefaultDateTimeJpn != null)
                {
                    DefaultDateTimeJpn.Dispose();
                    DefaultDateTimeJpn = null;
                }

                if (DefaultDateTimeEnu != null)
                {
                    DefaultDateTimeEnu.Dispose();
                    DefaultDateTimeEnu = null;
                }

                if (DefaultDateTimeAra != null)
                {
                    DefaultDateTimeAra.Dispose();
                    DefaultDateTimeAra = null;
                }

                if (DefaultDateTimeChs != null)
                {
                    DefaultDateTimeChs.Dispose();
                    DefaultDateTimeChs = null;
                }

                if (DefaultDateTimeDe != null)
                {
                    DefaultDateTimeDe.Dispose();
                    DefaultDateTimeDe = null;
                }

                if (DefaultDateTimePt != null)
                {
                    DefaultDateTimePt.Dispose();
                    DefaultDateTimePt = null;
                }

                if (DefaultDateTimeRu != null)
                {
                    DefaultDateTimeRu.Dispose();
                    DefaultDateTimeRu = null;
                }

                if (DefaultDateTimeEs != null)
                {
                    DefaultDateTimeEs.Dispose();
                    DefaultDateTimeEs = null;
                }

                if (DefaultDateTimeCht != null)
                {
                    DefaultDateTimeCht.Dispose();
                    DefaultDateTimeCht = null;
                }

                if (DefaultDateTimeFar != null)
                {
                    DefaultDateTimeFar.Dispose();
                    DefaultDateTimeFar = null;
                }

                if (DefaultDateTimeIt != null)
                {
                    DefaultDateTimeIt.Dispose();
                    DefaultDateTimeIt = null;
                }

                if (DefaultDateTimePo != null)
                {
                    DefaultDateTimePo.Dispose();
                    DefaultDateTimePo = null;
                }

                if (DefaultDateTimeGb != null)
                {
                    DefaultDateTimeGb.Dispose();
                    DefaultDateTimeGb = null;
                }

                if (DefaultDateTimeNl != null)
                {
                    DefaultDateTimeNl.Dispose();
                    DefaultDateTimeNl = null;
                }

                if (DefaultDateTimeFr != null)
                {
                    DefaultDateTimeFr.Dispose();
                    DefaultDateTimeFr = null;
                }

                if (DefaultDateTimeVie != null)
                {
                    DefaultDateTimeVie.Dispose();
                    DefaultDateTimeVie = null;
                }

                if (DefaultDateTimeTha != null)
                {
                    DefaultDateTimeTha.Dispose();
                    DefaultDateTimeTha = null;
                }

                if (DefaultDateTimeBur != null)
                {
                    DefaultDateTimeBur.Dispose();
                    DefaultDateTimeBur = null;
                }

                if (DefaultDateTimeLao != null)
                {
                    DefaultDateTimeLao.Dispose();
                    DefaultDateTimeLao = null;
                }

                if (DefaultDateTimeFrCa != null)
                {
                    DefaultDateTimeFrCa.Dispose();
                    DefaultDateTimeFrCa = null;
                }

                if (BrailleSet != null)
                {
                    BrailleSet.Dispose();
                    BrailleSet = null;
                }

                if (StatusBarSet != null)
                {
                    StatusBarSet.Dispose();
                    StatusBarSet = null;
                }

                // The constructor creates the five color wrappers unconditionally, so they are
                // disposed here without a null check.
                ShapeColor.Dispose();
                ShapeColor = null;
                OutlineColor.Dispose();
                OutlineColor = null;
                TableOutlineColor.Dispose();
                TableOutlineColor = null;
                TextColor.Dispose();
                TextColor = null;
                TextOutlineColor.Dispose();
                TextOutlineColor = null;

                // DefaultWatermark is built lazily and CreateMovieSet is optional, so either can
                // still be null here.
                if (DefaultWatermark != null)
                {
                    DefaultWatermark.Dispose();
                    DefaultWatermark = null;
                }

                if (CreateMovieSet != null)
                {
                    CreateMovieSet.Dispose();
                    CreateMovieSet = null;
                }
            }

            // Set on both paths, so the early return at the top covers later calls whether or not
            // disposing was true.
            disposed = true;
        }

        #endregion //contructor, destructor

        #region IHslAppPropertySiteCli Members

        /// <summary>
        /// Maps a frame property id to its stored value boxed as object. Numbers and flags come
        /// back boxed, parameter sets and lists come back as the live stored objects, and ids
        /// without a case return null. Init runs first so persisted values are loaded before the
        /// first read.
        /// </summary>
        public object GetProperty(int id)
        {
            if (isInit == false)
            {
                Init();
            }

            // The int is cast to the frame property enum without a range check; any id without a
            // case falls to default and yields null.
            switch ((HslDef.HslFrameProperty)id)
            {
				case HslDef.HslFrameProperty.HSLSKIN_TYPE:
                    {
                        return SkinType;
                    }

				// Skin colors are read from the skin manager's dictionary on every call, not
				// cached, so they follow the currently loaded skin.
				case HslDef.HslFrameProperty.HSLSKIN_COLOR_APPWORKSPACE:
                    {
                        System.Windows.Media.Color color = System.Windows.Media.Colors.White;

                        // Direct cast: a resource of another type throws InvalidCastException,
                        // while a null entry casts to null and takes the fallback branch.
                        var brush = (SolidColorBrush)HslApp.SkinManager.Dic["Document.Background.Default"];
                        if (brush != null)
                        {
                            color = brush.Color;
                        }
                        else
                        {
                            // The fallback is light gray with alpha 0; the split-screen hover
                            // fallback below uses the same gray but opaque.
                            color = System.Windows.Media.Color.FromArgb(0, 220, 220, 220);
                        }

                        // The packed UInt32 is cast to int in the default unchecked context, so a
                        // color whose top bit is set comes back negative. Callers must reinterpret
                        // the bits rather than compare values.
                        return (int)ColorUtil.ConvertFromColorToUInt32(color);
                    }

				case HslDef.HslFrameProperty.HSLSKIN_COLOR_SPLIT_SCREEN_HOVER:
                    {
                        System.Windows.Media.Color color = System.Windows.Media.Colors.White;

                        var brush = (SolidColorBrush)HslApp.SkinManager.Dic["SplitScreen.Background.Hover"];
                        if (brush != null)
                        {
                            color = brush.Color;
                        }
                        else
                        {
                            // Opaque fallback, alpha 255, for the hover color.
                            color = System.Windows.Media.Color.FromArgb(255, 220, 220, 220);
                        }

                        return (int)ColorUtil.ConvertFromColorToUInt32(color);
                    }

				case HslDef.HslFrameProperty.HSLSKIN_COLOR_DOCUMENT_BORDER:
                    {
                        // No fallback here: the entry is unboxed straight to Color, so a null or
                        // non-Color entry throws.
                        System.Windows.Media.Color color = (System.Windows.Media.Color)HslApp.SkinManager.Dic["EditorView.Document.Border"];
                        return (int)ColorUtil.ConvertFromColorToUInt32(color);
                    }

				case HslDef.HslFrameProperty.HSLSKIN_FONT_DIALOG:
                    {
                        return SkinFontDialogSet;
                    }

				case HslDef.HslFrameProperty.HSL_PROPERTY_SHAPE_COLOR:
                    {
                        // When the color was last set to null, the ErrorNull state code is
                        // returned in place of a parameter set, so callers must check the returned
                        // object's type.
                        if (ShapeColor.State == (int)HslDef.HslColorValueState.ErrorNull)
                            return ShapeColor.State;
                        else
                            return ShapeColor.ColorSet;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR:
                    {
                        if (OutlineColor.State == (int)HslDef.HslColorValueState.ErrorNull)
                            return OutlineColor.State;
                        else
                            return OutlineColor.ColorSet;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_OUTLINE_COLOR:
                    {
                        if (TableOutlineColor.State == (int)HslDef.HslColorValueState.ErrorNull)
                            return TableOutlineColor.State;
                        else
                            return TableOutlineColor.ColorSet;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_COLOR:
                    {
                        if (TextColor.State == (int)HslDef.HslColorValueState.ErrorNull)
                            return TextColor.State;
                        else
                            return TextColor.ColorSet;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_OUTLINE_COLOR:
                    {
                        if (TextOutlineColor.State == (int)HslDef.HslColorValueState.ErrorNull)
                            return TextOutlineColor.State;
                        else
                            return TextOutlineColor.ColorSet;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_BORDER_STYLE:
                    {
                        return TableBorderStyle;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_ALIGN_MODE:
                    {
                        // Returned as int rather than as the enum, while SetProperty expects the
                        // enum itself.
                        return (int)AlignMode;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_SYMBOL_STRING:
                    {
                        return RecentSymbolString;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_AUTO_UPDATE_DATETIME:
                    {
                        return AutoUpdateDateTime;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_INSERT_TEXT_BOX_MODE:
                    {
                        return InsertTextBoxMode;
                    }

                // Date-time defaults return the owned set itself, so a caller that changes it
                // changes the stored default directly.
                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_KOR:
                    {
                        return DefaultDateTimeKor;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_JPN:
                    {
                        return DefaultDateTimeJpn;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ENU:
                    {
                        return DefaultDateTimeEnu;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ARA:
                    {
                        return DefaultDateTimeAra;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_CHS:
                    {
                        return DefaultDateTimeChs;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_CHT:
                    {
                        return DefaultDateTimeCht;
                    }

                // Enum names and field names are spelled differently for several languages (DEU
                // and De, PTB and Pt, RUS and Ru, SPA and Es, ENG and Gb, NLD and Nl). The pairing
                // in these cases is the mapping to keep when a language is added.
                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_DEU:
                    {
                        return DefaultDateTimeDe;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_PTB:
                    {
                        return DefaultDateTimePt;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_RUS:
                    {
                        return DefaultDateTimeRu;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_SPA:
                    {
                        return DefaultDateTimeEs;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_FAR:
                    {
                        return DefaultDateTimeFar;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ITA:
                    {
                        return DefaultDateTimeIt;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_POL:
                    {
                        return DefaultDateTimePo;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ENG:
                    {
                        return DefaultDateTimeGb;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_NLD:
                    {
                        return DefaultDateTimeNl;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_FRA:
                    {
                        return DefaultDateTimeFr;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_VIE:
                    {
                        return DefaultDateTimeVie;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_THA:
                    {
                        return DefaultDateTimeTha;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_BUR:
                    {
                        return DefaultDateTimeBur;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_LAO:
                    {
                        return DefaultDateTimeLao;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_FRCA:
                    {
                        return DefaultDateTimeFrCa;
                    }

                //file list
                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST:
                    {
                        return RecentWebList;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST:
                    {
                        return RecentEmailList;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_PROGRAM_LIST:
                    {
                        // RegReadValue does not load this list, so it returns null until
                        // SetProperty supplies one.
                        return RecentProgramList;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_FILE_LIST:
                    {
                        return RecentExistFileList;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_CLIPART_KEYWORD_LIST:
                    {
                        return ClipartKeywordList;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DESIGN_KEYWORD_LIST:
                    {
                        return DesignKeywordList;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_PREVIEW_TRANSITION:
                    {
                        return TransitionPreview;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_PREVIEW_ANIMATION:
                    {
                        return AnimationPreview;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_INIT_SEARCH_KEYWORD:
                    {
                        return InitSearchKeyword;
                    }

				case HslDef.HslFrameProperty.HSL_PROPERTY_USER_DESIGN_FILE_TYPE:
					{
						return UserDesignFileType;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_BRAILLE:
					{
						// BrailleSet and StatusBarSet are created by Init, which has already run
						// above, so they are non-null here until Dispose.
						return BrailleSet;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_STATUSBAR_STATE:
					{
						return StatusBarSet;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_MANY_WINDOW:
					{
						return IsManyWindow;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC:
					{
						return IsContinueApplyAnimationEtc;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_CONFIG_DLG_LAST_TAB:
					{
						return ConfigDlgLastTab;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_WATERMARK:
					{
						// Builds and caches the watermark defaults on first request; see
						// GetDefaultWatermark.
						if (DefaultWatermark == null)
							DefaultWatermark = GetDefaultWatermark();

						return DefaultWatermark;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_CREATE_MOVIE:
					{
						// Null if movie settings were never set, or after they were cleared by
						// setting null.
						return CreateMovieSet;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT:
					{
						return TextHighlight;
					}

				default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Variant for ids that need an input value. Its only case returns inputValue boxed, and
        /// every other id returns null. It still triggers Init like the other accessors.
        /// </summary>
        public object GetProperty(int id, int inputValue)
        {
            if (isInit == false)
            {
                Init();
            }

            switch ((HslDef.HslFrameProperty)id)
            {
                //Skin property
                case HslDef.HslFrameProperty.HSLSKIN_MAGNIFICATION_VALUE:
                    {
                        return inputValue;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Stores a value under a frame property id. Parameter-set, list and ColorInfo ids use
        /// as-casts, so mismatched data is ignored or treated as null. Int, bool and enum ids unbox
        /// directly and throw InvalidCastException on the wrong type, or NullReferenceException on
        /// null. Ids without a case, such as the skin and watermark ids, are ignored.
        /// </summary>
        public void SetProperty(int id, object data)
        {
            if (isInit == false)
            {
                Init();
            }

            switch ((HslDef.HslFrameProperty)id)
            {
                //color, line style property
                case HslDef.HslFrameProperty.HSL_PROPERTY_SHAPE_COLOR:
                    {
                        // A parameter set resets the state to ErrorNone. Anything else, including
                        // null, clears ColorSet and marks ErrorNull, which GetProperty then
                        // reports in place of a set.
                        TalretecParameterSet paramSet;
                        paramSet = data as TalretecParameterSet;
                        if (paramSet != null)
                        {
                            ShapeColor.ColorSet = paramSet;
                            ShapeColor.State = (int)HslDef.HslColorValueState.ErrorNone;
                        }
                        else
                        {
                            ShapeColor.ColorSet = null;
                            ShapeColor.State = (int)HslDef.HslColorValueState.ErrorNull;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR:
                    {
                        TalretecParameterSet paramSet;
                        paramSet = data as TalretecParameterSet;
                        if (paramSet != null)
                        {
                            OutlineColor.ColorSet = paramSet;
                            OutlineColor.State = (int)HslDef.HslColorValueState.ErrorNone;
                        }
                        else
                        {
                            OutlineColor.ColorSet = null;
                            OutlineColor.State = (int)HslDef.HslColorValueState.ErrorNull;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_OUTLINE_COLOR:
                    {
                        TalretecParameterSet paramSet;
                        paramSet = data as TalretecParameterSet;
                        if (paramSet != null)
                        {
                            TableOutlineColor.ColorSet = paramSet;
                            TableOutlineColor.State = (int)HslDef.HslColorValueState.ErrorNone;
                        }
                        else
                        {
                            TableOutlineColor.ColorSet = null;
                            TableOutlineColor.State = (int)HslDef.HslColorValueState.ErrorNull;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_COLOR:
                    {
                        TalretecParameterSet paramSet;
                        paramSet = data as TalretecParameterSet;
                        if (paramSet != null)
                        {
                            TextColor.ColorSet = paramSet;
                            TextColor.State = (int)HslDef.HslColorValueState.ErrorNone;
                        }
                        else
                        {
                            TextColor.ColorSet = null;
                            TextColor.State = (int)HslDef.HslColorValueState.ErrorNull;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_OUTLINE_COLOR:
                    {
                        TalretecParameterSet paramSet;
                        paramSet = data as TalretecParameterSet;
                        if (paramSet != null)
                        {
                            TextOutlineColor.ColorSet = paramSet;
                            TextOutlineColor.State = (int)HslDef.HslColorValueState.ErrorNone;
                        }
                        else
                        {
                            TextOutlineColor.ColorSet = null;
                            TextOutlineColor.State = (int)HslDef.HslColorValueState.ErrorNull;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_BORDER_STYLE:
                    {
                        // Unboxing cast: data must be a boxed int.
                        TableBorderStyle = (int)data;
                        break;
                    }

                //alignment property
                case HslDef.HslFrameProperty.HSL_PROPERTY_ALIGN_MODE:
                    {
                        AlignMode = (HslDef.HslAlignMode)data;
                        break;
                    }

                //file list
                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_PROGRAM_LIST:
                    {
                        // Non-list data is ignored and the previous list is kept. A list replaces
                        // the stored reference, so the caller's own list object becomes the one
                        // that GetProperty returns and RegWriteValue saves.
                        List<string> list = data as List<string>;
                        if (list != null)
                        {
                            RecentProgramList = list;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_FILE_LIST:
                    {
                        List<string> list = data as List<string>;
                        if (list != null)
                        {
                            RecentExistFileList = list;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_CLIPART_KEYWORD_LIST:
                    {
                        List<string> list = data as List<string>;
                        if (list != null)
                        {
                            ClipartKeywordList = list;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST:
                    {
                        List<string> list = data as List<string>;
                        if (list != null)
                        {
                            RecentWebList = list;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST:
                    {
                        List<string> list = data as List<string>;
                        if (list != null)
                        {
                            RecentEmailList = list;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DESIGN_KEYWORD_LIST:
                    {
                        List<string> list = data as List<string>;
                        if (list != null)
                        {
                            DesignKeywordList = list;
                        }
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_PREVIEW_ANIMATION:
                    {
                        // Persisted on the next RegWriteValue through SaveAnimationDialog.
                        AnimationPreview = (bool)data;
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_PREVIEW_TRANSITION:
                    {
                        // Kept for the session only; no save method writes it.
                        TransitionPreview = (bool)data;
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_INIT_SEARCH_KEYWORD:
                    {
                        InitSearchKeyword = (bool)data;
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC:
                    {
                        // Persisted together with AnimationPreview on the next RegWriteValue.
                        IsContinueApplyAnimationEtc = (bool)data;
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_KOR:
                    {
                        // Non-set data is ignored. A set has its content copied into the existing
                        // per-language default through SetDefaultDateTime, so the field keeps the
                        // same object.
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeKor, parameterSet);
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_JPN:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeJpn, parameterSet);
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ENU:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeEnu, parameterSet);
                        break;
                    }

                #region Office Support

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ARA:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeAra, parameterSet);
                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_CHS:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeChs, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_CHT:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeCht, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_DEU:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeDe, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_PTB:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimePt, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_RUS:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeRu, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_SPA:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeEs, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_FAR:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeFar, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ITA:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeIt, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_POL:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimePo, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_ENG:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeGb, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_NLD:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeNl, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_FRA:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeFr, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_VIE:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeVie, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_THA:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeTha, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_BUR:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeBur, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_LAO:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeLao, parameterSet);

                        break;
                    }

                case HslDef.HslFrameProperty.HSL_PROPERTY_DEFAULT_DATETIME_FRCA:
                    {
                        TalretecParameterSet parameterSet = data as TalretecParameterSet;
                        if (parameterSet != null)
                            SetDefaultDateTime(DefaultDateTimeFrCa, parameterSet);

                        break;
                    }

                #endregion

				case HslDef.HslFrameProperty.HSL_PROPERTY_CONFIG_DLG_LAST_TAB:
					{
						// Session-only: GetProperty returns it, but it is not saved.
						ConfigDlgLastTab = (int)data;
						break;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_BRAILLE:
					{
						TalretecParameterSet set = data as TalretecParameterSet;
						if (set != null)
						{
							// Clears the stored set's items under its own set id, then clones the
							// incoming set into it. The stored object is kept, so references
							// handed out by GetProperty see the new values; null or non-set data
							// leaves it unchanged.
							BrailleSet.RemoveAll(BrailleSet.GetSetID());
							set.Clone(BrailleSet);
						}
						break;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_STATUSBAR_STATE:
					{
						TalretecParameterSet set = data as TalretecParameterSet;
						if (set != null)
						{
							// Same in-place replacement as for braille. SaveStatusBar later writes
							// only the items that exist after this clone.
							StatusBarSet.RemoveAll(StatusBarSet.GetSetID());
							set.Clone(StatusBarSet);
						}
						break;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_MANY_WINDOW:
					{
						// Unboxes data as bool, then mirrors the flag into the application's last
						// error.
						IsManyWindow = (bool)data;
						if (IsManyWindow == true)
						{
							// Setting true replaces whatever error was recorded before.
							HslApp.LastError = HslDef.FrameErrorType.TooManyWindow;
						}
						else
						{
							// Clearing resets the error only while it is still TooManyWindow, so
							// an unrelated error recorded in the meantime is kept.
							if (HslApp.LastError == HslDef.FrameErrorType.TooManyWindow)
								HslApp.LastError = HslDef.FrameErrorType.No;
						}
						break;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_CREATE_MOVIE:
					{
						// Null or non-set data drops CreateMovieSet. A set is cloned into the
						// stored one, which is created on first use with the incoming set's id, or
						// otherwise cleared under that id before the clone.
						TalretecParameterSet set = data as TalretecParameterSet;
						if (set != null)
						{
							if (CreateMovieSet == null)
							{
								CreateMovieSet = new TalretecParameterSet(set.GetSetID());
							}
							else
							{
								CreateMovieSet.RemoveAll(set.GetSetID());
							}
							set.Clone(CreateMovieSet);
						}
						else
							CreateMovieSet = null;
						break;
					}

				case HslDef.HslFrameProperty.HSL_PROPERTY_TEXT_HIGHLIGHT:
					{
						// Stores the ColorInfo reference directly; null or any other type clears
						// the highlight.
						ColorInfo set = data as ColorInfo;
						if (set != null)
						{
							TextHighlight = set;
						}
						else
							TextHighlight = null;
						break;
					}

				default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the persisted subset back to the recent manager. It returns early when Init never
        /// ran, since the lists would still be null and the list saves start by clearing their
        /// stored entries.
        /// </summary>
        public void RegWriteValue()
        {
            if (isInit == false)
            {
                return;
            }

            //file list
            SaveRecentHyperlinkList("ExistFile");
            // Each hyperlink key is cleared and rewritten as a whole. RecentProgramList has no
            // save call here.
            SaveRecentHyperlinkList("URLAddr");
            SaveRecentHyperlinkList("EMailAddr");

			// Keyword lists are written under their own keys and capped in SaveRecentKeywordList.
			SaveRecentKeywordList("DesignKeyword", DesignKeywordList);
            SaveRecentKeywordList("ClipartKeyword", ClipartKeywordList);

			SaveUserDesignFileType();

            SaveBraille();

            SaveAnimationDialog();

            SaveStatusBar();
        }

        #endregion

        /// <summary>
        /// Enum-typed convenience overloads. Both forward to the int versions, so Init and the
        /// switch logic are shared.
        /// </summary>
        public object GetProperty(HslDef.HslFrameProperty id)
        {
            return GetProperty((int)id);
        }

        public void SetProperty(HslDef.HslFrameProperty id, object data)
        {
            SetProperty((int)id, data);
        }

        #region Private method

        /// <summary>
        /// isInit is set only after RegReadValue returns. If loading throws, for example on a
        /// malformed stored number, the flag stays false and the next property access tries the
        /// load again.
        /// </summary>
        private void Init()
        {
            if (isInit == true)
            {
                return;
            }

            RegReadValue();

            isInit = true;
        }

        /// <summary>
        /// Every list comes back non-null, even when nothing is stored. LoadAnimationDialog also
        /// resets AnimationPreview, so the stored value wins over the constructor default.
        /// </summary>
        private void RegReadValue()
        {
            //file list
            RecentExistFileList = LoadRecentHyperlinkList("ExistFile");
            RecentWebList = LoadRecentHyperlinkList("URLAddr");
            RecentEmailList = LoadRecentHyperlinkList("EMailAddr");

            DesignKeywordList = LoadRecentKeywordList("DesignKeyword");
            ClipartKeywordList = LoadRecentKeywordList("ClipartKeyword");

            UserDesignFileType = LoadUserDesignFileType();

            BrailleSet = LoadBraille();

            LoadAnimationDialog();

            StatusBarSet = LoadStatusBar();
        }

        /// <summary>
        /// Reads every stored element under the Hyperlink section for the key, parses each as XML
        /// and keeps its Value attribute. Entries without that attribute, or with an empty value,
        /// are skipped, so the result can be shorter than the stored count.
        /// </summary>
        private List<string> LoadRecentHyperlinkList(string keyName)
        {
            List<string> recentHyperlinkList = new List<string>();

            // The trailing false goes to the ini manager unchanged on every count, read, clear and
            // add call in this class.
            var total = HslApp.ControlEngine.RecentManager.IniManager.GetElementCount(HslApp.ControlEngine.PathManager.AppName, "Hyperlink", keyName, false);

            for (int i = 0; i < total; i++)
            {
                //url, e-mail address
                string str = HslApp.ControlEngine.RecentManager.IniManager.GetElement(HslApp.ControlEngine.PathManager.AppName, "Hyperlink", keyName, i, false);
                // A malformed stored entry makes LoadXml throw XmlException. Nothing catches it
                // here, so it ends the whole load.
                string address = XmlToHyperlinkInfo(str);
                if (!string.IsNullOrEmpty(address))
                {
                    recentHyperlinkList.Add(address);
                }
            }

            return recentHyperlinkList;
        }

        private string XmlToHyperlinkInfo(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the stored text
            // is parsed.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            // Only the root element's Value attribute is used and its element name is not checked.
            // For example, a stored URLAddr element with Value x parses back to x.
            XmlNode root = xmlDoc.DocumentElement;
            if (root == null)
            {
                return null;
            }

            if (root.Attributes["Value"] != null)
            {
                return root.Attributes["Value"].Value;
            }

            return null;
        }

        /// <summary>
        /// Same read loop as LoadRecentHyperlinkList, but under the FindKeyword section, with empty
        /// results skipped.
        /// </summary>
        private List<string> LoadRecentKeywordList(string keyName)
        {
            List<string> recentKeywordList = new List<string>();

            var total = HslApp.ControlEngine.RecentManager.IniManager.GetElementCount(HslApp.ControlEngine.PathManager.AppName, "FindKeyword", keyName, false);

            for (int i = 0; i < total; i++)
            {
                string str = HslApp.ControlEngine.RecentManager.IniManager.GetElement(HslApp.ControlEngine.PathManager.AppName, "FindKeyword", keyName, i, false);
                string keyword = XmlToKeywordInfo(str);
                if (string.IsNullOrEmpty(keyword) == false)
                {
                    recentKeywordList.Add(keyword);
                }
            }

            return recentKeywordList;
        }

        /// <summary>
        /// Parses the same single-element form as XmlToHyperlinkInfo: a DesignKeyword element with
        /// Value sky yields sky, and a root without Value yields null.
        /// </summary>
        private string XmlToKeywordInfo(string xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            XmlNode root = xmlDoc.DocumentElement;
            if (root == null)
            {
                return null;
            }

            if (root.Attributes["Value"] != null)
            {
                return root.Attributes["Value"].Value;
            }

            return null;
        }

		/// <summary>
		/// A missing or empty value gives 0; a non-numeric value makes int.Parse throw
		/// FormatException.
		/// </summary>
		private int LoadUserDesignFileType()
		{
			int type = 0;
			string value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "DesignFileType", "Value");
			if (string.IsNullOrEmpty(value) == false)
			{
				return int.Parse(value);
			}
			return type;
		}

		/// <summary>
		/// Starts from built-in defaults (code 0, height 1800 and a fixed font name) and replaces
		/// each one only when its stored string is non-empty. A non-numeric code or height throws
		/// FormatException.
		/// </summary>
		private TalretecParameterSet LoadBraille()
		{
			TalretecParameterSet set = new TalretecParameterSet(12344);
			int code = 0;
			int height = 1800;
			string fontName = "NewJumja";

			string value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "Braille", "Code");
			if (string.IsNullOrEmpty(value) == false)
			{
				code = int.Parse(value);
			}

			// The stored key FontSizeWidthDecimal feeds the height variable, and SaveBraille
			// writes the same key from the same item, so the pairing must change on both sides
			// together.
			value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "Braille", "FontSizeWidthDecimal");
			if (string.IsNullOrEmpty(value) == false)
			{
				height = int.Parse(value);
			}

			value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "Braille", "FontName");
			if (string.IsNullOrEmpty(value) == false)
			{
				fontName = value;
			}

			// These three item keys are the ones SaveBraille reads back with ItemExist, GetUInt
			// and GetString.
			set.SetUInt(28672, Def.PIT_UI1, code);
			set.SetUInt(28673, Def.PIT_I4, height);
			set.SetString(28674, fontName);

			return set;
		}

        /// <summary>
        /// Builds the status-bar set with one on/off item per element. The element-to-item pairing
        /// must match SaveStatusBar exactly; SlideNoteView uses item 28678, listed between ViewMode
        /// and ZoomFit.
        /// </summary>
        private TalretecParameterSet LoadStatusBar()
        {
            TalretecParameterSet set = new TalretecParameterSet(12374);

            LoadStatusbarValue(set, "PageInfo", 28672);
            LoadStatusbarValue(set, "MasterName", 28673);
            LoadStatusbarValue(set, "ViewMode", 28674);
            LoadStatusbarValue(set, "SlideNoteView", 28678);
            LoadStatusbarValue(set, "ZoomFit", 28675);
            LoadStatusbarValue(set, "ZoomSlider", 28676);
            LoadStatusbarValue(set, "ZoomDlg", 28677);
            LoadStatusbarValue(set, "AddonCount", 28679);

            return set;
        }

		/// <summary>
		/// Each flag is stored as an integer string: 0 means false and any other number true. A
		/// missing value leaves AnimationPreview true and IsContinueApplyAnimationEtc false, and a
		/// non-numeric value throws FormatException.
		/// </summary>
		private void LoadAnimationDialog()
		{
			// Reset before reading, so a value set before Init does not survive when nothing is
			// stored.
			AnimationPreview = true;
			string value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "bAnimationPreviewDialog", "value");
			if (string.IsNullOrEmpty(value) == false)
			{
				if (int.Parse(value) == 0)
				{
					AnimationPreview = false;
				}
				else
				{
					AnimationPreview = true;
				}
			}

			value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "bAnimationContinueApplyDialog", "value");
			if (string.IsNullOrEmpty(value) == false)
			{
				if (int.Parse(value) == 0)
				{
					IsContinueApplyAnimationEtc = false;
				}
				else
				{
					IsContinueApplyAnimationEtc = true;
				}
			}
			else
			{
				IsContinueApplyAnimationEtc = false; //Default is false
			}
		}

		/// <summary>
		/// Clears the key's stored elements first, then appends one XML element per list item, so
		/// the stored entries match the in-memory list for ExistFile and EMailAddr. An unknown key
		/// just clears its entries and writes nothing.
		/// </summary>
		private void SaveRecentHyperlinkList(string keyName)
        {
            HslApp.ControlEngine.RecentManager.IniManager.Clear(HslApp.ControlEngine.PathManager.AppName, "Hyperlink", keyName, false);

            switch (keyName)
            {
                case "ExistFile":
                    {
                        foreach (var item in RecentExistFileList)
                        {
                            HslApp.ControlEngine.RecentManager.IniManager.AddData(HslApp.ControlEngine.PathManager.AppName, "Hyperlink", HyperlinkInfoToXml(keyName, item), false);
                        }
                        break;
                    }
                case "URLAddr":
                    {
                        int count = 0;
                        foreach (var item in RecentWebList)
                        {
                            // Writes at most nine addresses: items are written while count runs
                            // from 0 to 8, and the tenth item finds count at 9 and returns. The
                            // return leaves the method directly, since nothing follows the switch.
                            if (count > 8)
                            {
                                return;
                            }

                            HslApp.ControlEngine.RecentManager.IniManager.AddData(HslApp.ControlEngine.PathManager.AppName, "Hyperlink", HyperlinkInfoToXml(keyName, item), false);
                            count++;
                        }

                        break;
                    }

                case "EMailAddr":
                    {
                        foreach (var item in RecentEmailList)
                        {
                            HslApp.ControlEngine.RecentManager.IniManager.AddData(HslApp.ControlEngine.PathManager.AppName, "Hyperlink", HyperlinkInfoToXml(keyName, item), false);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Serializes one item as a single self-closing element named after the key, with the item
        /// in a Value attribute; key URLAddr and item x give &lt;URLAddr Value="x" /&gt;. XmlWriter
        /// escapes quotes, ampersands and angle brackets in the value, and the declaration is
        /// omitted so each entry is a bare element.
        /// </summary>
        private string HyperlinkInfoToXml(string element, string value)
        {
            var xmlSetting = new XmlWriterSettings();

            xmlSetting.OmitXmlDeclaration = true;
            xmlSetting.Indent = true;
            xmlSetting.NewLineChars = Environment.NewLine;

            StringBuilder sb = new StringBuilder();

            // Disposing the writer flushes any remaining output into the StringBuilder before
            // ToString reads it.
            using (XmlWriter writer = XmlWriter.Create(sb, xmlSetting))
            {
                writer.WriteStartElement(element);
                writer.WriteAttributeString("Value", value);
                writer.WriteEndElement();

                writer.Flush();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Clears the stored keywords for the key, then writes items while count is at most
        /// MaxKeywordListCount. With 16 that admits counts 0 through 16, so the first 17 items are
        /// written. Later items are skipped, though the loop still runs to the end of the list.
        /// </summary>
        private void SaveRecentKeywordList(string keyName, List<string> list)
        {
            HslApp.ControlEngine.RecentManager.IniManager.Clear(HslApp.ControlEngine.PathManager.AppName, "FindKeyword", keyName, false);

            int count = 0;

            foreach (var item in list)
            {
                if (count <= MaxKeywordListCount)
                {
                    HslApp.ControlEngine.RecentManager.IniManager.AddData(HslApp.ControlEngine.PathManager.AppName, "FindKeyword", KeywordInfoToXml(keyName, item), false);
                    count++;
                }
            }
        }

        /// <summary>
        /// Same single-element form as HyperlinkInfoToXml, read back by XmlToKeywordInfo.
        /// </summary>
        private string KeywordInfoToXml(string element, string value)
        {
            var xmlSetting = new XmlWriterSettings();

            xmlSetting.OmitXmlDeclaration = true;
            xmlSetting.Indent = true;
            xmlSetting.NewLineChars = Environment.NewLine;

            StringBuilder sb = new StringBuilder();

            using (XmlWriter writer = XmlWriter.Create(sb, xmlSetting))
            {
                writer.WriteStartElement(element);
                writer.WriteAttributeString("Value", value);
                writer.WriteEndElement();

                writer.Flush();
            }

            return sb.ToString();
        }

		private void SaveUserDesignFileType()
		{
			// Stores the number as a decimal string, the form LoadUserDesignFileType parses with
			// int.Parse.
			HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "DesignFileType", "Value", string.Format("{0}", this.UserDesignFileType));
		}

        /// <summary>
        /// Writes only items present in the set, so a braille set lacking an item leaves that
        /// stored value as it was. The three keys match the ones LoadBraille reads.
        /// </summary>
        private void SaveBraille()
        {
            if (BrailleSet == null)
                return;

            if (BrailleSet.ItemExist(28672))
                HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "Braille", "Code", string.Format("{0}", BrailleSet.GetUInt(28672)));
            if (BrailleSet.ItemExist(28673))
                HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "Braille", "FontSizeWidthDecimal", string.Format("{0}", BrailleSet.GetUInt(28673)));
            if (BrailleSet.ItemExist(28674))
                HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "Braille", "FontName", BrailleSet.GetString(28674));
        }

        /// <summary>
        /// Writes each element's item as the string false or true. LoadStatusbarValue treats
        /// anything other than false as on, so the two sides agree.
        /// </summary>
        private void SaveStatusBar()
        {
            if (StatusBarSet == null)
                return;

            SaveStatusbarValue("PageInfo", 28672);
            SaveStatusbarValue("MasterName", 28673);
            SaveStatusbarValue("ViewMode", 28674);
            SaveStatusbarValue("SlideNoteView", 28678);
            SaveStatusbarValue("ZoomFit", 28675);
            SaveStatusbarValue("ZoomSlider", 28676);
            SaveStatusbarValue("ZoomDlg", 28677);
            SaveStatusbarValue("AddonCount", 28679);
        }

		private void SaveAnimationDialog()
		{
			// Booleans are written as 1 or 0, matching the zero/non-zero test in
			// LoadAnimationDialog.
			HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "bAnimationPreviewDialog", "value", string.Format("{0}", (AnimationPreview == true ? 1 : 0)));
			HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "bAnimationContinueApplyDialog", "value", string.Format("{0}", (IsContinueApplyAnimationEtc == true ? 1 : 0)));
		}

        /// <summary>
        /// Replaces the target's content with the source's: its items are removed under the
        /// source's set id, then the source is cloned into it. Callers pass the per-language
        /// fields, which the constructor creates.
        /// </summary>
        private void SetDefaultDateTime(TalretecParameterSet targetSet, TalretecParameterSet set)
        {
            if (targetSet == null)
                targetSet = new TalretecParameterSet(set.GetSetID());
            else
                targetSet.RemoveAll(set.GetSetID());

            set.Clone(targetSet);
        }

		/// <summary>
		/// Builds a watermark parameter set from the recent manager's stored watermark info for
		/// this application. Each item is filled from its stored string when present, otherwise
		/// from a built-in default; if the recent manager is null, every item takes its default.
		/// Numeric entries go through int.Parse, so a non-numeric stored value throws
		/// FormatException.
		/// </summary>
		private TalretecParameterSet GetDefaultWatermark()
		{
			TalretecParameterSet set = new TalretecParameterSet(16385);

			OfficeRecentManager watermarkInfo = HslApp.RecentManager;

			Dictionary<OfficeRecentManager.WatermarkInfoType, string> pictureInfo = null;
			Dictionary<OfficeRecentManager.WatermarkInfoType, string> textInfo = null;

			// Nullable results: when the recent manager returns null for the type or the
			// placement, that value falls back to 0.
			int? watermarkType = 0;
			int? watermarkPlacement = 0;
			if (watermarkInfo != null)
			{
				watermarkType = watermarkInfo.GetWatermakrType(HslApp.ControlEngine.PathManager.AppName);
				pictureInfo = watermarkInfo.GetPictureWatermarkInfo(HslApp.ControlEngine.PathManager.AppName);
				textInfo = watermarkInfo.GetTextWatermarkInfo(HslApp.ControlEngine.PathManager.AppName);
				watermarkPlacement = watermarkInfo.GetWatermarkPlacement(HslApp.ControlEngine.PathManager.AppName);
			}
			int type = 0;
			if (watermarkType != null)
				type = watermarkType.Value;
			set.SetUInt(16384, Def.PIT_UI, type);

			int placement = 0;
			if (watermarkPlacement != null)
				placement = watermarkPlacement.Value;
			// Placement is reduced to a flag: 0 stays 0, and any other stored value, for example
			// 2, becomes 1.
			set.SetUInt(16386, Def.PIT_UI, placement == 0 ? 0 : 1);

			string picturePath = string.Empty;
			string path;
			if (pictureInfo != null)
			{
				path = string.Empty;
				// picturePath stays empty when the Path key is absent.
				if (pictureInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.Path, out path))
				{
					picturePath = path;
				}
			}
			set.SetString(16405, picturePath);

			// Picture defaults: brightness 15, and contrast, zoom and transparency 0.
			int pictureBrightness = 15;
			string pictureBrightnessStr;
			if (pictureInfo != null && pictureInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.PictureBrightness, out pictureBrightnessStr))
			{
				pictureBrightness = int.Parse(pictureBrightnessStr);
			}
			set.SetInt(16409, Def.PIT_I, pictureBrightness);

			int pictureConstrast = 0;
			string pictureConstrastStr;
			if (pictureInfo != null && pictureInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.PictureConstrast, out pictureConstrastStr))
			{
				pictureConstrast = int.Parse(pictureConstrastStr);
			}
			set.SetInt(16406, Def.PIT_I, pictureConstrast);

			int pictureZoom = 0;
			string pictureZoomStr;
			if (pictureInfo != null && pictureInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.PictureZoom, out pictureZoomStr))
			{
				pictureZoom = int.Parse(pictureZoomStr);
			}
			set.SetInt(16407, Def.PIT_I, pictureZoom);

			int pictureTransparent = 0;
			string pictureTransparentStr;
			if (pictureInfo != null && pictureInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.PictureTransparent, out pictureTransparentStr))
			{
				pictureTransparent = int.Parse(pictureTransparentStr);
			}
			set.SetInt(16408, Def.PIT_I, pictureTransparent);

			// This item is filled from the picture info's Brightness entry with default 70, not
			// from the text info.
			int textColor = 70;
			string textColorStr;
			if (pictureInfo != null && pictureInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.Brightness, out textColorStr))
			{
				textColor = int.Parse(textColorStr);
			}
			set.SetInt(16389, Def.PIT_I, textColor);

			string text = string.Empty;
			string textStr;
			if (textInfo != null)
			{
				textStr = string.Empty;
				if (textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.Text, out textStr))
				{
					text = textStr;
				}
			}
			set.SetString(16425, text);

			// The default font name comes from a string resource, so it can vary with the loaded
			// string table.
			string defaultFontString = HslApp.ControlEngine.StringManager.GetString("IDS_WatermarkDefaultFont", false);
			string fontStr = defaultFontString;
			if (textInfo != null)
			{
				string tmp = string.Empty;
				if (textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.FontName, out tmp))
				{
					fontStr = tmp;
				}
			}
			set.SetString(16426, fontStr);
			// Fixed item, always 1; it is not read from the recent manager.
			set.SetUInt(16428, Def.PIT_UI1, 1);

			// Font size defaults to 8000 when none is stored.
			int fontSize = 8000;
			string fontSizeStr;
			if (textInfo != null)
			{
				fontSizeStr = string.Empty;
				if (textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.FontSize, out fontSizeStr))
				{
					fontSize = int.Parse(fontSizeStr);
				}
			}
			set.SetInt(16429, Def.PIT_I4, fontSize);

			int fontStyle = 0;
			string fontStyleStr;
			if (textInfo != null)
			{
				fontStyleStr = string.Empty;
				if (textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.FontStyle, out fontStyleStr))
				{
					fontStyle = int.Parse(fontStyleStr);
				}
			}
			set.SetUInt(16438, Def.PIT_UI4, fontStyle);

			int fontOrientation = 0;
			string fontOrientationStr;
			if (textInfo != null)
			{
				fontOrientationStr = string.Empty;
				if (textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.FontOrientation, out fontOrientationStr))
				{
					fontOrientation = int.Parse(fontOrientationStr);
				}
			}
			set.SetUInt(16440, Def.PIT_UI1, fontOrientation);

			int fontColor = 0;
			string fontColorStr;
			if (textInfo != null)
			{
				fontColorStr = string.Empty;
				if (textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.FontColor, out fontColorStr))
				{
					fontColor = int.Parse(fontColorStr);
				}
			}
			set.SetInt(16439, Def.PIT_I, fontColor);

			// Text transparency defaults to 50 when no FontTransparent entry is stored.
			int transparentValue = 50;
			string transparentValueStr;
			if (textInfo != null && textInfo.TryGetValue(OfficeRecentManager.WatermarkInfoType.FontTransparent, out transparentValueStr))
			{
				transparentValue = int.Parse(transparentValueStr);
			}
			set.SetInt(16388, Def.PIT_I, transparentValue);

			set.SetUInt(16434, Def.PIT_UI1, 0); //default false

			return set;
		}

		/// <summary>
		/// Stores 1 unless the stored string equals false in any letter case. A missing, empty or
		/// unrecognised value, such as no or 0, turns the element on.
		/// </summary>
		private void LoadStatusbarValue(TalretecParameterSet set, string id, int itemId)
        {
            if (string.IsNullOrEmpty(id))
                return;

            bool isTurnOn = true;
            string value = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "StatusBar", id);
            if (string.IsNullOrEmpty(value) == false)
            {
                value = value.ToLower();
                if (value == "false")
                    isTurnOn = false;
            }

            set.SetUInt(itemId, Def.PIT_UI1, isTurnOn ? 1 : 0);
        }

        /// <summary>
        /// Items the set does not contain are skipped, leaving their stored strings unchanged. A
        /// zero item writes false and any other value writes true.
        /// </summary>
        private void SaveStatusbarValue(string id, int itemId)
        {
            if (StatusBarSet == null)
                return;
            if (string.IsNullOrEmpty(id))
                return;

            if (StatusBarSet.ItemExist(itemId))
            {
                HslApp.ControlEngine.RecentManager.SetString("ConfigInfo", "StatusBar", id, StatusBarSet.GetUInt(itemId) == 0 ? "false" : "true");
            }
        }
        #endregion //Private method
    }
}
