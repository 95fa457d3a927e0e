using Talretec.Controls;
using Talretec.Frame.Loader;

namespace Hcl.Widgets
{
    /// <summary>
    /// Builds a PivotList from a "PivotList" layout node, with every List attribute.
    /// </summary>
    public class PivotListLoader : ListLoader
    {
        public PivotListLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine) { }

        protected override Talretec.Controls.Widgets.List Create(DataSource ds)
        {
            return new PivotList(this.FrameEngine.ControlEngine, ds);
        }
    }
}
