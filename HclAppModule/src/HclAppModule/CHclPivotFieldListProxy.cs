using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The field list of a pivot table, by area, and whether layout changes wait for an explicit
    /// update.
    /// </summary>
    public class CHclPivotFieldListProxy
    {
        unsafe CHclPivotFieldList* m_Native;

        public unsafe CHclPivotFieldListProxy(CHclPivotFieldList* native)
        {
            m_Native = native;
        }

        public unsafe bool IsDelayedUpdateMode()
        {
            return m_Native != null && m_Native->IsDelayedUpdateMode();
        }

        public unsafe void SetDelayedUpdateMode(bool delayed)
        {
            if (m_Native != null)
                m_Native->SetDelayedUpdateMode(delayed);
        }

        /// <summary>
        /// Fills the parallel lists with the fields of the area (0: all fields): each field's
        /// index, whether it is shown, its unique name and its caption.
        /// </summary>
        public unsafe void GetList(int area, ref List<int> indexes, ref List<int> visibleFields, ref List<string> uniqueNames, ref List<string> fieldNames)
        {
            indexes = indexes ?? new List<int>();
            visibleFields = visibleFields ?? new List<int>();
            uniqueNames = uniqueNames ?? new List<string>();
            fieldNames = fieldNames ?? new List<string>();
            if (m_Native == null)
                return;
            int count = m_Native->GetFieldCount(area);
            for (int i = 0; i < count; i++)
            {
                int index = 0, visible = 0;
                ushort* uniqueName = null, name = null;
                m_Native->GetField(area, i, &index, &visible, &uniqueName, &name);
                indexes.Add(index);
                visibleFields.Add(visible);
                uniqueNames.Add(uniqueName != null ? Marshal.PtrToStringUni((System.IntPtr)uniqueName) : "");
                fieldNames.Add(name != null ? Marshal.PtrToStringUni((System.IntPtr)name) : "");
            }
        }
    }
}
