/*
 * Exposes a DocumentSpaceImpl as a View, so any FrameworkElement can be shown in it through the
 * View property. GetImpl creates the impl on first use, and the impl is disposed with this object,
 * which removes its size handler. Find always returns null and Update does nothing, so the hosted
 * element is not searched or updated through this view.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using System.Windows.Threading;

namespace Talretec.Controls.Views {
    internal sealed class DocumentSpace : View {
        private DocumentSpaceImpl impl = null;
        private FrameworkElement view = null;
        private bool disposed = false;

        #region Properties

        public FrameworkElement View {
            get {
                return view;
            }
            set {
                // Assigning creates the impl if needed and makes the element its content, where it
                // stays hidden while the space is under 50 in either dimension.
                view = value;
                this.GetImpl().Content = this.view;
            }
        }

        #endregion

        #region CTOR

        public DocumentSpace(Engine engine)
            : base(engine) {
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing) {
            if (disposed == true) {
                return;
            }
            if (disposing == true) {
                this.UnregisterEvent();

                // Only the reference to the hosted element is dropped, and the element itself is
                // not disposed here.
                this.view = null;
                if (this.impl != null) {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Event

        private void UnregisterEvent() {
        }

        #endregion

        #region find

        public override ITalretecView Find(string id, bool descendant) {
            return null;
        }

        #endregion

        #region public method

        public override void Update(int flag) {
        }

        #endregion

        #region override


        public override FrameworkElement GetNativeImpl() {
            return this.GetImpl();
        }

        #endregion

        #region Private method

        private ContentControl GetImpl() {
            if (this.impl == null) {
                this.impl = new DocumentSpaceImpl();
            }
            return this.impl;
        }

        #endregion
    }

}
