using System;
using System.Collections.Generic;
using BriraTor;

namespace HwpAppModule
{
    /// <summary>
    /// The engine's help for the frame's widgets: the shared parameter sets of the UI (colors...),
    /// the items of gallery and list widgets, check states and the typing speed.
    /// </summary>
    public class HwpUIHelper
    {
        HwpFrameProxy m_Frame;

        public HwpUIHelper(HwpFrameProxy frame)
        {
            m_Frame = frame;
        }

        /// <summary>
        /// A new reference to the shared set of a UI parameter type.
        /// </summary>
        public unsafe TalretecParameterSet GetGlobalParameterSet(ParameterType type)
        {
            CTalretecParameterSet* set = HwpEngine.GlobalParameterSet((int)type);
            TalretecOfficeUtil.Natives.ParameterAddRef(set);
            return new TalretecParameterSet(set);
        }

        public unsafe void SetGlobalParameterSet(TalretecParameterSet set, ParameterType type)
        {
            HwpEngine.SetGlobalParameterSet((int)type, set == null ? null : set.GetNative());
        }

        /// <summary>
        /// The shared set of type (group and item -1), or a copy of one item of it.
        /// </summary>
        public TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            if (groupIndex < 0 || itemIndex < 0)
                return GetGlobalParameterSet(type);
            TalretecParameterSet global = GetGlobalParameterSet(type);
            TalretecParameterSet item = global.ItemExist(itemIndex) ? global.GetItemSet(itemIndex) : null;
            global.Dispose();
            return item;
        }

        public int GetItemCount(int actionId, int groupIndex)
        {
            return HwpEngine.UIItems(actionId, groupIndex).Count;
        }

        /// <summary>
        /// Copies the item's values into set; false for an item the widget does not have.
        /// </summary>
        public unsafe bool GetItemSet(int actionId, int groupIndex, int itemIndex, TalretecParameterSet set)
        {
            List<IntPtr> items = HwpEngine.UIItems(actionId, groupIndex);
            if (set == null || itemIndex < 0 || itemIndex >= items.Count)
                return false;
            TalretecOfficeUtil.Natives.ParameterSetMerge(set.GetNative(), (CTalretecParameterSet*)items[itemIndex]);
            return true;
        }

        public int GetSelectedItemIndex(int actionId, int groupIndex)
        {
            return HwpEngine.UISelectedIndex(actionId, groupIndex);
        }

        public bool IsCheckedAction(int actionId)
        {
            return HwpEngine.ActionUI(actionId).Checked;
        }

        /// <summary>
        /// Characters typed per minute in the active document; nothing is typed in the viewer.
        /// </summary>
        public int GetTypingSpeed()
        {
            return HwpEngine.TypingSpeed();
        }
    }
}
