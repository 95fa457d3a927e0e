/*
 * Sets the state of the chart series option controls from the data-series parameter set. Each
 * updater takes the current frame's UI helper, fetches that set with
 * GetParameterSet(DataSeriesType, -1, -1), and reads an item only after ItemExist confirms it. It
 * then writes the visibility, enabled state, selection or value of one widget, and disposes the
 * set (and any nested set from GetItemSet) before returning. The updaters keep no state between
 * calls, so every update re-reads the set. Three marker updaters share one test: an automatic or
 * no marker locks their controls together.
 */
using BriraTor;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Reads CHART_COMMON_TYPE directly from the outer data-series set with GetInt, without opening
    /// a nested item set.
    /// </summary>
    class SeriesOptionGroupUpdater : HclUpdater
    {
        /// <summary>
        /// The whole series option group is collapsed only for common chart type 9. Every other
        /// type, or a missing type, shows it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A missing widget ends the update before any parameter set is fetched, so there is
            // nothing to dispose on this path.
            if (widget == null)
            {
                return;
            }

            // The frame is looked up on every update rather than stored, so the updater always
            // works on whichever frame is current at that moment.
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if(helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);
            // A null set returns with the widget's visibility left exactly as it was before this
            // update.
            if (paramSet == null)
            {
                return;
            }

            // Starts visible, so a missing type item shows the group. For example, a stored 9
            // turns this to false, while a stored 5 or 10 leaves it true.
            bool bVisivilitUI = true;
                if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE)
                    && paramSet.GetInt(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE) == 9)
                {
                    bVisivilitUI = false;
                }

                if (bVisivilitUI)
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }
                else
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }
                // Disposed only after the last read and the visibility write, so no item is read
                // from a released set.
                paramSet.Dispose();
                paramSet = null;

        }
    }

    class MarkerOptionGroupUpdater : HclUpdater
    {
        /// <summary>
        /// The marker group is visible only for common types 5, 7, 8 and 9. A missing type hides
        /// it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);
            if (paramSet == null)
            {
                return;
            }

            // Starts hidden, the opposite default from SeriesOptionGroupUpdater. Any type outside
            // the switch, for example 6, therefore collapses the group.
            bool bVisivilitUI = false;

            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE))
            {
                // Read with GetInt, while the marker values in the updaters below are read with
                // GetUInt into int variables.
                int ntype = paramSet.GetInt(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE);

                switch (ntype)
                {
                    case 5:
                    case 7:
                    case 8:
                    case 9:
                        {
                            bVisivilitUI = true;
                            break;
                        }
                    default:
                        break;
                }

            }
            if (bVisivilitUI)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
            paramSet.Dispose();
            paramSet = null;

        }
    }

    class MarkerTypesUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// The stored marker value uses eChart_MARKER_TYPE, while the returned index uses
        /// E_CHART_MARKER_TYPE. Any other stored value falls back to the NORMAL index.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return -1;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);

            // OnGetSelectedIndex returns -1 on every early exit, the same no-selection value the
            // axis-crossing updaters return.
            if (paramSet == null)
            {
                return -1;
            }

            // The default comes from the stored-value enum rather than the index enum. It is
            // returned when LINE_MARKER_INFO or CUR_SERIES_MARKER is absent, or when the stored
            // value matches neither check below.
            int index = (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_NORMAL;
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO))
            {
                // The nested marker set is disposed inside this branch, before the outer set, so
                // both are released on this path.
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER))
                {
                    int nValue = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER);

                    // For example, a stored automatic value returns the automatic entry of
                    // E_CHART_MARKER_TYPE, and a stored normal value keeps the default.
                    if (nValue == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_AUTOMATIC)
                    {
                        index = (int)E_CHART_MARKER_TYPE.E_CHART_MARKER_TYPE_AUTOMATIC;
                    }
                    else if (nValue == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_NONE)
                    {
                        index = (int)E_CHART_MARKER_TYPE.E_CHART_MARKER_TYPE_NONE;
                    }

                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }
            // The outer set is released after the nested one, and the index is computed before
            // either is disposed.
            paramSet.Dispose();
            paramSet = null;

            return index;

        }
    }

    class MarkerFormatUpdater : HclUpdater
    {
        /// <summary>
        /// For automatic or no marker, the format combo is locked to the black entry. Otherwise the
        /// stored marker value is used directly as the combo index.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);
            if (paramSet == null)
            {
                return;
            }

            // When the marker info or the current marker is missing, the value stays 0 and goes
            // through the same check as a stored 0.
            int ntype = 0;

            // Only CUR_SERIES_MARKER is read from the nested set. The MARKER_SIZE item used by
            // MarkerSizeUpdater is ignored here.
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER))
                {
                    ntype = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER);
                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }
            // Only select-editable widgets are changed. Any other widget type gets neither an
            // enabled state nor a selection, though the set is still disposed.
            ITalretecSelectEditable edit = widget as ITalretecSelectEditable;
            if(edit != null)
            {
                // The same automatic-or-none test appears in MarkerSizeUpdater and
                // MarkerTypesEnableUpdater, so the format, size and marker-type controls lock and
                // unlock together.
                if (ntype == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_AUTOMATIC
                    || ntype == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_NONE)
                {
                    edit.IsEnabled = false;
                    // The index is still written while the combo is disabled, so the locked combo
                    // displays the black entry rather than its last selection.
                    edit.SelectedIndex = (int)eChart_MARKER_FORMAT_TYPE.CHART_MARKER_FORMAT_BLACK;
                }
                else
                {
                    edit.IsEnabled = true;
                    // The stored marker value becomes the index unchanged. For example, a stored 3
                    // selects entry 3 of the combo, counting from 0.
                    edit.SelectedIndex = ntype;

                }
            }


            paramSet.Dispose();
            paramSet = null;


            
        }
    }

    class MarkerSizeUpdater : HclUpdater
    {
        /// <summary>
        /// For automatic or no marker, the size box is locked at 7 regardless of the stored size.
        /// Otherwise it shows the stored size, which is 0 when absent.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);
            if (paramSet == null)
            {
                return;
            }
            // ntype holds the marker size here, and nMarkType holds the marker kind. Both stay 0
            // when their items are absent.
            int ntype = 0;
            int nMarkType = 0 ;

            // Size and marker kind come from the same nested set, so both are read before that set
            // is disposed.
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.MARKER_SIZE))
                {
                    ntype = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.MARKER_SIZE);
                }
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER))
                {
                    nMarkType = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER);
                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }
            // Only number-editable widgets are changed. The size is assigned through Value as a
            // number, not as text.
            ITalretecNumberEditable edit = widget as ITalretecNumberEditable;
            if (edit != null)
            {
                if (nMarkType == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_AUTOMATIC
                    || nMarkType == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_NONE)
                {
                    edit.IsEnabled = false;
                    // While locked, the fixed 7 replaces the box value on every update. The stored
                    // size is shown again once the marker kind is neither automatic nor none.
                    edit.Value = 7;
                }
                else
                {
                    edit.IsEnabled = true;
                    edit.Value = ntype;

                }
            }


            paramSet.Dispose();
            paramSet = null;

            
        }
    }

    /// <summary>
    /// Enables or disables each child of a Linear panel, not the panel itself. Other widget types
    /// are left unchanged.
    /// </summary>
    class MarkerTypesEnableUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);
            if (paramSet == null)
            {
                return;
            }
            // Starts enabled, so a missing marker info or current marker keeps the children
            // enabled. In MarkerFormatUpdater, by contrast, a missing value counts as 0 and still
            // goes through the lock test.
            bool isEnable = true;
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.ATTRIBUTE.LINE_MARKER_INFO);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER))
                {
                    int nMarkType = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.CUR_SERIES_MARKER);
                    if (nMarkType == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_AUTOMATIC
                        || nMarkType == (int)eChart_MARKER_TYPE.CHART_MARKER_TYPE_NONE)
                    {
                        isEnable = false;
                    }
                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }
            // Only direct children of a Linear panel are visited, and their own children are not
            // walked individually. A widget that is not a Linear is left unchanged.
            Linear line = widget as Linear;

            if(line != null)
            {
                foreach(Widget ctrl in line.Children )
                {
                    ctrl.IsEnabled = isEnable;
                }
            }

            paramSet.Dispose();
            paramSet = null;

            

        }
    }

    class PlotSeriesOnGroupUpdater : HclUpdater
    {
        /// <summary>
        /// The group is visible for common types 0, 1, 2, 5, 8 and 9. Type 9 is also always
        /// disabled.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);
            if (paramSet == null)
            {
                return;
            }

            // Visibility comes from the type switch. bWaterfallChart is a separate flag for type 9
            // that is applied only after the secondary-axis check.
            bool bVisivilitUI = false;
            bool bWaterfallChart = false;

            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE))
            {
                int ntype = paramSet.GetInt(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE);

                switch (ntype)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 5:
                    case 8:
                    case 9:
                        {
                            bVisivilitUI = true;
                            // For example, type 9 sets both flags, type 5 sets only visibility,
                            // and type 7 sets neither.
                            if (9 == ntype) bWaterfallChart = true;
                            break;
                        }
                    default:
                        break;
                }

            }
            // Visibility and enabled state are decided separately, so a collapsed group still has
            // its IsEnabled written below.
            if (bVisivilitUI)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
            // A count of 0 disables the group, but a nonzero count sets nothing, so the group
            // keeps its previous enabled state. Only a missing count re-enables it.
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.USE_SECONDARY_AXIS_COUNT))
            {
                int nCount = paramSet.GetInt(CHART_OPTION.ATTRIBUTE.USE_SECONDARY_AXIS_COUNT);

                if (nCount == 0)
                {
                    widget.IsEnabled = false;
                }
                
            }
            else
            {
                widget.IsEnabled = true;
            }


            // This runs last so that the type-9 rule overrides the secondary-axis rule above.
            if(bWaterfallChart == true)
            {
                widget.IsEnabled = false;
            }

            paramSet.Dispose();
            paramSet = null;

            
        }
    }

    class PlotSeriesOnUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Stored value 0 selects combo index 1, and any other value selects index 0. A missing
        /// item counts as 0, so it also selects index 1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return -1;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);

            if (paramSet == null)
            {
                return -1;
            }

            int nType = 0;
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.PLOT_SERIES_ON))
            {
                nType = paramSet.GetInt(CHART_OPTION.ATTRIBUTE.PLOT_SERIES_ON);
            }

            // Disposed before the index is computed, because only nType is needed from the set.
            paramSet.Dispose();
            paramSet = null;


            // For example, a stored 1 or 2 gives index 0. This is the same two-way mapping that
            // AxisPositionUpdater applies to label positions.
            int index = 0 ;
            if( nType == 0)
            {
                index = 1;
            }

            return index ;
        }
    }

    class SeriesGapGroupUpdater : HclUpdater
    {
        /// <summary>
        /// Chooses which gap controls inside the grid are visible from the common chart type. Types
        /// outside 1 and 11 to 13 hide every child.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HclFrame curFrame = HclApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            UIHelper helper = curFrame.GetUIHelper();
            if (helper == null)
            {
                return;
            }

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DataSeriesType, -1, -1);

            if (paramSet == null)
            {
                return;
            }

            bool bUse = false;
            // nType is kept outside the switch because the per-child loop below branches on the
            // same value again.
            int nType = 0;
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE))
            {
                nType = paramSet.GetInt(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE);
                switch (nType)
                {
                    case 1:
                    case 11:
                    case 12:
                    case 13:
                        {
                            bUse = true;
                            break;
                        }
                    default:
                        break;
                }

            }

            // A widget that is not a Grid gets no visibility change, but the set is still disposed
            // below.
            Grid grid = widget as Grid;
            if(grid != null)
            {
                if(bUse == false)
                {
                    // With bUse false every direct child is collapsed, for example when the type
                    // is 0 or the type item is missing.
                    foreach (Widget ctrl in grid.Children)
                    {
                        ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    }
                    
                }
                else
                {
                    foreach (Widget ctrl in grid.Children)
                    {
                        // Type 1 shows the overlap and gap-width controls. Types 11 and 13 show
                        // only gap depth. Type 12 shows gap depth and gap width. Any child whose
                        // Id is not listed is collapsed.
                        if (nType == 1)
                        {
                            // Ids are compared with ordinal string equality, so a child whose Id
                            // differs in any character or in case falls into the collapse branch.
                            if (ctrl.Id == "IDC_SeriesOverlapLabel" || ctrl.Id == "IDC_SeriesOverlapSlider" || ctrl.Id == "IDC_SeriesOverlapSpin" ||
                            ctrl.Id == "IDC_GapWidthLabel" || ctrl.Id == "IDC_GapWidthSlider" || ctrl.Id == "IDC_GapWidthSpin")
                            {
                                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            }
                            else
                            {
                                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                            }

                        }
                        else if (nType == 11 || nType == 13)
                        {
                            if (ctrl.Id == "IDC_GapDepthLabel" || ctrl.Id == "IDC_GapDepthSlider" || ctrl.Id == "IDC_GapDepthSpin")
                            {
                                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            }
                            else
                            {
                                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                            }

                        }
                        else if (nType == 12)
                        {
                            // Type 12 is the only case that shows gap-depth and gap-width controls
                            // together, while the overlap controls stay collapsed.
                            if (ctrl.Id == "IDC_GapDepthLabel" || ctrl.Id == "IDC_GapDepthSlider" || ctrl.Id == "IDC_GapDepthSpin" || 
                                ctrl.Id == "IDC_GapWidthLabel" || ctrl.Id == "IDC_GapWidthSlider" || ctrl.Id == "IDC_GapWidthSpin")
                            {
                                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            }
                            else
                            {
                                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                            }

                        }
                    }
                }

            }
            
            // The set is disposed on every path past the null checks, whether or not the widget
            // was a Grid.
            paramSet.Dispose();
            paramSet = null;

        }
    }
}
