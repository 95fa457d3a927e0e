/*
 * Line-width selector with its own run path: OnRun finds the source widget, resolves group and
 * item indexes, builds a width set through the three-argument OnGetParameterSet and executes it on
 * the current frame. Widths come from a fixed table of nine point sizes or from a SpinCombo value.
 * Both are converted to logical units at the DPI of an EMU-length unit and stored as a float under
 * item 28672.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Office.Util;

    using HclAppModule;
    using BriraTor;

    // UIKb 도구상자 세부 설정
    // 선 두께
    internal class PenWidthStyleListActor : HclSelectEditableActor
    {
        // TalretecParameterSet 설정
        protected TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex, Widget widget)
        {
            // itemIndex -1 with a SpinCombo sender means a value typed into the width field. It is
            // converted from points to logical units in the same way as the presets.
            float width = 0;

            // 용어 선 두께 필드 값인경우
            SpinCombo spinCombo = widget as SpinCombo;
            // A new set is built for every call; OnRun disposes it after execution.
            TalretecParameterSet paramSet = new TalretecParameterSet(SetId);

            if (spinCombo != null && itemIndex == -1)
            {
                Unit unit = Unit.Create(Emu.Length);
                width = UnitConverter.PtToLogical((float)spinCombo.Value, unit.Dpi);
            }
            else
            {
                // 0.25, 0.5, 0.75, 1, 1.5, 2.25, 3, 4.5, 6

                float[] widthList = 
                { 
                    0.25f,
                    0.5f,
                    0.75f,
                    1f,
                    1.5f,
                    2.25f,
                    3f,
                    4.5f,
                    6f,
                };

                Unit unit = Unit.Create(Emu.Length);
                // Example: item 4 picks 1.5 pt, which PtToLogical converts using the EMU unit's
                // DPI. Any index outside 0 to 8, including -1 from a sender that is not a
                // SpinCombo, throws IndexOutOfRangeException.
                width = UnitConverter.PtToLogical(widthList[itemIndex], unit.Dpi);
            }

            paramSet.SetFloat(28672, 10, width);

            return paramSet;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null) return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            // Previous-type commands return false before any widget is read.
            if (CommandTypeUtil.IsPrevious(args.CommandType)) return false;

            ITalretecSelectEditable selectedWidget = null;

            // For a menu item the widget comes from AddedDatas[1]; otherwise the sender itself is
            // the widget.
            if (IsMenuItem())
            {
                selectedWidget = args.AddedDatas[1] as ITalretecSelectEditable;
            }
            else
            {
                selectedWidget = args.Sender as ITalretecSelectEditable;
            }

            if (selectedWidget == null)
                return false;

            int groupIndex = OnGetGroupIndex(selectedWidget.Id);
            // A widget id that the group mapping does not know ends the run with false.
            if (groupIndex == -1)
                return false;

            int itemIndex = selectedWidget.SelectedIndex;
            // OnModifyIndex may rewrite both indexes before the set is built.
            OnModifyIndex(selectedWidget as Widget, selectedWidget.Id, ref groupIndex, ref itemIndex);

            // The raw sender, not the resolved widget, is passed, so it alone decides the
            // SpinCombo branch.
            TalretecParameterSet paramSet = OnGetParameterSet(groupIndex, itemIndex, args.Sender as Widget);
            if (paramSet != null)
            {
                // The set is disposed right after execution, and the method returns true at this
                // point whatever ExecuteSetAction did.
                frame.ExecuteSetAction(ActionId, paramSet);
                paramSet.Dispose();
                paramSet = null;
            }

            return true;
        }
    }
}
