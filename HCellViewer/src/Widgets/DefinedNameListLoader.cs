using Talretec.Controls;
using Talretec.Frame.Loader;

namespace Hcl.Widgets
{
    /// <summary>
    /// Builds a DefinedNameList from a "DefinedNameList" layout node, with every List attribute.
    /// </summary>
    public class DefinedNameListLoader : ListLoader
    {
        public DefinedNameListLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine) { }

        protected override Talretec.Controls.Widgets.List Create(DataSource ds)
        {
            return new DefinedNameList(this.FrameEngine.ControlEngine, ds);
        }
    }
}
