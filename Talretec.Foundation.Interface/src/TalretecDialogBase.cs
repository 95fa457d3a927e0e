/*
 * Binds add-in dialog logic to a host dialog. The constructor stores the add-in, the engine and
 * the owner dialog, then subscribes to the owner's Initialized event. That event runs
 * OnInitialized once and then unsubscribes. Show, ShowDialog, Close, Hide and Find all forward to
 * the owner; once Dispose has cleared the owner they do nothing or return null. Because Dispose
 * also removes the handler, a dialog disposed before it initializes never runs OnInitialized.
 */
using System;

namespace Talretec.Foundation.Interface
{
    public abstract class TalretecDialogBase : IDisposable
    {
        /// <summary>
        /// Guards Dialog_Initialized so that OnInitialized runs at most once, even if the event
        /// fires again.
        /// </summary>
        private bool isInitialized = false;
        private bool disposed = false;

        protected TalretecAddinBase AddinMain { get; private set; }

        protected ITalretecFrameEngine FrameEngine { get; private set; }

        protected ITalretecDialog OwnerDialog { get; set; }

        public TalretecDialogBase(TalretecAddinBase addinMain, ITalretecDialog owner, ITalretecFrameEngine engine)
        {
            // All three arguments are required, so the subscription below and every forwarding
            // method start with a live owner.
            if (addinMain == null || owner == null || engine == null)
            {
                throw new ArgumentNullException("TalretecDialogBase 생성 실패");
            }

            AddinMain = addinMain;
            OwnerDialog = owner;

            FrameEngine = engine;

            OwnerDialog.Initialized += this.Dialog_Initialized;
        }


        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (OwnerDialog != null)
                {
                    OwnerDialog.Initialized -= this.Dialog_Initialized;

                    OwnerDialog = null;
                }
            }

            disposed = true;
        }

        private void Dialog_Initialized(object sender, EventArgs e)
        {
            if (!isInitialized)
            {
                // Any exception from OnInitialized is swallowed. The handler still marks itself
                // initialized and unsubscribes, so a failing initializer is never retried.
                try
                {
                    OnInitialized();
                }
                catch
                {
                    //ignore
                }

                isInitialized = true;

                OwnerDialog.Initialized -= this.Dialog_Initialized;
            }
        }

        protected virtual void OnInitialized()
        {
        }

        public abstract string Id { get; }

        protected ITalretecView Find(string id)
        {
            if (OwnerDialog != null)
            {
                return OwnerDialog.Find(id, true);
            }

            return null;
        }

        public void Show()
        {
            if (OwnerDialog != null)
            {
                OwnerDialog.Show();
            }
        }

        /// <summary>
        /// Returns null once Dispose has released the owner, so callers cannot tell that case apart
        /// from a null result given by the owner dialog.
        /// </summary>
        public bool? ShowDialog()
        {
            if (OwnerDialog != null)
            {
                return OwnerDialog.ShowDialog();
            }

            return null;
        }

        public void Close()
        {
            if (OwnerDialog != null)
            {
                OwnerDialog.Close();
            }
        }

        public void Hide()
        {
            if (OwnerDialog != null)
            {
                OwnerDialog.Hide();
            }
        }
    }
}
