using Talretec.Controls;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Controls.Widgets;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// Builds the office clipboard list from a &lt;Clipboard&gt; node (the attributes of a List
    /// node).
    /// </summary>
    public class ClipboardLoader : ListLoader
    {
        /// <summary>
        /// The element name the loader is registered for.
        /// </summary>
        public const string NodeName = "Clipboard";

        public ClipboardLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        protected override Talretec.Controls.Widgets.List Create(DataSource ds)
        {
            return new Clipboard(this.FrameEngine.ControlEngine, ds);
        }
    }
}
