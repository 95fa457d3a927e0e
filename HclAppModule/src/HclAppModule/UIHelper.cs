/*
 * Answers UI state queries for the current editing frame by passing each call to a native
 * CHclUIHelper built on the frame pointer that m_Frame returns at that moment. Most public methods
 * repeat the same steps: fetch the native frame, build a fresh helper on it, and return the
 * helper's answer. When no native frame is available, each returns a fixed fallback instead. The
 * fallbacks differ by method: -1 for most indexes and types, 0 for counts and some indexes, false
 * for most flags, and true for the bevel, Sp3D and empty-3D-set checks. A few methods instead read
 * integers out of TalretecParameterSet objects, and seven cached parameter sets are held in fields
 * until ResetCachedParameterSet or Dispose releases them.
 */
using HclEngineWrapper;
using HclUIWrapper;
using BriraTor;
using System;
using System.Collections.Generic;

namespace HclAppModule
{
    public unsafe partial class UIHelper : IDisposable
    {
        /// <summary>
        /// Source of the native frame for every query. GetNativeFrame is called again on each call,
        /// so a wrapper whose native pointer becomes null makes later queries return their
        /// fallbacks. Dispose sets this field to null, and every query dereferences it first, so no
        /// query may be made after Dispose.
        /// </summary>
        HclFrameProxy m_Frame = null;
        /// <summary>
        /// Seven cached parameter sets, one field per category. ResetCachedParameterSet disposes
        /// each set that is present and sets its field back to null, and Dispose calls that reset.
        /// </summary>
        TalretecParameterSet m_CachedBrushSet = null;
        TalretecParameterSet m_CachedPenBrushSet = null;
        TalretecParameterSet m_CachedEffectSet = null;
        TalretecParameterSet m_CachedImageEffectSet = null;
        TalretecParameterSet m_CachedTransformationSet = null;
        TalretecParameterSet m_CachedSp3DSet = null;
        TalretecParameterSet m_CachedScene3DSet = null;

        public UIHelper(HclFrameProxy frame)
        {
            // The frame is stored without a null check, so a null argument makes every later query
            // throw when it reaches m_Frame.GetNativeFrame().
            m_Frame = frame;
        }

        public bool IsCheckedAction(int actionId)
        {
            // The native frame pointer is fetched fresh rather than stored, so the helper is built
            // on whatever frame the wrapper holds right now.
            CHclFrame* frame = m_Frame.GetNativeFrame();
            // A null pointer means no native frame is available, so the method returns its
            // fallback without building a helper.
            if (null == frame)
                return false;

            // A new helper is built for this single call and is not kept in any field; nothing
            // carries over between queries.
            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsCheckedAction(actionId);
        }

        /// <summary>
        /// Falls back to 0 here, whereas APivotDataFuncUpdateUI below falls back to -1. A caller of
        /// this method therefore sees the same 0 for a missing frame as for a native result of 0.
        /// </summary>
        public int ACellTypeUpdateUI()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.ACellTypeUpdateUI();
        }

        /// <summary>
        /// groupIndex and itemIndex are passed through unchanged, with no range check in this
        /// method.
        /// </summary>
        public int GetGeometryShapeType(int groupIndex, int itemIndex)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetGeometryShapeType(groupIndex, itemIndex);
        }

        /// <summary>
        /// Returns -1 when no native frame is available.
        /// </summary>
        public int GetSelectionMode()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetSelectionMode();
        }

        public int GetShapeStyleIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetShapeStyleIndex();
        }

        public int GetTextStyleIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextStyleIndex();
        }

        /// <summary>
        /// isPen is passed through unchanged; the fallback is -1.
        /// </summary>
        public int GetTextBrushType(bool isPen)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextBrushType(isPen);
        }

        public int GetGradientGroupType()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetGradientGroupType();
        }

        public int GetGradientBrushCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetGradientBrushCount();
        }

        /// <summary>
        /// Reads through two levels of a parameter set: first the item set stored under key 40964,
        /// then the integer stored under key 40961 inside it. Every level is checked before it is
        /// read. A null set, an absent key or a null inner set all return -1, so -1 covers each way
        /// the lookup can fail.
        /// </summary>
        public int GetGradientStyle(bool isPen)
        {
            // isPen chooses which set GetBrushSet supplies, and a null result ends the lookup at
            // once.
            var brushSet = GetBrushSet(isPen);
            if (null == brushSet)
                return -1;

            if (!brushSet.ItemExist(40964))
                return -1;

            // ItemExist was checked just above, yet the returned set is still tested for null
            // before it is used.
            var gradientSet = brushSet.GetItemSet(40964);

            if (null == gradientSet)
                return -1;

            if (!gradientSet.ItemExist(40961))
                return -1;

            return gradientSet.GetInt(40961);
        }

        /// <summary>
        /// The same two-level lookup as GetGradientStyle, starting from the set that
        /// GetTextBrushSet returns. It returns -1 on the same failures.
        /// </summary>
        public int GetTextGradientStyle(bool isPen)
        {
            var brushSet = GetTextBrushSet(isPen);
            if (null == brushSet)
                return -1;

            if (!brushSet.ItemExist(40964))
                return -1;

            var gradientSet = brushSet.GetItemSet(40964);

            if (null == gradientSet)
                return -1;

            if (!gradientSet.ItemExist(40961))
                return -1;

            return gradientSet.GetInt(40961);
        }

        /// <summary>
        /// Unlike the two lookups above, this style is asked of the native helper directly rather
        /// than read from a parameter set.
        /// </summary>
        public int GetChartMarkerGradientStyle(bool isPen)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetChartMarkerGradientStyle(isPen);
        }

        public int GetHatchBrushIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetHatchBrushIndex();
        }

        public int GetTextHatchBrushIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextHatchBrushIndex();
        }

        public int GetMarkerHatchBrushIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetMarkerHatchBrushIndex();
        }

        /// <summary>
        /// Counts fall back to 0 rather than -1 when the frame is missing.
        /// </summary>
        public int GetFillOverlayCount(int groupIndex)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetFillOverlayCount(groupIndex);
        }

        public int GetDashStyleIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetDashStyleIndex();
        }

        public int GetThicknessIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetThicknessIndex();
        }

        public int GetArrowInfoIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetArrowInfoIndex();
        }

        public int GetCameraType()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetCameraType();
        }

        /// <summary>
        /// actionID is forwarded unchanged; the fallback is -1.
        /// </summary>
        public int GetShapeEffectUIIndex(int actionID)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetShapeEffectUIIndex(actionID);
        }

        public int GetTextDashStyleIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextDashStyleIndex();
        }

        public int GetTextThicknessIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextThicknessIndex();
        }

        public int GetTextEffectUIIndex(int actionID)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextEffectUIIndex(actionID);
        }

        /// <summary>
        /// isOutline is forwarded unchanged; the fallback is -1.
        /// </summary>
        public int GetTextGradientGroupType(bool isOutline)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetTextGradientGroupType(isOutline);
        }

        /// <summary>
        /// Forwards to the helper's GetPictureArtEffect. It falls back to 0, not the -1 that the
        /// picture preset query below uses.
        /// </summary>
        public int GetPictrueArtEffectIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetPictureArtEffect();
        }

        /// <summary>
        /// Forwards to the helper's GetImageEffectPresetIndex with actionID unchanged; the fallback
        /// is -1.
        /// </summary>
        public int GetPictureEffectPresetIndex(int actionID)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetImageEffectPresetIndex(actionID);
        }

        public bool ContainsImage()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.ContainsImage();
        }

        public int GetChartStyleCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartStyleCount();
        }

        /// <summary>
        /// Returns 0, not -1, when the frame is missing, the same fallback as the style count
        /// above.
        /// </summary>
        public int GetChartStyleIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartStyleIndex();
        }

        public int GetChartPanelType()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetChartPanelType();
        }

        public bool IsVtChart()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsVtChart();
        }

        public int GetChartLayoutCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartLayoutCount();
        }

        /// <summary>
        /// Like the layout count above, this index falls back to 0.
        /// </summary>
        public int GetChartLayoutGroupIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartLayoutGroupIndex();
        }

        /// <summary>
        /// Written with nested checks rather than early returns, but it reaches the same result: -1
        /// unless both the frame and the helper are present.
        /// </summary>
        public int GetSelectedChartForm()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null != frame)
            {
                CHclUIHelper hclUIHelper = new CHclUIHelper(frame);

                if (null != hclUIHelper)
                {
                    return hclUIHelper.GetSelectedChartForm();
                }
            }

            return -1;
        }

        /// <summary>
        /// Uses the same nested form as GetSelectedChartForm and falls back to false.
        /// </summary>
        public bool Is3DChart()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null != frame)
            {
                CHclUIHelper hclUIHelper = new CHclUIHelper(frame);

                if (null != hclUIHelper)
                {
                    return hclUIHelper.Is3DChart();
                }
            }

            return false;
        }

        /// <summary>
        /// Asks the helper for the chart form directly instead of calling GetSelectedChartForm. A
        /// missing frame therefore returns false here rather than sending -1 into the switch.
        /// </summary>
        public bool IsChartTextEnable()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            int chartType = hclUIHelper.GetSelectedChartForm();

            // Codes listed in the switch enable text at once. Any other code counts only when it
            // lies in 1000 to 9999 inclusive. For example, 9 returns true from the switch, 5 falls
            // through and fails the range test, and 1500 passes the range test.
            switch (chartType)
            {
                case 0:
                case 1:
                case 4:
                case 9:
                case 10:
                case 13:
                case 14:
                case 17:
                case 18:
                case 19:
                case 22:
                case 23:
                case 26:
                case 27:
                // Case order has no effect, so 2 belongs to the same group as the other listed
                // codes.
                case 2:
                    return true;
            }

            // Both bounds are inclusive, so 1000 and 9999 yield true; -1 and other negative codes
            // fall outside the list and the range and yield false.
            return (chartType >= 1000 && chartType <= 9999);
        }

        /// <summary>
        /// Falls back to 0 when no frame is available.
        /// </summary>
        public int GetChartRecommendationCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartRecommendationCount();
        }

        /// <summary>
        /// Uses the same nested-check form and falls back to false.
        /// </summary>
        public bool IsSelectedTextArtContentsForm()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null != frame)
            {
                CHclUIHelper hclUIHelper = new CHclUIHelper(frame);

                if (null != hclUIHelper)
                {
                    return hclUIHelper.IsSelectedTextArtContentsForm();
                }
            }

            return false;
        }

        public bool IsEnableMathEditor()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsEnableMathEditor();
        }

        /// <summary>
        /// Font size and line spacing both fall back to 0 when the frame is missing.
        /// </summary>
        public int GetCurrentFontSize()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetCurrentFontSize();
        }

        public int GetCurrentLineSpacing()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetCurrentLineSpacing();
        }

        /// <summary>
        /// Passes the native form of set to the helper. Nothing happens, and nothing is reported,
        /// if the frame or the native set is absent. set itself must not be null, since GetNative
        /// is called on it without a check.
        /// </summary>
        public unsafe void SetRecentBrush(TalretecParameterSet set, bool isPen)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return;

            // A null native pointer leaves nothing to pass, so the helper is not called.
            CTalretecParameterSet* nativeSet = set.GetNative();
            if (null == nativeSet)
                return;

            hclUIHelper.SetRecentBrush(nativeSet, isPen);
        }

        /// <summary>
        /// Falls back to true, unlike most flag queries here, so a missing frame leaves bevel
        /// reported as supported.
        /// </summary>
        public bool IsSupportedBevel()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();

            if (null == frame)
                return true;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return true;

            return hclUIHelper.IsSupportedBevel();
        }

        /// <summary>
        /// Also falls back to true when the frame is missing.
        /// </summary>
        public bool IsEnableSp3D()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return true;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return true;

            return hclUIHelper.IsEnableSp3D();
        }

        /// <summary>
        /// Falls back to true, so a missing frame is reported as an empty 3D set.
        /// </summary>
        public bool IsEmptyShape3DSet()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return true;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return true;

            return hclUIHelper.IsEmptyShape3DSet();
        }

        /// <summary>
        /// Reads the integer under key 40962 from the non-pen set and remaps three codes: 3 and 4
        /// swap, and 7 becomes 6. A stored 3 returns 4, a stored 4 returns 3, and a stored 7
        /// returns 6. Every other code, including 6, is returned as stored, so 6 and 7 both come
        /// back as 6. Returns -1 when there is no set or no stored code.
        /// </summary>
        public int GetBrushType()
        {
            var brushSet = GetBrushSet(false);
            if (null != brushSet)
            {
                if(brushSet.ItemExist(40962))
                {
                    // The remap is applied to this local copy only; the stored set is left as it
                    // was.
                    var id = brushSet.GetInt(40962);
                    if(3 == id)
                    {
                        id = 4;
                    }
                    else if(4 == id)
                    {
                        id = 3;
                    }
                    else if(7 == id)
                    {
                        id = 6;
                    }

                    return id;
                }
            }

            return -1;
        }

        /// <summary>
        /// The same read from the pen set, but here 7 maps to 3 instead of 6. A stored 4 and a
        /// stored 7 both return 3, while a stored 3 returns 4.
        /// </summary>
        public int GetPenBrushType()
        {
            var brushSet = GetBrushSet(true);
            if (null != brushSet)
            {
                if (brushSet.ItemExist(40962))
                {
                    var id = brushSet.GetInt(40962);
                    if (3 == id)
                    {
                        id = 4;
                    }
                    else if (4 == id)
                    {
                        id = 3;
                    }
                    else if (7 == id)
                    {
                        id = 3;
                    }

                    return id;
                }
            }

            return -1;
        }

        /// <summary>
        /// The cast to HclParameterType converts by underlying numeric value, not by member name,
        /// so each ParameterType value must have the same number in HclParameterType.
        /// </summary>
        public bool ContainsInnerShadow(ParameterType type)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.ContainsInnerShadow((HclParameterType)type);
        }

        /// <summary>
        /// Hands the native form of doutoneSet to the helper. A null native pointer returns false
        /// without asking it, and doutoneSet itself must not be null.
        /// </summary>
        public unsafe bool IsSepia(TalretecParameterSet doutoneSet)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            CTalretecParameterSet* nativeDoutoneSet = doutoneSet.GetNative();
            if (null == nativeDoutoneSet)
                return false;
            return hclUIHelper.IsSepia(nativeDoutoneSet);
        }

        /// <summary>
        /// 0.0f stands for a missing frame; GetFirstShapeHeight below uses the same fallback.
        /// </summary>
        public float GetFirstShapeWidth()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();

            if (null == frame)
                return 0.0f;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0.0f;

            return hclUIHelper.GetFirstShapeWidth();
        }

        public float GetFirstShapeHeight()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();

            if (null == frame)
                return 0.0f;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0.0f;

            return hclUIHelper.GetFirstShapeHeight();
        }

        /// <summary>
        /// Each present set is disposed and its field set to null. Because of the nulling, a second
        /// reset, or a Dispose after a reset, skips a set that was already released instead of
        /// disposing it again. Any later null test on a field also sees that cache as empty.
        /// </summary>
        public void ResetCachedParameterSet()
        {
            if (null != m_CachedBrushSet)
            {
                m_CachedBrushSet.Dispose();
                m_CachedBrushSet = null;
            }

            if (null != m_CachedPenBrushSet)
            {
                m_CachedPenBrushSet.Dispose();
                m_CachedPenBrushSet = null;
            }

            if (null != m_CachedEffectSet)
            {
                m_CachedEffectSet.Dispose();
                m_CachedEffectSet = null;
            }

            if (null != m_CachedImageEffectSet)
            {
                m_CachedImageEffectSet.Dispose();
                m_CachedImageEffectSet = null;
            }

            if (null != m_CachedTransformationSet)
            {
                m_CachedTransformationSet.Dispose();
                m_CachedTransformationSet = null;
            }

            if (null != m_CachedSp3DSet)
            {
                m_CachedSp3DSet.Dispose();
                m_CachedSp3DSet = null;
            }

            if (null != m_CachedScene3DSet)
            {
                m_CachedScene3DSet.Dispose();
                m_CachedScene3DSet = null;
            }
        }

        /// <summary>
        /// Returns false when no frame is available.
        /// </summary>
        public bool IsAllConnection()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsAllConnection();
        }

        public bool ContainsShape()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.ContainsShape();
        }

        public bool ContainsPicture()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.ContainsPicture();
        }

        /// <summary>
        /// The position mode and both alignment queries below fall back to 0.
        /// </summary>
        public int GetObjectPosMode()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetObjectPosMode();
        }

        public bool IsPrintObjectMode()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsPrintObjectMode();
        }

        public int GetHorizontalAlign()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetHorizontalAlign();
        }

        public int GetVerticalAlign()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetVerticalAlign();
        }

        /// <summary>
        /// actionId is forwarded unchanged; the fallback is false.
        /// </summary>
        public bool IsCheckedSegmentEdtPoint(int actionId)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsCheckedSegmentEdtPoint(actionId);
        }

        /// <summary>
        /// Returns without effect when the frame is missing. The three indexes pass through
        /// unchecked, and no success or failure is reported back.
        /// </summary>
        public void UndoRedo(int itemIndex, int baseIndex, int actionID)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return;

            hclUIHelper.UndoRedo(itemIndex, baseIndex, actionID);
        }

        /// <summary>
        /// Falls back to false.
        /// </summary>
        public bool GetLastAction()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.GetLastAction();
        }

        public bool IsSelectedTable(bool isPivotTable)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsSelectedTable(isPivotTable);
        }

        /// <summary>
        /// isPivotTable is forwarded unchanged, and the count falls back to 0.
        /// </summary>
        public int CustomTableStyleNum(bool isPivotTable)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.CustomTableStyleNum(isPivotTable);
        }

        /// <summary>
        /// Falls back to -1, unlike ACellTypeUpdateUI, which falls back to 0.
        /// </summary>
        public int APivotDataFuncUpdateUI()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return - 1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return - 1;

            return hclUIHelper.APivotDataFuncUpdateUI();
        }

        public int GetTextDirection()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetTextDirection();
        }

        /// <summary>
        /// Falls back to -1.
        /// </summary>
        public int GetCurrentPageMarginIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetCurrentPageMarginIndex();
        }

        /// <summary>
        /// Series and category counts both fall back to 0.
        /// </summary>
        public int GetChartSeriesCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartSeriesCount();
        }

        public int GetChartCategoryCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetChartCategoryCount();
        }

        public bool GetTrendlineErrData()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.GetTrendlineErrData();
        }

        /// <summary>
        /// Despite the Is prefix, this returns an int, and it falls back to 0; IsOverflowTextObject
        /// below does the same.
        /// </summary>
        public int IsCustomTextObject()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.IsCustomTextObject();
        }

        public int IsOverflowTextObject()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.IsOverflowTextObject();
        }

        /// <summary>
        /// schemeStyle is forwarded unchanged, and the result falls back to 0.
        /// </summary>
        public int ColorMapping(int schemeStyle)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.ColorMapping(schemeStyle);
        }

        public bool Is3DChartPenEnable()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.Is3DChartPenEnable();
        }

        /// <summary>
        /// The count falls back to 0, while the matching index query below falls back to -1.
        /// </summary>
        public int GetDiagramColorsCount(int groupIndex)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetDiagramColorsCount(groupIndex);
        }

        public int GetDiagramColorsIndex(int groupIndex)
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetDiagramColorsIndex(groupIndex);
        }

        public int GetDiagramStyleCount()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return 0;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return 0;

            return hclUIHelper.GetDiagramStyleCount();
        }

        /// <summary>
        /// Diagram style and layout indexes both fall back to -1.
        /// </summary>
        public int GetDiagramStyleIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetDiagramStyleIndex();
        }

        public int GetDiagramLayoutIndex()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return -1;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return -1;

            return hclUIHelper.GetDiagramLayoutIndex();
        }

        /// <summary>
        /// A zero IntPtr marks a missing frame, so callers should compare against IntPtr.Zero
        /// before using the handle.
        /// </summary>
        public IntPtr GetOleUIAddVerbMenu()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return new IntPtr(0);

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return new IntPtr(0);

            return hclUIHelper.GetOleUIAddVerbMenu();
        }

        public bool IsBackgroundRemovalNeedToResizeImage()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsBackgroundRemovalNeedToResizeImage();
        }

        public bool IsRecordAssistant()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return false;

            CHclUIHelper hclUIHelper = new CHclUIHelper(frame);
            if (null == hclUIHelper)
                return false;

            return hclUIHelper.IsRecordAssistant();
        }

        /// <summary>
        /// Bundles the first two steps that the public methods write inline: it returns null when
        /// no native frame is available, otherwise a new helper on that frame.
        /// </summary>
        private CHclUIHelper GetNativeUIHelper()
        {
            CHclFrame* frame = m_Frame.GetNativeFrame();
            if (null == frame)
                return null;

            return new CHclUIHelper(frame);
        }

        /// <summary>
        /// Looks up one value inside a subset of the image effect set and returns it as Value, with
        /// a flag as Key. Key is false when the image effect set is null or the subset lacks
        /// itemSet. Key is true with Value 0 when imageEffectsSetId has no entry or its subset is
        /// null. A found value gives true plus the value.
        /// </summary>
        KeyValuePair<bool, float> GetColorImageSet(int imageEffectsSetId, int itemSet, bool isFloat)
        {
            TalretecParameterSet imageeffectSet = GetImageEffectSet();

            if (null == imageeffectSet)
                return new KeyValuePair<bool, float>(false, 0.0f);

            // An absent subset reports true with 0. This differs from an absent item in an
            // existing subset, which reports false further down.
            if (!imageeffectSet.ItemExist(imageEffectsSetId))
                return new KeyValuePair<bool, float>(true, 0.0f);

            var currentSet = imageeffectSet.GetItemSet(imageEffectsSetId);

            if (null == currentSet)
                return new KeyValuePair<bool, float>(true, 0.0f);

            if (!currentSet.ItemExist(itemSet))
                return new KeyValuePair<bool, float>(false, 0.0f);

            float value = 0.0f;

            if (isFloat)
            {
                // The float is multiplied by the double 100.0 and cast back to float, so a stored
                // 0.25 returns 25.0f.
                value = (float)(currentSet.GetFloat(itemSet) * 100.0);
            }
            else
            {
                // Integers are returned as float with no scaling, so a stored 50 returns 50.0f.
                value = (float)currentSet.GetInt(itemSet);
            }

            return new KeyValuePair<bool, float>(true, value);
        }

        #region IDisposable Members

        /// <summary>
        /// Both branches do the same work: drop the frame reference and release the cached sets
        /// through ResetCachedParameterSet. Once m_Frame is null, any later query throws when it
        /// calls GetNativeFrame.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Frame = null;

                ResetCachedParameterSet();
            }
            else
            {
                m_Frame = null;

                ResetCachedParameterSet();
            }
        }

        /// <summary>
        /// Releases through Dispose(true), then GC.SuppressFinalize tells the runtime not to run a
        /// finalizer for this object. A second Dispose does no harm, because the cached fields are
        /// already null and m_Frame is simply set to null again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
