/*
 * Supplies a do-nothing filter that update code can use as is or subclass. Each virtual member
 * returns a neutral answer (Not_Set, false, or no work). The two list getters each create one
 * empty dummy list on first call and cache it in a field, so repeated calls on one instance return
 * the same object. The nested dummy classes satisfy the abstract list bases with a zero delta
 * range and a WriteUpdateVersion that does nothing.
 */
using EvriLor.Update.UpdateControl.Protocol;

namespace EvriLor.Update.UpdateControl.Filter
{
    class FilterInterface
    {
        ProductListDummy m_dummy = null;
        ExternalPackageListDummy m_external_dummy = null;

        public FilterInterface()
        {
        }

        public virtual UpdateServerResult Prepare(ProtocolBase protocol)
        {
            return UpdateServerResult.Not_Set;
        }

        public virtual ProductListBase GetProductList()
        {
            if (m_dummy == null)
            {
                m_dummy = new ProductListDummy();
            }
            return m_dummy;
        }

        public virtual ExternalPackageListBase GetPackageList()
        {
            if (m_external_dummy == null)
            {
                m_external_dummy = new ExternalPackageListDummy();
            }
            return m_external_dummy;
        }

        public virtual bool IsSameVersion(ProtocolBase protocol)
        {
            return false;
        }

        public virtual void ExceptItem(object removeSelect, bool except)
        {
            return;
        }
       
        public virtual bool GetSelfUpdate()
        {
            return false;
        }

        public virtual bool GetOnlySelfUpdate()
        {
            return false;
        }

        /// <summary>
        /// Empty product list whose possible delta range is 0 to 0 and which writes nothing.
        /// </summary>
        private class ProductListDummy : ProductListBase
        {
            public override int GetPossibleBeginDelta()
            {
                return 0;
            }

            public override int GetPossibleEndDelta()
            {
                return 0;
            }

            public override void WriteUpdateVersion()
            {
                return;
            }
        }

        private class ExternalPackageListDummy : ExternalPackageListBase
        {
            public override void WriteUpdateVersion()
            {
                return;
            }
        }
    }
}
