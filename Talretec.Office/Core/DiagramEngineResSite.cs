using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The resource site of the diagram engine: the app passes it to SiteCreator, which keeps it in the
    /// native site the engine reads its resources (strings, images, paths of the app's control
    /// engine) from.
    /// </summary>
    public class DiagramEngineResSite : BrineVo.IDiagramEngineResSiteCli
    {
        public DiagramEngineResSite(Engine engine)
        {
            Engine = engine;
        }

        protected Engine Engine { get; private set; }
    }
}
