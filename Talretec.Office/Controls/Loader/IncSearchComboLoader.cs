using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Controls.Widgets;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// Builds an IncSearchCombo from an &lt;IncSearchCombo&gt; node, with the attributes of a
    /// Combo node.
    /// </summary>
    public class IncSearchComboLoader : ComboLoader
    {
        /// <summary>
        /// The element name the loader is registered for.
        /// </summary>
        public const string NodeName = "IncSearchCombo";

        public IncSearchComboLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        protected override Combo CreateCombo(Engine engine, DataSource dataSource)
        {
            return new IncSearchCombo(engine, dataSource);
        }
    }
}
