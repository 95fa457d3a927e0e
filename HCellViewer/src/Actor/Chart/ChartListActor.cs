/*
 * Maps chart list, combo and pane controls to parameter sets. Each list actor turns the selected
 * group and item index into a TalretecParameterSet that its HclSelectEditableActor base executes.
 * The combo actor runs its own action, and the property actor picks a tab in the object-format
 * workspace. An item index of -1 means nothing is selected, and every OnGetParameterSet here
 * returns null for it. Some actors reshape indices first, by looking up a group from the control
 * id or by remapping the item position, so the value sent can differ from the position shown.
 */
using Hcl;
using Hcl.Actor;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;

namespace Hcl.Actor.Chart
{
    // 차트 종류
    class ChangeChartListActor : HclSelectEditableActor
    {
        /// <summary>
        /// Maps the chart-type gallery id to group numbers 0 to 5 in the listed order; any other id
        /// gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case "IDC_HorizBarChart":
                    return 0;
                case "IDC_VertBarChart":
                    return 1;
                case "IDC_LineChart":
                    return 2;
                case "IDC_PieChart":
                    return 3;
                case "IDC_ScatterChart":
                    return 4;
                case "IDC_EtcChart":
                    return 5;
            }

            return -1;
        }
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            // Uses the fixed set id 2150 rather than SetId. The group index goes under key 28672
            // and the item index under 28673, so item 4 of 'IDC_LineChart' sends 2 and 4.
            TalretecParameterSet SetValue = new TalretecParameterSet(2150);
            SetValue.SetUInt(28672, 9, groupIndex);
            SetValue.SetUInt(28673, 9, itemIndex);
            return SetValue;
        }
    }

    // 차트 스타일
    class ChartStyleListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            // Only the item index is sent, under the same key 28673 the chart-type list uses;
            // ChartLayoutListActor inherits this unchanged.
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetUInt(28673, 9, itemIndex);
            return set;
        }
    }

    // 계열 색
    class ChartSeriesColorListActor : HclSelectEditableActor
    {
        /// <summary>
        /// Unlike the chart-type lookup, an unknown id falls back to group 0, the same value as
        /// 'IDC_MixColor'.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case "IDC_MixColor":
                    return 0;
                case "IDC_SingleColor":
                    return 1;
            }

            return 0;
        }
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetUInt(28672, 9, groupIndex);
            set.SetUInt(28673, 9, itemIndex);
            return set;
        }
    }

    // 차트 레이아웃 선택
    class ChartLayoutListActor : ChartStyleListActor
    {
    }

    // 차트 레이아웃 선택 콤보 아이템(콤보, 차트 스타일)
    class ChartSelectedComboActor : HclSelectEditableActor
    {
        public ChartSelectedComboActor()
        {
            ParameterType = ParameterType.Notype;
        }
        /// <summary>
        /// Runs the action for the combo's selected entry. The entry's Tag must hold a boxed int
        /// and becomes the item index, and the group is always 0. The set comes from the inherited
        /// OnGetParameterSet and is disposed after ExecuteSetAction returns. A missing sender,
        /// frame, selection or entry returns false and runs nothing.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args is null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable combo = args.Sender as ITalretecSelectEditable;
            if (combo is null)
            {
                return false;
            }

            if (combo.SelectedIndex == -1)
            {
                return false;
            }

            ITalretecData data = combo.GetItemAt(combo.SelectedIndex);
            if (data is null)
            {
                return false;
            }

            int groupIndex = 0;
            int itemIndex = (int)data.Tag;
            TalretecParameterSet SetValue = OnGetParameterSet(groupIndex, itemIndex);
            bool res = frame.ExecuteSetAction(ActionId, SetValue);

            SetValue.Dispose();
            SetValue = null;

            return res;
        }
    }

    // 개체서식 창 보이게
    class ChartObjectPropertyDlgActor : HclWorkspaceViewActor
    {
        public ChartObjectPropertyDlgActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }

        /// <summary>
        /// Selects the first child tab at index 6 or later whose visibility is Show. The selection
        /// stays unchanged if no child qualifies or if 'IDC_ShapeProperty' is not a Tab.
        /// </summary>
        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
            Talretec.Controls.Widgets.Tab tab = null;
            if (view is Talretec.Controls.Widgets.Tab)
            {
                tab = view as Talretec.Controls.Widgets.Tab;
            }

            if (tab is null)
            {
                return;
            }

            for (int i = 6; i < tab.Children.Count; i++)
            {
                if (tab.Children[i].Visibility == AttrType.Visibility.Show)
                {
                    tab.SelectedIndex = i;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 범례 전환
    /// </summary>
    class LegendPositionActor : HclSelectEditableActor
    {
        /// <summary>
        /// Reorders list positions before the set is built: 0→3, 1→0, 2→1 and 3→2, so the third
        /// entry (2) is sent as 1; other values pass through.
        /// </summary>
        protected override void OnModifyIndex(Talretec.Controls.Widgets.Widget sneder, string id, ref int groupIndex, ref int itemIndex)
        {
            switch (itemIndex)
            {
                case 0:
                    itemIndex = 3;
                    break;
                case 1:
                    itemIndex = 0;
                    break;
                case 2:
                    itemIndex = 1;
                    break;
                case 3:
                    itemIndex = 2;
                    break;
            }
        }
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            // The position goes under key 40961 inside a nested set 40970. The local nested set is
            // disposed right after SetItemSet, so it must not be used afterwards.
            TalretecParameterSet pset = new TalretecParameterSet(SetId);
            TalretecParameterSet item = new TalretecParameterSet(40970);

            item.SetUInt(40961, 9, itemIndex);
            pset.SetItemSet(40970, item);

            item.Dispose();
            item = null;

            return pset;
        }
    }
}
