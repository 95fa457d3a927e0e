using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A button in a dialog's button row (OK, Cancel...). The default one answers the Enter key.
    /// </summary>
    public class DialogButton : Button
    {
        public DialogButton(Engine engine)
            : base(engine)
        {
        }

        public bool IsDefault { get; set; }

        /// <summary>
        /// Does what a click does: runs the command and raises Commanding.
        /// </summary>
        public void OccurCommanding()
        {
            if (this.IsEnabled)
            {
                OnClick();
            }
        }
    }
}
