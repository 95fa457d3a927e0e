using System;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Base of the widgets whose value the user commits (edits, combos, lists, spins, sliders):
    /// a commit runs the widget's command, then raises BindCommanding and Commanding.
    /// </summary>
    public abstract class CommandingWidget : Widget, ITalretecCommanding
    {
        private EventHandler commanding;
        private EventHandler bindCommanding;
        private bool disposed;

        protected CommandingWidget(Engine engine)
            : base(engine)
        {
        }

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public event EventHandler BindCommanding
        {
            add { this.bindCommanding += value; }
            remove { this.bindCommanding -= value; }
        }

        object ITalretecCommanding.BindTag { get; set; }

        /// <summary>
        /// The user committed a value: runs the command, then raises BindCommanding and Commanding.
        /// </summary>
        protected void OnCommanding()
        {
            RunCommand();
            if (this.bindCommanding != null) this.bindCommanding(this, EventArgs.Empty);
            if (this.commanding != null) this.commanding(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                this.commanding = null;
                this.bindCommanding = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
