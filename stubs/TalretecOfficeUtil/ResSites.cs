// Stand-in for the sites shared by the native engines built on the office utility engine: the
// resource sites of the shared drawing libraries (shape, UI, editor, table, chart and diagram
// engines) and the frame automation site, which the app engines (HslEngine, HclEngine) hand to
// their wrappers by pointer. They are opaque here.
namespace Talretec.Shape
{
    public struct IShapeEngineResSite { public int unused; }
    namespace UI { public struct IUIEngineResSite { public int unused; } }
    namespace Editor { public struct IEditorResSite { public int unused; } }
    namespace Table { public struct ITableResSite { public int unused; } }
    namespace Chart { public struct IChartResSite { public int unused; } }
    namespace Diagram { public struct IDiagramEngineResSite { public int unused; } }
}

namespace TalretecFrameAutomation
{
    public struct IFrameAutomationSite { public int unused; }
}
