/*
 * Supplies the parameter sets, colors, brush types and list selections that chart-marker
 * formatting controls display. Most overrides follow one chain: take the current frame, cast its
 * UI helper to UIHelper, fetch the Marker parameter set, then descend through nested item sets by
 * numeric key. At the first missing frame, helper, set or key they return null or -1. The result
 * reaches the inherited updater logic through overrides of GetParameterSet, GetColorInfo,
 * GetBrushType and OnGetSelectedIndex. The zone updaters also read the MarkerType set and can
 * disable their widget.
 */
using System.Collections.Generic;
using Talretec.Controls.Views;
using Talretec.Office.UI;
using HclAppModule;
using Hcl.Updater;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using BriraTor;
using HclEngineWrapper;
using Talretec.Office.Util;

namespace Hcl.Updater.Shape
{
    using View = Talretec.Controls.Views.View;
    #region 채우기
    class MarkerFillZoneUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            // Visibility depends only on whether a Marker set is available. It is decided before
            // the MarkerType lookup, so an absent MarkerType set returns without changing it.
            TalretecParameterSet set = helper.GetParameterSet(ParameterType.Marker);
            if (set == null)
                widget.Visibility = AttrType.Visibility.Hide;
            else
                widget.Visibility = AttrType.Visibility.Show;

            TalretecParameterSet markerList = helper.GetParameterSet(ParameterType.MarkerType);
            if(markerList == null)
                return;
            // The widget changes only when item 40983 is present and its nested 40961 value equals
            // 10, which sets IsEnabled to false; any other value leaves the widget as it was.
            if(markerList.ItemExist(40983))
            {
                TalretecParameterSet markerSet = markerList.GetItemSet(40983);
                if (markerSet.ItemExist(40961))
                {
                    if (markerSet.GetUInt(40961) == 10)
                    {
                        (widget as View).IsEnabled = false;
                    }
                }
                // Both sets obtained here are disposed once read, and their references are
                // cleared.
                markerSet.Dispose();
                markerSet = null;
            }
            markerList.Dispose();
            markerList = null;
        }
    }

    /// <summary>
    /// Inherits the fill zone behavior unchanged, so the line zone is shown, hidden and disabled
    /// under the same conditions.
    /// </summary>
    class MarkerLineZoneUpdater : MarkerFillZoneUpdater
    {
    }
        
    class MarkerHeaderColorBaseUpdater : ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// Starting point for the GetColorInfo overrides of the two header color subclasses below:
        /// the current Marker set, or null when there is no frame, UIHelper or set.
        /// </summary>
        protected TalretecParameterSet GetParameterMarkerSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            return helper.GetParameterSet(ParameterType.Marker);
        }
    }

    class MarkerFillZoneHeaderColorUpdater : MarkerHeaderColorBaseUpdater
    {
        /// <summary>
        /// Follows the key path 40965, 40962, 40963, 40962 down from the Marker set and converts
        /// the innermost set with ParameterSetUtil.ToColorInfo. A missing key or a null set at any
        /// level yields null.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            var set = GetParameterMarkerSet();
            if (set == null)
                return null;

            if (set.ItemExist(40965) == false)
                return null;

            var brushSet = set.GetItemSet(40965);

            if (brushSet == null)
                return null;

            if (brushSet.ItemExist(40962) == false)
                return null;

            var solidSet = brushSet.GetItemSet(40962);

            if (solidSet == null)
                return null;

            if (solidSet.ItemExist(40963) == false)
                return null;

            var solidColorSet = solidSet.GetItemSet(40963);

            if (solidColorSet == null)
                return null;

            if (solidColorSet.ItemExist(40962) == false)
                return null;

            var colorSet = solidColorSet.GetItemSet(40962);

            if (colorSet == null)
                return null;

            return ParameterSetUtil.ToColorInfo(colorSet);
        }
    }


    class MarkerOutlineZoneHeaderColorUpdater : MarkerHeaderColorBaseUpdater
    {
        /// <summary>
        /// Starts under the same 40965 item as the fill header but branches on 40963 instead of
        /// 40962. It then continues through 40971, 40963 and 40962 before converting, and a gap at
        /// any of those five levels yields null.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            var set = GetParameterMarkerSet();
            if (set == null)
                return null;

            if (set.ItemExist(40965) == false)
                return null;

            var setPen = set.GetItemSet(40965);

            if (setPen == null)
                return null;

            if (setPen.ItemExist(40963) == false)
                return null;

            var setStroke = setPen.GetItemSet(40963);
            if (setStroke == null)
                return null;

            if (setStroke.ItemExist(40971) == false)
                return null;

            var setSolid = setStroke.GetItemSet(40971);

            if (setSolid == null)
                return null;

            if (setSolid.ItemExist(40963) == false)
                return null;

            var setColor = setSolid.GetItemSet(40963);
            if (setColor == null)
                return null;

            if (setColor.ItemExist(40962) == false)
                return null;

            var setColorValue = setColor.GetItemSet(40962);
            if (setColorValue == null)
                return null;

            return ParameterSetUtil.ToColorInfo(setColorValue);
        }
    }

    class MarkerFillTabUpdater : FillTabUpdater
    {
        /// <summary>
        /// When true, a Marker item 40963 equal to 1 short-circuits GetBrushType to 6 before any
        /// nested set is read. When false, the result comes only from the nested type value.
        /// </summary>
        protected bool isBrush = true;

        protected override int GetBrushType()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return -1;

            if (isBrush)
            {
                if (markerSet.ItemExist(40963) && markerSet.GetInt(40963) == 1)
                    return 6;
            }


            // Otherwise the type is read from item 40962 inside the 40965 then 40962 nested sets,
            // and any missing level gives -1.
            if (markerSet.ItemExist(40965) == false)
                return -1;

            TalretecParameterSet markerPenSet = markerSet.GetItemSet(40965);
            if (markerPenSet == null)
                return -1;

            if (markerPenSet.ItemExist(40962) == false)
                return -1;

            TalretecParameterSet markerStrokeSet = markerPenSet.GetItemSet(40962);
            if (markerStrokeSet == null)
                return -1;

            if (markerStrokeSet.ItemExist(40962) == false)
                return -1;

            // Before it goes back to FillTabUpdater, the stored value has 3 and 4 swapped and
            // every other value passed through: a stored 3 returns 4, a stored 4 returns 3 and a
            // stored 2 returns 2.
            int type = markerStrokeSet.GetInt(40962);
            if (type == 3)
                type = 4;
            else if (type == 4)
                type = 3;

            return type;
        }
    }

    class MarkerSolidBrushUpdater : SolidBrushUpdater
    {
        /// <summary>
        /// Returns the set found at 40965 then 40962 under the Marker set without checking its
        /// contents. MarkerFillColorUpdater, MarkerGradientBrushAngleUpdater and
        /// MarkerImageBrushUpdater walk the same path to the same result.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return null;

            if (markerSet.ItemExist(40965) == false)
                return null;

            TalretecParameterSet markerBrushSet = markerSet.GetItemSet(40965);
            if (markerBrushSet == null)
                return null;
            if (markerBrushSet.ItemExist(40962) == false)
                return null;

            TalretecParameterSet brushSet = markerBrushSet.GetItemSet(40962);
            if (brushSet == null)
                return null;
            return brushSet;
        }
    }
    /// <summary>
    /// Same lookup as MarkerSolidBrushUpdater, on the same SolidBrushUpdater base.
    /// </summary>
    class MarkerFillColorUpdater : SolidBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return null;

            if (markerSet.ItemExist(40965) == false)
                return null;

            TalretecParameterSet markerBrushSet = markerSet.GetItemSet(40965);
            if (markerBrushSet == null)
                return null;
            if (markerBrushSet.ItemExist(40962) == false)
                return null;

            TalretecParameterSet brushSet = markerBrushSet.GetItemSet(40962);
            if (brushSet == null)
                return null;
            return brushSet;
        }
    }

    class MarkerFillGradationListUpdater : FillGradationListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
                return -1;

            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            KeyValuePair<int, bool> gradationInfo = helper.GetGradientBrushIndex(ParameterType.MarkerFill);
            // The helper returns an index plus a flag. A true flag selects group 0 and a false
            // flag group 1, and the index goes only to the list whose OnGetGroupIndex matches. For
            // example, an index of 5 with a false flag selects 5 in the group-1 list and gives -1
            // to the group-0 list.
            int mod = gradationInfo.Value ? 0 : 1;
            int typeId = gradationInfo.Key;

            int groupId = OnGetGroupIndex(id);

            if (mod == groupId)
                return typeId;

            return -1;
        }
    }

    class MarkerGradientBrushAngleUpdater : GradientBrushAngleUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return null;

            if (markerSet.ItemExist(40965) == false)
                return null;

            TalretecParameterSet markerBrushSet = markerSet.GetItemSet(40965);
            if (markerBrushSet == null)
                return null;

            if (markerBrushSet.ItemExist(40962) == false)
                return null;

            TalretecParameterSet brushSet = markerBrushSet.GetItemSet(40962);
            if (brushSet == null)
                return null;
            return brushSet;
        }
    }

    class MarkerGradientBrushUpdater : GradientBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return null;

            if (markerSet.ItemExist(40965) == false)
                return null;

            TalretecParameterSet markerBrushSet = markerSet.GetItemSet(40965);
            if (markerBrushSet == null)
                return null;

            if (markerBrushSet.ItemExist(40962) == false)
                return null;

            TalretecParameterSet brushSet = markerBrushSet.GetItemSet(40962);
            if (brushSet == null)
                return null;

            // Unlike the solid and angle lookups, this returns the brush set only when it holds
            // item 40964; without that item the gradient updater receives null.
            if (brushSet.ItemExist(40964) == false)
                return null;

            return brushSet;
        }
    }

    class MarkerHatchBrushUpdater : HatchBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return null;

            if (markerSet.ItemExist(40965) == false)
                return null;

            TalretecParameterSet markerBrushSet = markerSet.GetItemSet(40965);
            if (markerBrushSet == null)
                return null;

            if (markerBrushSet.ItemExist(40962) == false)
                return null;

            TalretecParameterSet brushSet = markerBrushSet.GetItemSet(40962);
            if (brushSet == null)
                return null;

            // The hatch variant instead requires item 40965 in the brush set and otherwise returns
            // null.
            if (brushSet.ItemExist(40965) == false)
                return null;

            return brushSet;
        }
    }

    class MarkerFillHatchListUpdater : FillHatchListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            // The list id is ignored; the selection comes straight from GetMarkerHatchBrushIndex,
            // or is -1 without a frame or UIHelper.
            return helper.GetMarkerHatchBrushIndex();
        }
    }

    class MarkerImageBrushUpdater : ImageBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            TalretecParameterSet markerSet = helper.GetParameterSet(ParameterType.Marker);
            if (markerSet == null)
                return null;

            if (markerSet.ItemExist(40965) == false)
                return null;

            TalretecParameterSet markerBrushSet = markerSet.GetItemSet(40965);
            if (markerBrushSet == null)
                return null;

            if (markerBrushSet.ItemExist(40962) == false)
                return null;

            TalretecParameterSet brushSet = markerBrushSet.GetItemSet(40962);
            if (brushSet == null)
                return null;

            return brushSet;
        }
    }
        
    /// <summary>
    /// Relies entirely on FillTextureListUpdater and makes no marker-specific lookup.
    /// </summary>
    class MarkerFillTextureList : FillTextureListUpdater
    {
    }
    #endregion

    #region 선
    class MarkerFillColorListUpdater : HclColorPickerUpdater
    {
        /// <summary>
        /// Hands ParameterType.MarkerLine to the HclColorPickerUpdater base.
        /// </summary>
        public MarkerFillColorListUpdater() : base(ParameterType.MarkerLine)
        {
        }

        /// <summary>
        /// Returns the current Marker set, or null without a frame or UIHelper, the same lookup as
        /// MarkerHeaderColorBaseUpdater.GetParameterMarkerSet.
        /// </summary>
        protected TalretecParameterSet GetParameterMarkerSet()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return null;

            return helper.GetParameterSet(ParameterType.Marker);
        }
    }
    #endregion
}
