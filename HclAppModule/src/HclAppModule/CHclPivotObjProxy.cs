using System;

namespace HclAppModule
{
    /// <summary>
    /// One pivot table: its field list and how its fields map to the source columns.
    /// </summary>
    public class CHclPivotObjProxy : IDisposable
    {
        unsafe CHclPivotObj* m_Native;

        public unsafe CHclPivotObjProxy(CHclPivotObj* native)
        {
            m_Native = native;
        }

        public unsafe CHclPivotFieldListProxy GetPivotFieldList()
        {
            CHclPivotFieldList* list = m_Native != null ? m_Native->GetPivotFieldList() : null;
            return list != null ? new CHclPivotFieldListProxy(list) : null;
        }

        /// <summary>Whether the table's source is an OLAP cube.</summary>
        public unsafe bool IsOLAPPivotTable()
        {
            return m_Native != null && m_Native->IsOLAP();
        }

        /// <summary>
        /// Maps the field (a source column) to the pivot field it is and the index it has in its
        /// area; both are left as they are for a field not in the table.
        /// </summary>
        public unsafe void MatchedFieldInfo(ref int field, ref int index)
        {
            if (m_Native == null)
                return;
            int f = field, i = index;
            m_Native->MatchedFieldInfo(&f, &i);
            field = f;
            index = i;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            m_Native = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
