using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Office.Controls.Widgets;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// Builds a FontNameCombo from a &lt;FontNameCombo&gt; node (the attributes of an
    /// IncSearchCombo node).
    /// </summary>
    public class FontNameComboLoader : IncSearchComboLoader
    {
        /// <summary>
        /// The element name the loader is registered for.
        /// </summary>
        public new const string NodeName = "FontNameCombo";

        public FontNameComboLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        protected override Combo CreateCombo(Engine engine, DataSource dataSource)
        {
            return new FontNameCombo(engine, dataSource);
        }
    }
}
