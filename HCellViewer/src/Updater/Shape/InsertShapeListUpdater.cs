/*
 * Keeps the shape-insertion gallery widgets in step with the current frame. For the "IDC_Recent"
 * list, OnInit turns each (group, item) pair from the recent manager into a caption and image by
 * looking up a data source id in a fixed group table and then the item inside that source.
 * OnGetSelectedIndex highlights an item only in the gallery whose group, resolved from its id by
 * InsertShapeListActor, matches the group of the UI helper's current add-shape index. The button
 * updaters at the end only gate enabling on a frame action.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;

using Hcl.Actor.Shape;

using HclAppModule;

using Image = Talretec.Controls.Image;

namespace Hcl.Updater.Shape
{
    using Data = Talretec.Controls.Data;
    class InsertShapeListUpdater : HclSelectEditableUpdater
    {
        protected override void OnInit(Widget widget)
        {
            base.OnInit(widget);

            if (!(widget is List))
            {
                return;
            }

            // The list is rebuilt only when its length differs from the recent entries; with equal
            // counts the existing items are reused and their caption, image and indices are
            // overwritten position by position.
            List list = widget as List;
            if (list.Id == "IDC_Recent")
            {
                List<KeyValuePair<int, int>> groupIndex = (HclApp.RecentManager as OfficeRecentManager).GetShapes("HCell");

                if (list.Count != groupIndex.Count)
                {
                    list.Clear();

                    foreach (KeyValuePair<int, int> group in groupIndex)
                    {
                        string source = GetDataSource(group.Key);
                        // Each recent entry is resolved in two steps: the key picks the data
                        // source through GetDataSource, and the value is the item position inside
                        // that source.
                        Data data = HclApp.DataSourceManager.GetAt(source).GetAt(group.Value);
                        list.Add(new RecentData(data.Caption, data.Image == null ? null : data.Image, group.Key, group.Value));
                    }
                }
                else
                {
                    // Items are cast to RecentData here because the rebuild branch above only ever
                    // adds RecentData objects.
                    for (int i = 0; i < groupIndex.Count; ++i)
                    {
                        string source = GetDataSource(groupIndex[i].Key);
                        Data data = HclApp.DataSourceManager.GetAt(source).GetAt(groupIndex[i].Value);
                        list.GetItemAt(i).Caption = data.Caption;
                        list.GetItemAt(i).SetImage(data.Image);
                        ((list.GetItemAt(i)) as RecentData).GroupIndex = groupIndex[i].Key;
                        ((list.GetItemAt(i)) as RecentData).ItemIndex = groupIndex[i].Value;
                    }
                }
            }
        }

        /// <summary>
        /// Enabling depends only on the current frame's action state; with no frame the gallery is
        /// disabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
            {
                return false;
            }

            return frame.IsEnabledAction(45586);
        }

        private string GetDataSource(int groupIndex)
        {
            string[] source = { "IDD_LineShape", "IDD_RectShape", "IDD_BaseShape",
                              "IDD_BlockArrowShape", "IDD_MathShape", "IDD_FlowChartShape", "IDD_StarShape", "IDD_CalloutShape"};

            // Any group outside 0..7 falls back to the first entry, so a key of -1 or 8 resolves
            // to "IDD_LineShape" instead of throwing.
            return (groupIndex < 0 || source.Length <= groupIndex) ? source[0] : source[groupIndex];
        }

        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
            {
                return -1;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            // The recent list never shows a selection, so it returns -1 before the current
            // add-shape index is read.
            if (id == "IDC_Recent")
            {
                return -1;
            }

            KeyValuePair<int, int> index = uiHelper.GetCurrentAddShapeUIIndex();
            int group_Index = index.Key;
            int index_Index = index.Value;
            
            int ret = -1;
            // Example: if the UI helper reports (2, 5) and this id resolves to group 2, the result
            // is 5; if it resolves to group 3, the result stays -1.
            int current_group_Index = InsertShapeListActor.GetGroupIndex(id);
            if (current_group_Index == -1)
            {
                return -1;
            }

            if (group_Index == current_group_Index)
            {
                ret = index_Index;
            }

            return ret;
        }
    }

    class PictureShapeButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
            {
                return false;
            }

            return frame.IsEnabledAction(45437);
        }
    }

    /// <summary>
    /// Inherits from ChangeShapeListUpdater, which adds nothing over HclUpdater, and enables on the
    /// same action id as PictureShapeButtonUpdater.
    /// </summary>
    class ChangeShapeButtonUpdater : ChangeShapeListUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
            {
                return false;
            }

            return frame.IsEnabledAction(45437);
        }
    }

    class ChangeShapeListUpdater : HclUpdater
    {
    }
}
