/*
 * Binds add-in logic to a host workspace item. The constructor stores the add-in, the owner frame
 * id, the engine and the owner item, then subscribes to the owner's Initialized and Updated
 * events. Initialized runs OnInitialized once and then unsubscribes, while Updated calls OnUpdated
 * on every raise. Exceptions from both hooks are swallowed. Dispose removes both handlers and
 * clears the owner, after which Find returns null.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public abstract class TalretecWorkspaceItemBase : IDisposable
    {
        private bool isInitialized = false;
        private bool disposed = false;

        public string OwnerFrameId { get; private set; }

        protected TalretecAddinBase AddinMain { get; private set; }  

        protected ITalretecFrameEngine FrameEngine { get; private set; }

        /// <summary>
        /// This is private, so subclasses reach the owner's views only through Find.
        /// </summary>
        private ITalretecWorkspaceItem OwnerWorkspaceItem { get; set; }

        public TalretecWorkspaceItemBase(TalretecAddinBase addinMain, string ownerFrameId, ITalretecWorkspaceItem owner, ITalretecFrameEngine engine)
        {
            // ownerFrameId is not checked and may be null; the other three arguments are required.
            if (addinMain == null || owner == null || engine == null)
            {
                throw new ArgumentNullException("TalretecWorkspaceItemBase 생성 실패");
            }

            AddinMain = addinMain;
            OwnerFrameId = ownerFrameId;
            OwnerWorkspaceItem = owner;
            FrameEngine = engine;

            OwnerWorkspaceItem.Initialized += this.OwnerWorkspaceItem_Initialized;
            OwnerWorkspaceItem.Updated += this.OwnerWorkspaceItem_Updated;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second call returns at once because of the disposed flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (OwnerWorkspaceItem != null)
                {
                    OwnerWorkspaceItem.Initialized -= this.OwnerWorkspaceItem_Initialized;
                    OwnerWorkspaceItem.Updated -= this.OwnerWorkspaceItem_Updated;

                    OwnerWorkspaceItem = null;
                }
            }

            disposed = true;
        }

        private void OwnerWorkspaceItem_Initialized(object sender, EventArgs e)
        {
            if (!isInitialized)
            {
                try
                {
                    OnInitialized();
                }
                catch
                {
                    //ignore
                }

                isInitialized = true;

                OwnerWorkspaceItem.Initialized -= this.OwnerWorkspaceItem_Initialized;
            }
        }

        private void OwnerWorkspaceItem_Updated(object sender, EventArgs e)
        {
            // Unlike initialization, this has no guard and no unsubscribe, so an exception in one
            // update does not stop later updates.
            try
            {
                OnUpdated();
            }
            catch (Exception)
            {
                //ignore
            }
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnUpdated()
        {
        }

        public abstract string Id { get; }

        protected ITalretecView Find(string id)
        {
            if (OwnerWorkspaceItem != null)
            {
                return OwnerWorkspaceItem.Find(id, true);
            }

            return null;
        }
    }
}
