using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The object selection pane's view of the active sheet's shapes: their ids (groups with
    /// their children), names, visibility and selection.
    /// </summary>
    public partial class HclWSSelectObjectProxy
    {
        private unsafe IHclWSSelectObjectBase* Native()
        {
            if (m_EngineWSItem == null)
                m_EngineWSItem = Module1.HclGetWSSelectObject(Module1.HclGetApp());
            return m_EngineWSItem;
        }

        /// <summary>The shapes of the active sheet, front first; a group lists its children.</summary>
        public unsafe List<HclShapeIdData> GetAllShapeId()
        {
            var shapes = new List<HclShapeIdData>();
            IHclWSSelectObjectBase* native = Native();
            if (native == null)
                return shapes;
            int count = native->GetShapeCount(0);
            for (int i = 0; i < count; i++)
                shapes.Add(ShapeData(native, native->GetShapeId(0, i)));
            return shapes;
        }

        unsafe HclShapeIdData ShapeData(IHclWSSelectObjectBase* native, uint id)
        {
            var data = new HclShapeIdData { shapeID = id, IsSelected = native->IsSelected(id) };
            int count = native->GetShapeCount(id);
            if (count > 0)
            {
                data.child = new List<HclShapeIdData>();
                for (int i = 0; i < count; i++)
                    data.child.Add(ShapeData(native, native->GetShapeId(id, i)));
            }
            return data;
        }

        /// <summary>The name and hidden state of the shape; false when the sheet has no such shape.</summary>
        public unsafe bool GetShapeDataByID(uint shapeId, ref string name, ref bool hidden)
        {
            IHclWSSelectObjectBase* native = Native();
            if (native == null)
                return false;
            bool isHidden = false;
            ushort* text = native->GetShapeData(shapeId, &isHidden);
            if (text == null)
                return false;
            name = Marshal.PtrToStringUni((IntPtr)text);
            hidden = isHidden;
            return true;
        }

        public unsafe bool IsVisible(uint shapeId)
        {
            IHclWSSelectObjectBase* native = Native();
            bool hidden = true;
            return native != null && native->GetShapeData(shapeId, &hidden) != null && !hidden;
        }

        public unsafe void ToggleVisible(uint shapeId)
        {
            IHclWSSelectObjectBase* native = Native();
            if (native != null)
                native->ToggleVisible(shapeId);
        }

        public unsafe bool IsAllShapeHidden()
        {
            IHclWSSelectObjectBase* native = Native();
            return native != null && native->IsAllShapeHidden();
        }

        /// <summary>Shows every shape (true, as the pane's check box reads) or hides every one.</summary>
        public unsafe void ToggleAllShapeHidden(bool show)
        {
            IHclWSSelectObjectBase* native = Native();
            if (native != null)
                native->SetAllShapeHidden(!show);
        }

        public unsafe void ChangeShapeName(uint shapeId, string name)
        {
            IHclWSSelectObjectBase* native = Native();
            if (native == null || name == null)
                return;
            fixed (char* p = name)
                native->SetShapeName(shapeId, (ushort*)p);
        }

        /// <summary>Selects the shapes (select false: takes them out of the selection).</summary>
        public unsafe void SetShapeSelect(List<uint> shapeIds, bool select)
        {
            IHclWSSelectObjectBase* native = Native();
            if (native == null || shapeIds == null)
                return;
            native->ClearSelection();
            foreach (uint id in shapeIds)
                native->SetSelected(id, select);
        }
    }
}
