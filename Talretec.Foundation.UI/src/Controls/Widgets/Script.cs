using System.Windows;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A multi-line box for a script (an equation or a macro text), shown in a fixed-width font.
    /// </summary>
    public class Script : Edit
    {
        public Script(Engine engine)
            : base(engine)
        {
            this.Multiline = true;
            GetImpl().FontFamily = new FontFamily("Consolas, Courier New");
            GetImpl().AcceptsTab = true;
        }
    }
}
