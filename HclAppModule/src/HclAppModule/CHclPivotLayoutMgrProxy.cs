using System;

namespace HclAppModule
{
    /// <summary>
    /// The pivot table layout of a workbook: the selected pivot table, the field being moved
    /// between the areas (row, column, page, data) and the pivot pane (its site) that shows it.
    /// </summary>
    public class CHclPivotLayoutMgrProxy : IDisposable
    {
        unsafe CHclPivotLayoutMgr* m_Native;
        IHclPivotLayoutSiteCli m_Site;

        public unsafe CHclPivotLayoutMgrProxy(CHclPivotLayoutMgr* native)
        {
            m_Native = native;
        }

        public unsafe void AddSite(IHclPivotLayoutSiteCli site)
        {
            m_Site = site;
            if (m_Native != null)
                m_Native->SetSite(site != null);
        }

        public unsafe void RemoveSite()
        {
            m_Site = null;
            if (m_Native != null)
                m_Native->SetSite(false);
        }

        /// <summary>The pivot table under the selection; null when the selection is in none.</summary>
        public unsafe CHclPivotObjProxy GetSelectedPivotObj()
        {
            CHclPivotObj* obj = m_Native != null ? m_Native->GetSelectedPivotObj() : null;
            return obj != null ? new CHclPivotObjProxy(obj) : null;
        }

        public unsafe bool IsEnableWorkSpace()
        {
            return m_Native != null && m_Native->IsEnableWorkSpace();
        }

        public unsafe void SetWorkSpace(bool enable)
        {
            if (m_Native != null)
                m_Native->SetWorkSpace(enable);
        }

        /// <summary>Starts a layout change of the given kind (PivotLayoutModify).</summary>
        public unsafe void Start(int modifyType)
        {
            if (m_Native != null)
                m_Native->Start(modifyType);
        }

        /// <summary>Ends the layout change; with update the pivot table is rebuilt now.</summary>
        public unsafe void End(bool update)
        {
            if (m_Native == null)
                return;
            m_Native->End(update);
            if (m_Site != null)
                m_Site.Update();
        }

        public unsafe void SetSrcPivotField(int field, int orgField, int area, int index)
        {
            if (m_Native != null)
                m_Native->SetSrcPivotField(field, orgField, area, index);
        }

        public unsafe void SetDstPivotField(int area, int index, int dataFunc)
        {
            if (m_Native != null)
                m_Native->SetDstPivotField(area, index, dataFunc);
        }

        /// <summary>Takes the field out of the area it is in (it stays in the field list).</summary>
        public unsafe void ClearFieldAxis(int field)
        {
            if (m_Native == null)
                return;
            m_Native->ClearFieldAxis(field);
            if (m_Site != null)
                m_Site.Update();
        }

        public unsafe void UpdatePivotRange()
        {
            if (m_Native != null)
                m_Native->UpdatePivotRange();
        }

        /// <summary>Where the selected pivot item is: its area, line kind, data function and page.</summary>
        public unsafe void GetCurrentItemInfo(ref int areaType, ref int lineType, ref int dataFunc, ref int page)
        {
            if (m_Native == null)
                return;
            int a = areaType, l = lineType, d = dataFunc, p = page;
            m_Native->GetCurrentItemInfo(&a, &l, &d, &p);
            areaType = a;
            lineType = l;
            dataFunc = d;
            page = p;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            m_Site = null;
            m_Native = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
