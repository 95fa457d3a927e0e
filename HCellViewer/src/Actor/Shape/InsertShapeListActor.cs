/*
 * Turns picks from shape insertion galleries into insert commands. OnRun records how the command
 * was invoked, and OnGetGroupIndex maps the gallery id to a GroupShapeType value. OnModifyIndex
 * resolves recent-list picks, records other picks as recent, and clears both indices when the pick
 * matches the current add-shape state. OnGetActionId adds the item index to the group's first
 * command, and IsMultiInsertMode decides whether that id is shifted into the custom-shape block.
 * InsertShapeMultiActor applies the same mapping directly to a multi-select widget.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HclAppModule;
using BriraTor;
using Talretec.Office.Util;

namespace Hcl.Actor.Shape
{
    class InsertShapeListActor : Hcl.Actor.HclSelectEditableActor
    {
        /// <summary>
        /// Defaults to MENUITEM until OnRun copies the invoking command type. OnModifyIndex and
        /// IsMultiInsertMode read it.
        /// </summary>
        CommandType commandType = CommandType.MENUITEM;

        public InsertShapeListActor()
        {
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            this.commandType = args.CommandType;

            return base.OnRun(args);
        }

        protected override int OnGetGroupIndex(string id)
        {
            // The recent list first gets the line group's index. OnModifyIndex later replaces
            // group and item with the pair stored in the recent list.
            if ("IDC_Recent" == id)
            {
                return (int)GroupShapeType.LINE_SHAPE;
            }

            return GetGroupIndex(id);
        }

        /// <summary>
        /// Static, so callable without an instance. Null or unknown ids give -1.
        /// </summary>
        public static int GetGroupIndex(string id)
        {
            if (null == id)
                return -1;

            switch (id)
            {
                case "IDC_LineShape": return (int)GroupShapeType.LINE_SHAPE;
                case "IDC_RectShape": return (int)GroupShapeType.GEOMETRY_SHAPE;
                case "IDC_BaseShape": return (int)GroupShapeType.BASIC_TYPE_SHAPE;
                case "IDC_BlockArrowShape": return (int)GroupShapeType.BLOCK_ARROW_SHAPE;
                case "IDC_MathShape": return (int)GroupShapeType.MATH_SHAPE;
                case "IDC_FlowChartShape": return (int)GroupShapeType.FLOWCHART_SHAPE;
                case "IDC_StarShape": return (int)GroupShapeType.STAR_BANNER_SHAPE;
                case "IDC_CalloutShape": return (int)GroupShapeType.BALLOON_TYPE_SHAPE;
                default: return -1;
            }
        }

        protected override void OnModifyIndex(Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // Picks from the recent list are translated back to their real group and item. Picks
            // from any other gallery are recorded with AddShape under the "HCell" key instead.
            if ("IDC_Recent" == id)
            {
                // A negative item index leaves both indices as they are. Otherwise the item index
                // selects an entry of the stored list; for example, item 2 takes the third pair,
                // whose key becomes the group and whose value becomes the item.
                if (0 <= itemIndex)
                {
                    List<KeyValuePair<int, int>> list = ((OfficeRecentManager)HclApp.RecentManager).GetShapes("HCell");
                    groupIndex = list[itemIndex].Key;
                    itemIndex = list[itemIndex].Value;
                }
            }
            else
            {
                ((OfficeRecentManager)HclApp.RecentManager).AddShape("HCell", groupIndex, itemIndex);
            }

            // Except for buttons, choosing the shape the UI helper reports as currently being
            // added sets both indices to -1. OnGetActionId maps that pair to
            // HCL_COMMAND_CUSTOMSHAPE_INSERT. A missing frame or helper leaves the indices
            // unchanged.
            if (CommandType.Button != this.commandType)
            {
                HclFrame frame = HclApp.Instance.Current;
                if (null == frame)
                    return;
                HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
                if (null == uiHelper)
                    return;
                KeyValuePair<int, int> currValue = uiHelper.GetCurrentAddShapeUIIndex();
                int currGroupIndex = currValue.Key;
                int currItemIndex = currValue.Value;

                if (currGroupIndex == groupIndex && currItemIndex == itemIndex)
                {
                    groupIndex = -1;
                    itemIndex = -1;
                }
            }
        }

        /// <summary>
        /// Always null. InsertShapeMultiActor therefore runs the id through ExecuteAction without a
        /// set.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            return null;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (groupIndex == -1 && itemIndex == -1)
                return (int)HCL_COMMAND.HCL_COMMAND_CUSTOMSHAPE_INSERT;

            if (groupIndex == -1 || itemIndex == -1)
                return -1;

            int id = -1;
            // LINE_SHAPE keeps this initial start, and every other group replaces it with its own
            // first command. For example, MATH_SHAPE item 3 gives HCL_COMMAND_MATH_PLUS + 3; an
            // unknown group leaves id at -1.
            int start = (int)HCL_COMMAND.HCL_COMMAND_LINE_LINE;


            switch ((GroupShapeType)groupIndex)
            {
                case GroupShapeType.LINE_SHAPE:
                    id = start + itemIndex;
                    break;
                case GroupShapeType.GEOMETRY_SHAPE:
                    start = (int)HCL_COMMAND.HCL_COMMAND_GEOMETRY_RECTANGLE;
                    id = start + itemIndex;
                    break;
                case GroupShapeType.BASIC_TYPE_SHAPE:
                    // In the basic group, items 0 and 1 are the chart and WordArt commands, so
                    // shape items start at 2. Item 2 gives HCL_COMMAND_BASIC_ELLIPSE and item 5
                    // gives BASIC_ELLIPSE + 3.
                    if (0 == itemIndex)
                        id = (int)HCL_COMMAND.HCL_COMMAND_CHART_INSERT;
                    else if (1 == itemIndex) //wordart
                        id = (int)HCL_COMMAND.HCL_COMMAND_WORDART_INSERT;
                    else
                    {
                        start = (int)HCL_COMMAND.HCL_COMMAND_BASIC_ELLIPSE;
                        id = start + itemIndex - 2;
                    }
                    break;
                case GroupShapeType.BLOCK_ARROW_SHAPE:
                    start = (int)HCL_COMMAND.HCL_COMMAND_BLOCKARROW_RIGHT_ARROW;
                    id = start + itemIndex;
                    break;
                case GroupShapeType.MATH_SHAPE:
                    start = (int)HCL_COMMAND.HCL_COMMAND_MATH_PLUS;
                    id = start + itemIndex;
                    break;
                case GroupShapeType.FLOWCHART_SHAPE:
                    start = (int)HCL_COMMAND.HCL_COMMAND_FLOWCHART_PROCESS;
                    id = start + itemIndex;
                    break;
                case GroupShapeType.STAR_BANNER_SHAPE:
                    start = (int)HCL_COMMAND.HCL_COMMAND_STAR_EXPLOSION1;
                    id = start + itemIndex;
                    break;
                case GroupShapeType.BALLOON_TYPE_SHAPE:
                    start = (int)HCL_COMMAND.HCL_COMMAND_CALLOUT_LINE;
                    id = start + itemIndex;
                    break;
                default:
                    break;
            }

            if (id == -1)
                return -1;

            // In multi-insert mode the id moves by the distance between HCL_COMMAND_LINE_LINE and
            // HCL_COMMAND_CUSTOMSHAPE_INSERT. For example, LINE_LINE + 4 becomes
            // CUSTOMSHAPE_INSERT + 4.
            if (false == this.IsMultiInsertMode(groupIndex, itemIndex))
                return id;

            // 멀티 삽입을 하려면 id를 변경해줘야 합니다.
            return id - (int)HCL_COMMAND.HCL_COMMAND_LINE_LINE + (int)HCL_COMMAND.HCL_COMMAND_CUSTOMSHAPE_INSERT;
        }

        /// <summary>
        /// Menu items never use multi insert. Buttons use it for everything except basic-group
        /// items 0 and 1, and every other command type always uses it.
        /// </summary>
        protected virtual bool IsMultiInsertMode(int groupIndex, int itemIndex)
        {
            if (CommandType.MENUITEM == this.commandType || (CommandType.Button == this.commandType
                && (GroupShapeType.BASIC_TYPE_SHAPE == (GroupShapeType)groupIndex)
                && ((0 == itemIndex) || (1 == itemIndex))))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// OnRun does not call base.OnRun, so commandType keeps its MENUITEM default. The
    /// IsMultiInsertMode override here never reads it.
    /// </summary>
    class InsertShapeMultiActor : InsertShapeListActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
                return false;

            // The second AddedDatas entry must be a widget that also implements
            // ITalretecMultiSelectEditable. Its Id picks the group and its ExecuteIndex picks the
            // item.
            if (((IList<object>)args.AddedDatas)[1] is Widget)
            {
                ITalretecMultiSelectEditable sender = ((IList<object>)args.AddedDatas)[1] as ITalretecMultiSelectEditable;
                if (null == sender)
                    return false;

                int groupIndex = OnGetGroupIndex(sender.Id);
                if (-1 == groupIndex)
                    return false;

                int itemIndex = sender.ExecuteIndex;
                if (-1 == itemIndex)
                    return false;

                TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);
                int id = OnGetActionId(groupIndex, itemIndex);
                // An id of -1 executes nothing, yet the method still returns true. A non-null set
                // is disposed right after ExecuteSetAction.
                if (-1 != id)
                {
                    if (null == set)
                        frame.ExecuteAction(id);
                    else
                    {
                        frame.ExecuteSetAction(id, set);
                        set.Dispose();
                        set = null;
                    }
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The command type is ignored here: every pick except basic-group items 0 and 1 uses
        /// multi-insert ids.
        /// </summary>
        protected override bool IsMultiInsertMode(int groupIndex, int itemIndex)
        {
            if (GroupShapeType.BASIC_TYPE_SHAPE == (GroupShapeType)groupIndex)
            {
                if ((0 == itemIndex) || (1 == itemIndex))
                    return false;
            }

            return true;
        }
    }



}
