/*
 * Keeps the category-axis and date-axis controls of the chart options UI in step with the current
 * chart. Each updater walks the same chain, from HclApp.Instance.Current to its UIHelper to a
 * parameter set, and returns early (or returns -1 for selectors) when any link is null. HclUpdater
 * subclasses set a widget's visibility, enabled state or text, while HclSelectEditableUpdater
 * subclasses only return the index to select. The group and type/position controls read
 * CommonChartOptionType sets, the crossing controls read CategoryAxisType or DateAxisType sets,
 * and most sets opened are disposed once read.
 */
using BriraTor;
using Talretec.Controls.Views;
using HclAppModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;

namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Shows the category-axis group only when the common chart options contain a category-axis
    /// entry whose CHART_COMMON_TYPE is not 7; a missing entry or a value of 7 collapses it.
    /// </summary>
    class CategoryAxisGroupUpdater : HclUpdater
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CommonChartOptionType, -1, -1);
            // With no category-axis entry there is nothing in this group to configure, so the else
            // branch collapses it.
            if (paramSet.ItemExist(CHART_OPTION.TYPE.CATEGORY_AXIS))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CATEGORY_AXIS);

                // Defaults to shown: if the subset or its CHART_COMMON_TYPE item is absent, the
                // flag stays false and the group is made visible.
                bool bVisivilitUI = false;
                if (ParamSet1 != null && ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE))
                {

                    bVisivilitUI = (ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.CHART_COMMON_TYPE) == 7);
                }
                // A true flag means the group is hidden, not shown.
                if (bVisivilitUI)
                {

                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }
                else
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;


                }




            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }

            // Released only after visibility is set; on the early returns above no set has been
            // obtained yet.
            paramSet.Dispose();
            paramSet = null;





        }
    }


    /// <summary>
    /// 유형 메뉴 - 역 3D인 템플릿이면 비활성화
    /// </summary>
    class AxisTypesGroupUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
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

            // The result depends only on whether the chart is 3D; no parameter set is read, so
            // nothing needs disposing.
            if (helper.Is3DChart())
            {
                widget.IsEnabled = false;
            }
            else
            {
                widget.IsEnabled = true;
            }
        }
    }


    /// <summary>
    /// 축위치 - 역 3D인 템플릿이면 비활성화
    /// </summary>
    class AxisCrossesGroupUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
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

            // Applies the same 3D rule as the axis-type group, here to the crossing-position
            // group.
            if (helper.Is3DChart())
            {
                widget.IsEnabled = false;
            }
            else
            {
                widget.IsEnabled = true;
            }
        }
    }


    /// <summary>
    /// 레이블 - 라벨 위치
    /// </summary>
    class AxisPositionGroupUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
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

            // Unlike the two groups above, a 3D chart hides this label-position group rather than
            // disabling it.
            if (helper.Is3DChart())
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
        }
    }


    /// <summary>
    /// Shows the date-axis group exactly when the common chart options contain a DATE_AXIS entry;
    /// the entry's contents are not inspected.
    /// </summary>
    class DateAxisGroupUpdater : HclUpdater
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


            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CommonChartOptionType, -1, -1);

                if (paramSet.ItemExist(CHART_OPTION.TYPE.DATE_AXIS))
                {

                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }
                else
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }


                // Disposed on both branches, since visibility is assigned before this line.
                paramSet.Dispose();

            
            
            
        }
    }



    /// <summary>
    /// Picks the axis-type entry from the category axis if the common options have one, otherwise
    /// from the date axis; the category axis wins when both exist.
    /// </summary>
    class AxisTypesUpdater : HclSelectEditableUpdater
    {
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CommonChartOptionType, -1, -1);

            // This default stays when neither axis entry exists, when the attribute is missing, or
            // when AXIS_TYPE holds a value other than the three mapped below.
            int index = (int)eCAT_Axis_TYPE.E_CAT_AXIS_TYPE_WITH_TICKLABEL;
            if (paramSet.ItemExist(CHART_OPTION.TYPE.CATEGORY_AXIS))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CATEGORY_AXIS);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.AXIS_TYPE))
                {
                    int nAxisType = ParamSet1.GetInt(CHART_OPTION.ATTRIBUTE.AXIS_TYPE);

                    // Maps stored E_AXIS_TYPE values to list positions: SHOW gives
                    // E_CATEGORY_AXIS, HIDALL gives E_CAT_AXIS_TYPE_WITH_TICKLABEL, NONE gives
                    // E_CAT_AXIS_TYPE_NONE.
                    if (nAxisType == (int)E_AXIS_TYPE.SHOW)
                    {
                        index = (int)eCAT_Axis_TYPE.E_CATEGORY_AXIS;
                    }
                    else if (nAxisType == (int)E_AXIS_TYPE.HIDALL)
                    {
                        index = (int)eCAT_Axis_TYPE.E_CAT_AXIS_TYPE_WITH_TICKLABEL;
                    }
                    else if (nAxisType == (int)E_AXIS_TYPE.NONE)
                    {
                        index = (int)eCAT_Axis_TYPE.E_CAT_AXIS_TYPE_NONE;
                    }

                     
                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }
            else if (paramSet.ItemExist(CHART_OPTION.TYPE.DATE_AXIS))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.DATE_AXIS);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.HIDDEN))
                {
                    int nAxisType = ParamSet1.GetInt(CHART_OPTION.ATTRIBUTE.HIDDEN);
                    // For a date axis the HIDDEN value is split only two ways: a value equal to
                    // eCAT_Axis_TYPE.E_CATEGORY_AXIS selects the tick-label entry, and every other
                    // stored value selects the none entry.
                    if (nAxisType == (int)eCAT_Axis_TYPE.E_CATEGORY_AXIS)
                    {
                        index = (int)eCAT_Axis_TYPE.E_CAT_AXIS_TYPE_WITH_TICKLABEL;
                    }
                    else
                    {
                        index = (int)eCAT_Axis_TYPE.E_CAT_AXIS_TYPE_NONE;
                    }
                }
                ParamSet1.Dispose();
                ParamSet1 = null;

            }


            paramSet.Dispose();
            paramSet = null;


            // Returns -1 only on the early exits; once the parameter set is read, the result is
            // always one of the eCAT_Axis_TYPE positions.
            return index;
        }
    }


    /// <summary>
    /// Reads the label position from the category axis, or failing that from the date axis, and
    /// reduces it to a two-entry selection.
    /// </summary>
    class AxisPositionUpdater : HclSelectEditableUpdater
    {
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CommonChartOptionType, -1, -1);

            // Used when neither axis entry, or neither position attribute, exists.
            int index = (int)eSelect_Label_Position.Low;
            if (paramSet.ItemExist(CHART_OPTION.TYPE.CATEGORY_AXIS))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CATEGORY_AXIS);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.LABEL_POSITION))
                {
                    // The stored value is taken as it is here; it is translated only at the end of
                    // the method.
                    index = ParamSet1.GetInt(CHART_OPTION.ATTRIBUTE.LABEL_POSITION);
                    
                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }
            else if (paramSet.ItemExist(CHART_OPTION.TYPE.DATE_AXIS))
            {
                TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.DATE_AXIS);
                if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.TICK_LABEL_POSITION))
                {
                    index = ParamSet1.GetInt(CHART_OPTION.ATTRIBUTE.TICK_LABEL_POSITION);
                    
                }
                ParamSet1.Dispose();
                ParamSet1 = null;
            }

            paramSet.Dispose();
            paramSet = null;

            // Collapses the stored position to two list entries: a stored 0 selects entry 1, and
            // any other value, for example 2, selects entry 0.
            int ret = 0;
            if(index == 0)  ret = 1;

            return ret;
        }
    }


    /// <summary>
    /// Reports which crossing option the category axis uses, read from the CHART_OPTION_USER subset
    /// of the CategoryAxisType set.
    /// </summary>
    class AxisCrossesCategoryUpdater : HclSelectEditableUpdater
    {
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CategoryAxisType, -1, -1);

            if (paramSet == null)
            {
                return -1;
            }

            // The set obtained above is disposed before this early return; -1 leaves the selection
            // undetermined.
            if (!paramSet.ItemExist(CHART_OPTION.TYPE.CHART_OPTION_USER))
            {
                paramSet.Dispose();
                paramSet = null;
                return -1;
            }

            TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CHART_OPTION_USER);

            // -1 remains when neither crossing attribute is present, or when the coordinate is
            // neither the category nor the value axis.
            int index = -1;
            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD))
            {
                int nValue = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD);
                if (nValue == (int)E_AXIS_CRSSS_COORD.E_CATEGORY_AXIS)
                {
                    index = (int)eAxis_Crosses_Category.E_CATEGORY_AXIS;
                }
                else if (nValue == (int)E_AXIS_CRSSS_COORD.E_VALUE_AXIS)
                {
                    index = (int)eAxis_Crosses_Category.E_VALUE_AXIS;
                }
            }

            // Checked after the coordinate, so E_AXIS_AT_MAX overrides it: a value-axis coordinate
            // with E_AXIS_AT_MAX present still selects E_AXIS_MAX_VALUE. Only the item's presence
            // is tested; its value is not read.
            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_AT_MAX))
            {
                index = (int)eAxis_Crosses_Category.E_AXIS_MAX_VALUE;
            }

            ParamSet1.Dispose();
            ParamSet1 = null;


            paramSet.Dispose();
            paramSet = null;


            return index;

        }
    }


    /// <summary>
    /// Fills the crossing-value text box for the category axis and enables it only when the
    /// crossing is not fixed to the category or value axis.
    /// </summary>
    class AxisCrossesCategoryAtUpdater : HclUpdater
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.CategoryAxisType, -1, -1);

            if(paramSet == null)
            {
                return;
            }


            if (!paramSet.ItemExist(CHART_OPTION.TYPE.CHART_OPTION_USER))
            {
                paramSet.Dispose();
                paramSet = null;
                return;
            }

            TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CHART_OPTION_USER);

            bool isEnable = true;

            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD))
            {
                int nValue = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD);
                // Either fixed crossing disables the box; any other coordinate, or no coordinate
                // item at all, leaves it enabled.
                if (nValue == (int)E_AXIS_CRSSS_COORD.E_CATEGORY_AXIS  
                    || nValue == (int)E_AXIS_CRSSS_COORD.E_VALUE_AXIS  )
                {
                    isEnable = false;
                }
            }

            
            // Defaults to 1 and is clamped to at least 1: a missing item or a stored 0.5 both
            // display "1", while 3.25 displays "3.25", formatted with the current culture by
            // double.ToString.
            double dValue = 1;
            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_AT_VALUE))
            {
                dValue = ParamSet1.GetDouble(CHART_OPTION.ATTRIBUTE.E_AXIS_AT_VALUE);
            }
            if (dValue < 1)
            {
                dValue = 1;
            }
            // Widgets that are not text-editable are left unchanged, but the sets are still
            // disposed below.
            ITalretecTextEditable edit = widget as ITalretecTextEditable;

            if (edit != null)
            {
                edit.IsEnabled = isEnable;
                edit.Text = dValue.ToString();
            }



            ParamSet1.Dispose();
            ParamSet1 = null;

            paramSet.Dispose();
            paramSet = null;
        }
    }


    /// <summary>
    /// Uses the same crossing mapping as AxisCrossesCategoryUpdater but reads the DateAxisType set;
    /// results are still expressed as eAxis_Crosses_Category positions.
    /// </summary>
    class AxisCrossesDateUpdater : HclSelectEditableUpdater
    {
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DateAxisType, -1, -1);

            if (paramSet == null)
            {
                return -1;
            }

            if (!paramSet.ItemExist(CHART_OPTION.TYPE.CHART_OPTION_USER))
            {
                paramSet.Dispose();
                paramSet = null;
                return -1;
            }

            TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CHART_OPTION_USER);

            int index = -1;
            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD))
            {
                int nValue = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD);
                if (nValue == (int)E_AXIS_CRSSS_COORD.E_CATEGORY_AXIS)
                {
                    index = (int)eAxis_Crosses_Category.E_CATEGORY_AXIS;
                }
                else if (nValue == (int)E_AXIS_CRSSS_COORD.E_VALUE_AXIS)
                {
                    index = (int)eAxis_Crosses_Category.E_VALUE_AXIS;
                }
            }

            // As for the category axis, the presence of E_AXIS_AT_MAX overrides the coordinate
            // mapping above.
            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_AT_MAX))
            {
                index = (int)eAxis_Crosses_Category.E_AXIS_MAX_VALUE;
            }

            ParamSet1.Dispose();
            ParamSet1 = null;


            paramSet.Dispose();
            paramSet = null;


            return index;
        }
    }

    /// <summary>
    /// Fills the date-axis crossing text box; the enable rule matches the category version, but the
    /// text is a stored string shown without clamping.
    /// </summary>
    class AxisCrossesDateAtUpdater : HclUpdater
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

            TalretecParameterSet paramSet = helper.GetParameterSet(ParameterType.DateAxisType, -1, -1);

            if (paramSet == null)
            {
                return;
            }

            if (!paramSet.ItemExist(CHART_OPTION.TYPE.CHART_OPTION_USER))
            {
                paramSet.Dispose();
                paramSet = null;
                return;
            }

            TalretecParameterSet ParamSet1 = paramSet.GetItemSet(CHART_OPTION.TYPE.CHART_OPTION_USER);

            bool isEnable = true;

            if (ParamSet1.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD))
            {
                int nValue = ParamSet1.GetUInt(CHART_OPTION.ATTRIBUTE.E_AXIS_CRSSS_COORD);
                if (nValue == (int)E_AXIS_CRSSS_COORD.E_CATEGORY_AXIS
                    || nValue == (int)E_AXIS_CRSSS_COORD.E_VALUE_AXIS)
                {
                    isEnable = false;
                }
            }


            // Unlike the enable flag, the text is looked up on the outer DateAxisType set rather
            // than the user subset; AXIS_MAX_MIN is preferred over E_AXIS_AT_VALUE, and an empty
            // string is shown when neither exists.
            string sValue = "";
            if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.AXIS_MAX_MIN))
            {
                sValue =     paramSet.GetString(CHART_OPTION.ATTRIBUTE.AXIS_MAX_MIN);
            }
            else if (paramSet.ItemExist(CHART_OPTION.ATTRIBUTE.E_AXIS_AT_VALUE))
            {
                sValue = paramSet.GetString(CHART_OPTION.ATTRIBUTE.E_AXIS_AT_VALUE);
            }

            ITalretecTextEditable edit = widget as ITalretecTextEditable;

            if (edit != null)
            {
                edit.IsEnabled = isEnable;
                edit.Text = sValue;
            }



            ParamSet1.Dispose();
            ParamSet1 = null;

            paramSet.Dispose();
            paramSet = null;



        }
    }
}
