/*
 * Shows or hides the pages of a shape property tab from the selected object type and chart form of
 * the active frame, then keeps the selection on a visible page. Pages are addressed by fixed child
 * index. Pages 0 to 5 are decided by the object type, pages 6 to 13 by the chart form, and page 14
 * holds a diagram text tree. The tree is rebuilt from a diagram model parameter set, and its items
 * are nested by matching node strings. Object type 12 bypasses the per-page rules and shows only
 * page 5.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using System.IO;
using Talretec.Office.Util;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;
using HclEngineWrapper;
using BriraTor;
using System.Windows.Media;
using System.Windows;
using HclAppModule;
using Talretec.Office.UI;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Interop;
using Hcl.Dlg;

namespace Hcl.Updater.Shape
{
    using View = Talretec.Controls.Views.View;
    /// <summary>
    /// Requires the tab to have at least 15 child pages, because the code addresses children up to
    /// index 14 directly.
    /// </summary>
    class ShapePropertyTabUpdater : HclUpdater
    {
        /// <summary>
        /// Set on every OnUpdate. The private helpers read it, so they must run only after OnUpdate
        /// has assigned a non-null tab.
        /// </summary>
        Talretec.Controls.Widgets.Tab propertyTab = null;

        /// <summary>
        /// Nothing changes when the widget is not a Tab or when there is no frame or helper.
        /// Otherwise the page visibility is applied, and the selection is then moved to a visible
        /// page if the selected one became hidden.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
                return;

            this.propertyTab = widget as Talretec.Controls.Widgets.Tab;

            if (this.propertyTab == null)
                return;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return;

            UIHelper uiHelper = (UIHelper)current.GetUIHelper();
            if (uiHelper == null)
                return;

            int selectedObjectType = HclApp.Instance.Current.DocProxy.GetSelectedObjectType();
            int selectedChartForm = uiHelper.GetSelectedChartForm();

            // Object type 12 leaves only page 5 visible and selects it directly. None of the
            // per-page helpers run in this case.
            if (selectedObjectType == 12)
            {
                for (int i = 0; i < this.propertyTab.Children.Count; ++i)
                {
                    if (i == 5)
                        ((View)this.propertyTab.Children[i]).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                    else
                        ((View)this.propertyTab.Children[i]).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }
                this.propertyTab.SelectedIndex = 5;
            }
            else
            {
                // The order of these calls matters. SetChartPropertyVisibility reads the selection
                // after pages 0 to 5 have been set, so it can see whether the selected page was
                // collapsed. SetDiagramTextVisibility runs last so that it can select page 14 or
                // move away from it.
                SetDrawingTabVisibility(uiHelper, selectedObjectType);
                SetEffectTabVisibility(uiHelper, selectedObjectType);
                SetTextTabVisibility(uiHelper, selectedObjectType, selectedChartForm);
                SetPictureTabVisibility(uiHelper, selectedObjectType);
                SetSizeTabVisibility(selectedObjectType, selectedChartForm);
                SetChartPropertyVisibility(uiHelper, selectedChartForm);
                SetDiagramTextVisibility(uiHelper, selectedObjectType);
            }

            // If the selected page ended up hidden, the first visible page in child order is
            // selected. If no page is visible, the selection is left unchanged.
            if (((View)this.propertyTab.Children[this.propertyTab.SelectedIndex]).Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
            {
                for (int i = 0; i < this.propertyTab.Children.Count; ++i)
                {
                    if (((View)this.propertyTab.Children[i]).Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                    {
                        this.propertyTab.Select(i);
                        break;
                    }
                }
            }

            if (((View)this.propertyTab.Children[this.propertyTab.SelectedIndex]).Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
            {
                for (int i = 0; i < this.propertyTab.Children.Count; ++i)
                {
                    if (((View)this.propertyTab.Children[i]).Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                    {
                        this.propertyTab.Select(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Page 0 is shown for object types 0, 1, 2, 3, 5, 6, 8, 10 and 11. Types -1 and 7 depend
        /// on whether the helper reports a shape or a picture. Any other type, for example 4 or 15,
        /// hides it.
        /// </summary>
        private void SetDrawingTabVisibility(UIHelper uiHelper, int selectedObjectType)
        {
            bool visible = false;

            switch (selectedObjectType)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 5:
                case 6:
                case 8:
                case 10:
                case 11:
                    visible = true;
                    break;
                case -1:
                case 7:
                    visible = uiHelper.ContainsShape() || uiHelper.ContainsPicture();
                    break;
            }

            ((View)this.propertyTab.Children[0]).Visibility = visible ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Page 1 uses a narrower list of types than page 0: 0, 2, 3, 6, 10 and 11 always show it,
        /// and types -1 and 7 follow the shape or picture check.
        /// </summary>
        private void SetEffectTabVisibility(UIHelper uiHelper, int selectedObjectType) // 효과
        {
            bool visible = false;

            switch (selectedObjectType)
            {
                case 0:
                case 2:
                case 3:
                case 6:
                case 10:
                case 11:
                    visible = true;
                    break;
                case -1:
                case 7:
                    visible = uiHelper.ContainsShape() || uiHelper.ContainsPicture();
                    break;
            }

            ((View)this.propertyTab.Children[1]).Visibility = visible ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Pages 2 and 3 are always shown or hidden together. Type 6 always shows them, type 3
        /// defers to IsChartTextEnabled, and every other type hides them.
        /// </summary>
        private void SetTextTabVisibility(UIHelper uiHelper, int selectedObjectType, int selectedChartForm)
        {
            bool visible = false;

            switch (selectedObjectType)
            {
                case 3:
                    visible = IsChartTextEnabled(selectedChartForm);
                    break;
                case 6:
                    visible = true;
                    break;
            }

            ((View)this.propertyTab.Children[2]).Visibility = visible ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            ((View)this.propertyTab.Children[3]).Visibility = visible ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Page 4: for types -1 and 7 it is hidden when the helper reports IsAllConnection, and
        /// otherwise follows the shape or picture check. Types 2 and 6 always show it, type 10
        /// shows it unless IsAllConnection is true, and other types hide it.
        /// </summary>
        private void SetPictureTabVisibility(UIHelper uiHelper, int selectedObjectType)
        {
            bool visible = false;

            switch (selectedObjectType)
            {
                case -1:
                case 7:
                    if (uiHelper.IsAllConnection())
                    {
                        visible = false;
                        break;
                    }
                    visible = uiHelper.ContainsShape() || uiHelper.ContainsPicture();
                    break;
                case 2:
                    visible = true;
                    break;
                case 6:
                    visible = true;
                    break;
                case 10:
                    if (uiHelper.IsAllConnection())
                    {
                        visible = false;
                        break;
                    }
                    visible = true;
                    break;
                default:
                    break;
            }

            ((View)this.propertyTab.Children[4]).Visibility = visible ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Page 5 is visible by default. Types -1 and 15 hide it. For type 3 it depends on the
        /// chart form, for example form 5 gives false from IsChartSizeEnabled, so the page is
        /// hidden.
        /// </summary>
        private void SetSizeTabVisibility(int selectedObjectType, int selectedChartForm)
        {
            bool visible = true;

            switch (selectedObjectType)
            {
                case -1:
                case 15:
                    visible = false;
                    break;
                case 3:
                    visible = IsChartSizeEnabled(selectedChartForm);
                    break;
            }

            ((View)this.propertyTab.Children[5]).Visibility = visible ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Type 15 shows page 14, selects it and rebuilds its tree. Any other type collapses page
        /// 14, and if page 14 was selected, the selection moves to the first visible page, found
        /// through Count and GetAt.
        /// </summary>
        private void SetDiagramTextVisibility(UIHelper uiHelper, int selectedObjectType)
        {
            Widget diagramTextWidget = this.propertyTab.Children[14];
            if (selectedObjectType == 15)
            {
                if (((View)diagramTextWidget).Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
                {
                    ((View)diagramTextWidget).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }
                this.propertyTab.Select(14);
                UpdateDataModel(uiHelper, diagramTextWidget);
                return;
            }
            ((View)diagramTextWidget).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            if (this.propertyTab.SelectedIndex == 14)
            {
                for (int i = 0; i < this.propertyTab.Count; ++i)
                {
                    if (((View)this.propertyTab.GetAt(i)).Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                    {
                        this.propertyTab.Select(i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the diagram text tree from the helper's diagram model set. The string under
        /// 40962 on the model set marks as selected the item whose own 40961 string matches it.
        /// </summary>
        void UpdateDataModel(UIHelper uiHelper, Talretec.Controls.Widgets.Widget widget)
        {
            if (uiHelper == null)
                return;

            TreeView treeView = ((View)widget).Find("IDC_DiagramTextTree", true) as TreeView;
            if (treeView == null)
                return;

            // Items, data and children are cleared first, so a missing or empty model leaves an
            // empty tree rather than stale items.
            treeView.RemoveAllItem();
            treeView.RemoveAllData();
            if (treeView.Children != null)
                treeView.Children.Clear();

            TalretecParameterSet args = uiHelper.GetDiagramModelSet();
            if (args == null)
                return;

            string selectedNode = null;
            if (args.ItemExist(40962))
                selectedNode = args.GetString(40962);

            if (!args.ItemExist(40961))
            {
                args.Dispose();
                args = null;
                return;
            }

            TalretecParameterArray pointList = args.GetItemArray(40961);
            if (pointList == null)
            {
                args.Dispose();
                args = null;
                return;
            }

            int count = pointList.GetCount();
            if (count <= 0)
            {
                args.Dispose();
                args = null;
                return;
            }

            // overflow becomes true if any item has a nonzero 40967 value, and it changes what the
            // info label shows. Event locks on the tree and on each item keep events from firing
            // while the tree is built.
            bool overflow = false;
            treeView.IsEventLock = true;
            treeView.Style = TreeViewItemStyle.DiagramStyle;
            for (int i = 0; i < count; ++i)
            {
                TreeViewItem item = TreeViewItem.Create(HclApp.ControlEngine);

                item.IsEventLock = true;
                item.Width = -2;
                item.Style = TreeViewItemStyle.DiagramStyle;

                string tempSrcNode = null;
                TalretecParameterSet itemSet = pointList.GetItemSet(i);
                // Caption comes from 40963. The hint text from 40965 is used only when 40964
                // exists and is nonzero.
                if (itemSet.ItemExist(40963))
                    item.Caption = itemSet.GetString(40963);
                if (itemSet.ItemExist(40961))
                    tempSrcNode = itemSet.GetString(40961);
                if (itemSet.ItemExist(40964))
                {
                    if (itemSet.GetUInt(40964) != 0)
                    {
                        if (itemSet.ItemExist(40965))
                            item.HintText = itemSet.GetString(40965);
                    }
                }

                // Bullet choice: a nonzero 40967 gives bullet 03 and a disabled item. Otherwise a
                // 40966 value of 0 gives bullet 01 and any nonzero value gives bullet 02, and
                // bullet 01 is also used when 40966 is absent.
                if (itemSet.ItemExist(40967) && itemSet.GetUInt(40967) != 0)
                {
                    item.Image = HclApp.ImageManager.GetImage("common_diagram_bullet_03.png");
                    item.IsEnabled = false;
                    if (!overflow)
                        overflow = true;
                }
                else if (itemSet.ItemExist(40966))
                {
                    if (itemSet.GetUInt(40966) == 0)
                        item.Image = HclApp.ImageManager.GetImage("common_diagram_bullet_01.png");
                    else
                        item.Image = HclApp.ImageManager.GetImage("common_diagram_bullet_02.png");
                }
                else
                {
                    item.Image = HclApp.ImageManager.GetImage("common_diagram_bullet_01.png");
                }

                // The item set is kept as the tag because AddChild matches parents through these
                // tags.
                item.Tag = itemSet as TalretecParameterSet;
                item.IsChecked = false;

                // The item is nested under the first existing item whose 40961 string equals this
                // item's 40962 string, and otherwise becomes a top-level item. A parent must
                // therefore come earlier in the list, or its child stays at top level.
                if (!AddChild(treeView.Children, item))
                    treeView.AddItem(item);

                if (selectedNode != null && tempSrcNode != null && selectedNode.CompareTo(tempSrcNode) == 0)
                    item.IsSelected = true;

                item.IsEventLock = false;
            }

            treeView.IsEventLock = false;

            // The label's first line is the model's 40963 string, or empty when that is absent. It
            // is followed either by the overflow message in dark red or by the model's 40964
            // string in dark gray.
            Talretec.Controls.Widgets.Label DiagramInfoLabel = ((View)widget).Find("IDC_DiagramInfoLabel", true) as Talretec.Controls.Widgets.Label;
            if (DiagramInfoLabel != null)
            {
                if (args.ItemExist(40963))
                    DiagramInfoLabel.Caption = args.GetString(40963) + "\n";
                else
                    DiagramInfoLabel.Caption = "\n";

                if (overflow)
                {
                    DiagramInfoLabel.Caption += HclApp.StringManager.GetString("IDS_DiagramOverflowInfo");
                    DiagramInfoLabel.FontColor = Colors.DarkRed;
                }
                else
                {
                    if (args.ItemExist(40964))
                        DiagramInfoLabel.Caption += args.GetString(40964);
                    DiagramInfoLabel.FontColor = Colors.DarkGray;
                }
            }

            pointList.Dispose();
            pointList = null;
            args.Dispose();
            args = null;
        }

        /// <summary>
        /// Searches depth first for a parent and stops at the first match. It returns false when
        /// the list or the tag is missing, or when the tag has no 40962 entry.
        /// </summary>
        bool AddChild(System.Collections.Generic.List<TreeViewItem> list, TreeViewItem item)
        {
            if (list == null)
                return false;

            TalretecParameterSet tag = item.Tag as TalretecParameterSet;
            if (tag == null)
                return false;

            if (!tag.ItemExist(40962))
                return false;

            string srcNode = tag.GetString(40962);

            foreach (TreeViewItem child in list)
            {
                var childTag = child.Tag as TalretecParameterSet;
                if (childTag != null)
                {
                    if (childTag.ItemExist(40961) && srcNode.CompareTo(childTag.GetString(40961)) == 0)
                    {
                        child.AddItem(item);
                        return true;
                    }
                }

                if (AddChild(child.Children, item))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Collapses chart pages 6 to 13 and then shows at most one. Form 1 gives page 10, forms 13
        /// and 22 give 7, and forms 9 and 18 give 8, or 7 when a Pie parameter set exists. The
        /// ranges give 6 for 100 to 359, 9 for 1000 to 9999, 12 for 10000 to 35999 and 13 for 36000
        /// to 39999. Example: form 150 shows page 6. Any other form leaves all eight pages hidden
        /// and the selection untouched.
        /// </summary>
        private void SetChartPropertyVisibility(UIHelper uiHelper, int selectedChartForm)
        {
            int from = 6;
            int to = 13;

            for (int i = from; i <= to; ++i)
                ((View)this.propertyTab.Children[i]).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;

            int index = -1;
            switch (selectedChartForm)
            {
                case 1:
                    index = 10;
                    break;
                case 13:
                case 22:
                    index = 7;
                    break;
                case 9:
                case 18:
                    index = 8;
                    break;
                default:
                    if (selectedChartForm >= 100 && selectedChartForm < 360)
                        index = 6;
                    else if (selectedChartForm >= 1000 && selectedChartForm < 10000)
                        index = 9;
                    else if (selectedChartForm >= 10000 && selectedChartForm < 36000)
                        index = 12;
                    else if (selectedChartForm >= 36000 && selectedChartForm < 40000)
                        index = 13;
                    break;
            }

            if (selectedChartForm == 9 || selectedChartForm == 18)
            {
                TalretecParameterSet args = uiHelper.GetParameterSet((int)ParameterType.Pie, -1, -1);
                if (args != null)
                {
                    index = 7;
                    args.Dispose();
                    args = null;
                }
            }

            if (index == -1)
                return;

            if (index != 0)
                ((View)this.propertyTab.Children[index]).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;

            // If a chart page was selected, the selection follows to the newly shown chart page.
            // Otherwise the current page is kept, unless it is collapsed, in which case page 0 is
            // selected.
            int currentIndex = this.propertyTab.SelectedIndex;

            if (currentIndex >= from && currentIndex <= to)
            {
                this.propertyTab.SelectedIndex = index;
                return;
            }

            if (((View)this.propertyTab.Children[currentIndex]).Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Collapse)
                currentIndex = 0;

            this.propertyTab.SelectedIndex = currentIndex;
        }

        /// <summary>
        /// True for the listed forms, for 1000 to 9999 and for 40000 to 75699. Example: form 50000
        /// allows text but not size.
        /// </summary>
        private bool IsChartTextEnabled(int selectedChartForm)
        {
            if (selectedChartForm == 0 ||
                selectedChartForm == 1 ||
                selectedChartForm == 4 ||
                selectedChartForm == 9 ||
                selectedChartForm == 10 ||
                selectedChartForm == 13 ||
                selectedChartForm == 14 ||
                selectedChartForm == 17 ||
                selectedChartForm == 18 ||
                selectedChartForm == 19 ||
                selectedChartForm == 22 ||
                selectedChartForm == 23 ||
                selectedChartForm == 26 ||
                selectedChartForm == 27 ||
                selectedChartForm == 2)
            {
                return true;
            }

            if (selectedChartForm >= 1000 && selectedChartForm < 10000)
                return true;
            if (selectedChartForm >= 40000 && selectedChartForm < 75700)
                return true;
            return false;
        }

        /// <summary>
        /// Same list as IsChartTextEnabled minus form 1, plus the 1000 to 9999 range. So form 1
        /// shows the text pages but hides the size page.
        /// </summary>
        private bool IsChartSizeEnabled(int selectedChartForm)
        {
            switch (selectedChartForm)
            {
                case 0:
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
                case 2:
                    break;
                default:
                    {
                        if (selectedChartForm >= 1000 && selectedChartForm < 10000)
                            break;
                        return false;
                    }
            }

            return true;
        }
    }

    /// <summary>
    /// Has no overrides, so the control gets only the base updater behaviour.
    /// </summary>
    class ObjectPropertyDlgUpdater : HclUpdater
    {
    }

    /// <summary>
    /// Has no overrides, so the control gets only the base updater behaviour.
    /// </summary>
    class ObjectPropertyWorkspaceUpdater : HclUpdater
    {
    }
}
