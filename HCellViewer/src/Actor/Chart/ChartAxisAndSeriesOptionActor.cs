/*
 * Turns chart axis and series option controls (check boxes, combo selections, typed text, number
 * spinners) into nested TalretecParameterSet trees that the current HclFrame applies through
 * ExecuteSetAction. The HclFrameActor subclasses read the sender in OnRun, build the tree, execute
 * it and dispose every set themselves. The HclSelectEditableActor and HclNumberEditableActor
 * subclasses only build and return a tree from a group index, item index or number; they neither
 * execute nor dispose it. Axis-specific trees go under 40966, 40967 or 40968, chosen by the
 * control id, and series options go under 40969.
 */
using System;
using HclAppModule;
using BriraTor;
using BrineVo;
using Hcl;

namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Handles the three axis "inverse" check boxes, telling them apart by check.Id rather than by
    /// separate actor classes.
    /// </summary>
    internal class InverseOrderActor : HclFrameActor
    {
        /// <summary>
        /// Returns false without sending anything when args is null, there is no current frame, or
        /// the sender is not a Check widget; otherwise it returns whatever ExecuteSetAction
        /// reports.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            Talretec.Controls.Widgets.Check check = ( args.Sender as Talretec.Controls.Widgets.Check );
            if ( check == null ) return false;

            // The mapping is inverted: a checked box sends 0 and an unchecked box sends 1, so
            // flipping the 1/0 order here reverses the effect of every inverse check box.
            int nValue = 1;
            if ( check.IsChecked.Value ) nValue = 0;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            // Each branch builds the same three-level tree, paramSet → set0 → set1, holding one
            // UInt under 40965 with type argument 9; the branches differ only in the outer key
            // (40966, 40967 or 40968) that selects the axis.
            if ( check.Id == "IDC_ValueInverse" )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40966 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40965, 9, nValue );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40966, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( check.Id == "IDC_CategoryInverse" )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40965, 9, nValue );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40967, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( check.Id == "IDC_DateInverse" )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40965, 9, nValue );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40968, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }

            // An id matching none of the three branches still reaches this call, with an outer set
            // that has no child set attached.
            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            // The outer set is disposed only after ExecuteSetAction has returned, because the
            // action is given this set to read.
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Sets the major tick mark option for the value, category or date axis, with the combo's item
    /// index written as the value.
    /// </summary>
    internal class AxisMajorTickActor : HclSelectEditableActor
    {
        /// <summary>
        /// Maps a control id to a group index: 0 for the value axis, 1 for category and 2 for date,
        /// each matching one outer key in OnGetParameterSet. Any other id yields -1.
        /// </summary>
        protected override int OnGetGroupIndex( string id )
        {
            switch ( id )
            {
                case "IDC_ValueMajorTick": return 0;
                case "IDC_CategoryMajorTick": return 1;
                case "IDC_DateMajorTick": return 2;
                default: return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            // Returns null, not an empty set, when either index is -1, so an unknown control id or
            // an empty selection produces no set at all.
            if ( groupIndex == -1 || itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            if ( groupIndex == 0 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40966 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                // Leaf key 40966 under the inner 40961 set is what separates the major tick option
                // from the minor tick (40967) and label position (40968) actors, which share the
                // same tree shape.
                set1.SetUInt( 40966, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40966, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 1 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40966, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40967, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 2 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40966, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40968, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }

            // The returned set is not disposed here, so whoever receives it is left to dispose it;
            // the child sets were already disposed after being attached.
            return paramSet;
        }
    }

    /// <summary>
    /// Sets the minor tick mark option, using the same id-to-group mapping and tree shape as
    /// AxisMajorTickActor.
    /// </summary>
    internal class AxisMinorTickActor : HclSelectEditableActor
    {
        protected override int OnGetGroupIndex( string id )
        {
            switch ( id )
            {
                case "IDC_ValueMinorTick": return 0;
                case "IDC_CategoryMinorTick": return 1;
                case "IDC_DateMinorTick": return 2;
                default: return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( groupIndex == -1 || itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            if ( groupIndex == 0 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40966 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                // Only this leaf key, 40967, differs from the major tick version; itemIndex is
                // written unchanged.
                set1.SetUInt( 40967, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40966, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 1 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40967, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40967, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 2 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40967, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40968, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }

            return paramSet;
        }
    }

    /// <summary>
    /// Sets where axis labels are drawn for the value, category or date axis, correcting the combo
    /// index for 3D charts before the set is built.
    /// </summary>
    internal class AxisLabelPositionActor : HclSelectEditableActor
    {
        protected override int OnGetGroupIndex( string id )
        {
            switch ( id )
            {
                case "IDC_ValueAxisLabel": return 0;
                case "IDC_CategoryAxisLabel": return 1;
                case "IDC_DateAxisLabel": return 2;
                default: return -1;
            }
        }

        /// <summary>
        /// Works on itemIndex by reference, so any remapping made here decides the value
        /// OnGetParameterSet writes. It returns leaving both indices untouched when the sender is
        /// not a Combo, when there is no current frame, or when no UIHelper is available.
        /// </summary>
        protected override void OnModifyIndex( Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex )
        {
            if ( sender == null ) return;

            Talretec.Controls.Widgets.Combo combo = ( sender as Talretec.Controls.Widgets.Combo );
            if ( combo == null ) return;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return;

            UIHelper uiHelper = frame.GetUIHelper();
            if ( uiHelper == null ) return;

            // Only 3D charts are remapped, where the combo's row position may not match the
            // Position numbering; for other charts the raw row index is used as is.
            if ( uiHelper.Is3DChart() )  // 3차원 차트
            {
                // The caption is matched against the localized strings, not the row index, so the
                // remap keeps working whichever row holds the entry. For example, selecting the
                // IDS_None caption yields itemIndex 3 even if that caption sits in row 1.
                if ( combo.GetSelectedItem().Caption == HclApp.StringManager.GetString( "IDS_AxisLabelNext", false ) ) // 축 옆
                {
                    itemIndex = ( int )Position.AxisLabelNext;
                }
                else if ( combo.GetSelectedItem().Caption == HclApp.StringManager.GetString( "IDS_None", false ) )  // 없음
                {
                    itemIndex = ( int )Position.None;
                }
            }
        }

        /// <summary>
        /// Unlike the tick actors, groupIndex is not checked for -1 here; an unknown id falls
        /// through every branch and an outer set with no child is returned.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            if ( groupIndex == 0 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40966 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                // Leaf key 40968 holds the label position as the possibly remapped itemIndex, in
                // the range 0–3 laid out by Position.
                set1.SetUInt( 40968, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40966, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 1 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40968, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40967, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 2 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
                TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
                set1.SetUInt( 40968, 9, itemIndex );
                set0.SetItemSet( 40961, set1 );
                paramSet.SetItemSet( 40968, set0 );

                set1.Dispose(); set1 = null;
                set0.Dispose(); set0 = null;
            }

            return paramSet;
        }

        /// <summary>
        /// Numbering of label positions that OnModifyIndex writes into itemIndex for 3D charts.
        /// </summary>
        enum Position
        {
            AxisLabelNext,  // 0
            AxisLabelHigh,  // 1
            AxisLabelLow,   // 2
            None            // 3
        };
    }

    /// <summary>
    /// Sets the axis position option for the category or date axis; the value axis has no group
    /// here.
    /// </summary>
    internal class AxisPositionActor : HclSelectEditableActor
    {
        protected override int OnGetGroupIndex( string id )
        {
            switch ( id )
            {
                case "IDC_CategoryAxisPosition": return 0;
                case "IDC_DateAxisPosition": return 1;
                default: return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            // Only an empty selection is rejected; a -1 group still yields an outer set, but with
            // no child.
            if ( itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            int value = 0;
            // The combo index is reduced to a flag: item 0 sends 1 and every other item sends 0.
            if ( itemIndex == 0 ) value = 1;
            if ( groupIndex == 0 )
            {
                // This actor has no inner 40961 level, so the flag sits directly in the axis set;
                // the category axis uses leaf key 40967.
                TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
                set0.SetUInt( 40967, 9, value );
                paramSet.SetItemSet( 40967, set0 );

                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 1 )
            {
                // The date axis writes the same flag under leaf key 40973 instead.
                TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
                set0.SetUInt( 40973, 9, value );
                paramSet.SetItemSet( 40968, set0 );

                set0.Dispose(); set0 = null;
            }

            return paramSet;
        }
    }

    /// <summary>
    /// Applies a typed tick mark interval to the category axis, clamped to a whole number from 1 to
    /// 30000.
    /// </summary>
    internal class IntervalBetweenTickMarksActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            // index starts at 0, so a sender that is not text-editable skips parsing and ends up
            // sending the clamped minimum of 1.
            double index = 0;
            Talretec.Foundation.Interface.ITalretecTextEditable combo = ( args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable );
            if ( combo != null )
            {
                // Empty or unparsable text returns true without sending anything, so a half-typed
                // entry is treated as handled rather than as a failure.
                if ( string.IsNullOrEmpty( combo.Text ) )
                    return true;

                if ( !double.TryParse( combo.Text, out index ) )
                    return true;
            }

            // Clamping happens before the int cast: "0" becomes 1, "45000" becomes 30000, and
            // "2.9" passes the clamp and is truncated to 2 by the cast.
            if ( index < 1 ) index = 1;
            if ( index > 30000 ) index = 30000;

            // The outer set id is the literal 32831, not SetId, and the value goes directly into
            // the category set under leaf 40963 with no inner 40961 level.
            TalretecParameterSet paramSet = new TalretecParameterSet( 32831 );
            TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
            set0.SetUInt( 40963, 9, ( int )index );
            paramSet.SetItemSet( 40967, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Switches the category label interval between two modes chosen by combo row, writing a 1/0
    /// flag instead of the row index.
    /// </summary>
    internal class IntervalBetweenLablesActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            // The group index is ignored here, so the setting always goes to the category set
            // 40967 inside an outer set with the literal id 32831.
            TalretecParameterSet paramSet = new TalretecParameterSet( 32831 );
            TalretecParameterSet set0 = new TalretecParameterSet( 40967 );

            int nValue = 0;
            // Row 0 sends 1; every other row sends 0, under leaf 40965.
            if ( itemIndex == 0 )
            {
                nValue = 1;
            }

            set0.SetUInt( 40965, 9, nValue );
            paramSet.SetItemSet( 40967, set0 );

            set0.Dispose(); set0 = null;
            return paramSet;
        }
    }

    /// <summary>
    /// Same parsing, early returns and 1–30000 clamp as IntervalBetweenTickMarksActor, but the
    /// value is written to a different leaf of the category set.
    /// </summary>
    internal class SpecifyIntervalUnitActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            double index = 0;
            Talretec.Foundation.Interface.ITalretecTextEditable combo = ( args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable );
            if ( combo != null )
            {
                if ( string.IsNullOrEmpty( combo.Text ) )
                    return true;

                if ( false == double.TryParse( combo.Text, out index ) )
                    return true;
            }

            // Example: "12.7" parses, passes the clamp unchanged and is sent as 12 after
            // truncation.
            if ( index < 1 ) index = 1;
            if ( index > 30000 ) index = 30000;

            TalretecParameterSet paramSet = new TalretecParameterSet( 32831 );
            TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
            // Leaf 40964 is the only difference from the tick mark interval actor, which writes
            // 40963.
            set0.SetUInt( 40964, 9, ( int )index );
            paramSet.SetItemSet( 40967, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Applies a typed label distance to the category axis, clamped to 0–1000 instead of the
    /// 1–30000 range used by the interval actors.
    /// </summary>
    internal class DistanceFromAxisActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            double index = 0;
            Talretec.Foundation.Interface.ITalretecTextEditable combo = ( args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable );
            if ( combo != null )
            {
                if ( string.IsNullOrEmpty( combo.Text ) )
                    return true;

                if ( false == double.TryParse( combo.Text, out index ) )
                    return true;
            }

            // The lower bound is 0 here, so a non-editable sender (index still 0) sends 0, and
            // "-5" is raised to 0.
            if ( index < 0 ) index = 0;
            if ( index > 1000 ) index = 1000;

            TalretecParameterSet paramSet = new TalretecParameterSet( 32831 );
            TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
            // The clamped value is truncated by the cast, so "999.9" is sent as 999, under leaf
            // 40966.
            set0.SetUInt( 40966, 9, ( int )index );
            paramSet.SetItemSet( 40967, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Chooses where the other axis crosses the category axis, mapping the combo row to a code
    /// under leaf 40969.
    /// </summary>
    internal class AxisCrossesCategoryActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
            // The inner set is built with id 40967 but attached to set0 under key 40961, the same
            // key the other nested actors use for their inner level.
            TalretecParameterSet set1 = new TalretecParameterSet( 40967 );

            int nValue = 0;

            // Row 0 sends 0, row 1 sends 3, and every later row sends 1, so appending a combo row
            // sends 1 unless this mapping is extended.
            if ( itemIndex == 0 )
                nValue = 0;
            else if ( itemIndex == 1 )
                nValue = 3;
            else
                nValue = 1;

            set1.SetUInt( 40969, 9, nValue );
            set0.SetItemSet( 40961, set1 );
            paramSet.SetItemSet( 40967, set0 );

            set1.Dispose(); set1 = null;
            set0.Dispose(); set0 = null;
            return paramSet;
        }
    }

    /// <summary>
    /// Applies a typed category number where the axes cross; unlike the interval actors it keeps
    /// the fractional part and has no upper bound.
    /// </summary>
    internal class AxisCrossesCategoryAtActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            // index starts at 1, so a sender that is not text-editable sends 1.
            double index = 1;
            Talretec.Foundation.Interface.ITalretecTextEditable combo = ( args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable );
            if ( combo != null )
            {
                if ( string.IsNullOrEmpty( combo.Text ) )
                    return true;

                if ( false == double.TryParse( combo.Text, out index ) )
                    return true;
            }

            // Only the lower bound is enforced: "0" or "-3" becomes 1, while "500.5" is sent
            // unchanged.
            if ( index < 1 ) index = 1;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
            TalretecParameterSet set1 = new TalretecParameterSet( 40961 );
            // The value is stored as a double with type argument 11, not as a UInt with 9, so no
            // truncation happens.
            set1.SetDouble( 40970, 11, index );
            set0.SetItemSet( 40961, set1 );
            paramSet.SetItemSet( 40967, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set1.Dispose(); set1 = null;
            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Date axis counterpart of AxisCrossesCategoryActor: the same row-to-code mapping, written
    /// under the date set 40968.
    /// </summary>
    internal class AxisCrossesDateActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
            TalretecParameterSet set1 = new TalretecParameterSet( 40968 );

            int nValue = 0;

            // Row 0 sends 0, row 1 sends 3, and any other row sends 1.
            if ( itemIndex == 0 )
                nValue = 0;
            else if ( itemIndex == 1 )
                nValue = 3;
            else
                nValue = 1;

            set1.SetUInt( 40969, 9, nValue );
            set0.SetItemSet( 40961, set1 );
            paramSet.SetItemSet( 40968, set0 );

            set1.Dispose(); set1 = null;
            set0.Dispose(); set0 = null;
            return paramSet;
        }
    }

    /// <summary>
    /// Sends the crossing point for the date axis as raw text, with no parsing or range check.
    /// </summary>
    internal class AxisCrossesDateAtActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40968 );

            // Unlike the numeric actors, empty text is not an early exit: an empty string is sent,
            // and so it is when the sender is not text-editable.
            string index = "";
            Talretec.Foundation.Interface.ITalretecTextEditable combo = ( args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable );
            if ( combo != null ) index = combo.Text;

            // The text goes directly into the date set under leaf 40972, with no inner 40961
            // level.
            set0.SetString( 40972, index );
            paramSet.SetItemSet( 40968, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Sets the axis type for the category or date axis from the combo row.
    /// </summary>
    internal class AxisTypesActor : HclSelectEditableActor
    {
        protected override int OnGetGroupIndex( string id )
        {
            switch ( id )
            {
                case "IDC_CategoryAxisTypes": return 0;
                case "IDC_DateAxisTypes": return 1;
                default: return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            // Rows 0, 1 and 2 map to 1, 2 and 3; any other row falls back to 1, the same as row 0.
            int nValue = 1;
            if ( itemIndex == 0 ) nValue = 1;
            else if ( itemIndex == 1 ) nValue = 2;
            else if ( itemIndex == 2 ) nValue = 3;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            if ( groupIndex == 0 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40967 );
                // This actor uses SetInt rather than SetUInt; the category axis key is 40962 and
                // the date axis key (below) is 40974.
                set0.SetInt( 40962, 9, nValue );
                paramSet.SetItemSet( 40967, set0 );

                set0.Dispose(); set0 = null;
            }
            else if ( groupIndex == 1 )
            {
                TalretecParameterSet set0 = new TalretecParameterSet( 40968 );
                set0.SetInt( 40974, 9, nValue );
                paramSet.SetItemSet( 40968, set0 );

                set0.Dispose(); set0 = null;
            }

            return paramSet;
        }
    }

    /// <summary>
    /// Sets the series marker type from the combo row, under series set 40969 and inner set 40983.
    /// </summary>
    internal class MarkerTypesActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            int nValue = 0;

            // Row 0 sends 11, row 1 sends 10 and row 2 sends 0; nValue starts at 0, so any other
            // row also sends 0.
            if ( itemIndex == 0 )
                nValue = 11;
            else if ( itemIndex == 1 )
                nValue = 10;
            else if ( itemIndex == 2 )
                nValue = 0;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            TalretecParameterSet set1 = new TalretecParameterSet( 40983 );
            // Marker values use type argument 6 under leaf 40961, unlike the axis actors, which
            // use 9.
            set1.SetUInt( 40961, 6, nValue );
            set0.SetItemSet( 40983, set1 );
            paramSet.SetItemSet( 40969, set0 );

            set1.Dispose(); set1 = null;
            set0.Dispose(); set0 = null;
            return paramSet;
        }
    }

    /// <summary>
    /// Sets a marker option by writing the combo row index unchanged into the same leaf 40961 that
    /// MarkerTypesActor writes its mapped code to.
    /// </summary>
    internal class MarkerFormatActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            TalretecParameterSet set1 = new TalretecParameterSet( 40983 );
            // No mapping is applied: row n is sent as n.
            set1.SetUInt( 40961, 6, itemIndex );
            set0.SetItemSet( 40983, set1 );
            paramSet.SetItemSet( 40969, set0 );

            set1.Dispose(); set1 = null;
            set0.Dispose(); set0 = null;
            return paramSet;
        }
    }

    /// <summary>
    /// Sets the marker size from a number editor value, stored under 40969 → 40983 → leaf 40962.
    /// </summary>
    internal class MarkerSizeActor : HclNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( double value )
        {
            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            TalretecParameterSet set1 = new TalretecParameterSet( 40983 );
            // Convert.ToInt16 rounds to the nearest even integer on a tie, so 2.5 becomes 2 and
            // 3.5 becomes 4, and it throws OverflowException outside −32768..32767.
            int nValue = Convert.ToInt16( value );
            set1.SetUInt( 40962, 6, nValue );
            set0.SetItemSet( 40983, set1 );
            paramSet.SetItemSet( 40969, set0 );

            set1.Dispose(); set1 = null;
            set0.Dispose(); set0 = null;

            return paramSet;
        }
    }

    /// <summary>
    /// Sets which axis a series is plotted on, reduced to a 1/0 flag written with SetInt under leaf
    /// 40984.
    /// </summary>
    internal class PlotSeriesOnActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet( int groupIndex, int itemIndex )
        {
            if ( itemIndex == -1 ) return null;

            int value = 0;
            // Row 0 sends 1; every other row sends 0.
            if ( itemIndex == 0 ) value = 1;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            set0.SetInt( 40984, 9, value );
            paramSet.SetItemSet( 40969, set0 );

            set0.Dispose(); set0 = null;
            return paramSet;
        }
    }

    /// <summary>
    /// Applies the gap depth from a number editor as a float fraction under series leaf 40961.
    /// </summary>
    internal class GapDepthActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            // Commands that CommandTypeUtil.IsPrevious flags return false before anything is
            // built, as in the other number-editor actors.
            if ( Talretec.Controls.CommandTypeUtil.IsPrevious( args.CommandType ) )
                return false;

            Talretec.Foundation.Interface.ITalretecNumberEditable numberEdit = ( args.Sender as Talretec.Foundation.Interface.ITalretecNumberEditable );
            if ( numberEdit == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            // The editor value is divided by 100 before it is stored, so 150 is sent as 1.5f; the
            // double conversion followed by the float cast gives the same result as
            // Convert.ToSingle.
            set0.SetFloat( 40961, 10,
                           ( float )Convert.ToDouble( ( numberEdit.Value / 100.0 ) ) );
            paramSet.SetItemSet( 40969, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Applies the series overlap as a fraction, writing the same key 40961 that GapDepthActor
    /// writes.
    /// </summary>
    internal class SeriesOverlapActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            if ( Talretec.Controls.CommandTypeUtil.IsPrevious( args.CommandType ) )
                return false;

            Talretec.Foundation.Interface.ITalretecNumberEditable numberEdit = ( args.Sender as Talretec.Foundation.Interface.ITalretecNumberEditable );
            if ( numberEdit == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            // Example: an editor value of -25 is stored as -0.25f with type argument 10.
            set0.SetFloat( 40961, 10,
                           Convert.ToSingle( ( numberEdit.Value / 100.0 ) ) );
            paramSet.SetItemSet( 40969, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Turns a checkable control into a 1/0 flag under series leaf 40969 → 40976, inside an outer
    /// set with the literal id 32831.
    /// </summary>
    internal class CategoryLabelActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            Talretec.Foundation.Interface.ITalretecCheckable check = ( args.Sender as Talretec.Foundation.Interface.ITalretecCheckable );
            if ( check == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( 32831 );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            // Unlike InverseOrderActor, the mapping is direct: checked sends 1 and unchecked sends
            // 0.
            set0.SetUInt( 40976, 9, check.IsChecked.Value ? 1 : 0 );
            paramSet.SetItemSet( 40969, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Applies the gap width as a fraction under series leaf 40962, one key above the gap depth and
    /// overlap leaf.
    /// </summary>
    internal class GapWidthActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            if ( Talretec.Controls.CommandTypeUtil.IsPrevious( args.CommandType ) )
                return false;

            Talretec.Foundation.Interface.ITalretecNumberEditable numberEdit = ( args.Sender as Talretec.Foundation.Interface.ITalretecNumberEditable );
            if ( numberEdit == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            // An editor value of 200 is stored as 2.0f.
            set0.SetFloat( 40962, 10,
                           Convert.ToSingle( ( numberEdit.Value / 100.0 ) ) );
            paramSet.SetItemSet( 40969, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Applies the angle from a number editor under series leaf 40964.
    /// </summary>
    internal class AngleOfFirstSlideActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            if ( Talretec.Controls.CommandTypeUtil.IsPrevious( args.CommandType ) )
                return false;

            Talretec.Foundation.Interface.ITalretecNumberEditable numberEdit = ( args.Sender as Talretec.Foundation.Interface.ITalretecNumberEditable );
            if ( numberEdit == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            // Unlike the gap and overlap actors, the value is not divided by 100, so 90 is sent as
            // 90.0f.
            set0.SetFloat( 40964, 10,
                           Convert.ToSingle( ( numberEdit.Value ) ) );
            paramSet.SetItemSet( 40969, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }

    /// <summary>
    /// Applies the pie explosion from a number editor as a fraction under series leaf 40963.
    /// </summary>
    internal class PieExplosionActor : HclFrameActor
    {
        protected override bool OnRun( Talretec.Controls.RunEventArgs args )
        {
            if ( args == null ) return false;

            HclFrame frame = HclApp.Instance.Current;
            if ( frame == null ) return false;

            if ( Talretec.Controls.CommandTypeUtil.IsPrevious( args.CommandType ) )
                return false;

            Talretec.Foundation.Interface.ITalretecNumberEditable numberEdit = ( args.Sender as Talretec.Foundation.Interface.ITalretecNumberEditable );
            if ( numberEdit == null ) return false;

            TalretecParameterSet paramSet = new TalretecParameterSet( SetId );
            TalretecParameterSet set0 = new TalretecParameterSet( 40969 );
            // The value is divided by 100 like the gap actors, so 30 is sent as 0.3f.
            set0.SetFloat( 40963, 10,
                           Convert.ToSingle( ( numberEdit.Value / 100.0 ) ) );
            paramSet.SetItemSet( 40969, set0 );

            bool bRet = frame.ExecuteSetAction( ActionId, paramSet );

            set0.Dispose(); set0 = null;
            paramSet.Dispose(); paramSet = null;
            return bRet;
        }
    }
}
