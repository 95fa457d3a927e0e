// Stand-in for the shared native drawing libraries that the spreadsheet engine (HclEngine) hands
// to HclAppModule by pointer: the resource sites of the shape, UI, editor, table, chart and
// diagram engines and the colour scheme and map of a document. They are opaque here.
namespace Talretec.Shape
{
    public struct IShapeEngineResSite { public int unused; }
    public struct ColorScheme { public int unused; }
    public struct ColorMap { public int unused; }
    namespace UI { public struct IUIEngineResSite { public int unused; } }
    namespace Editor { public struct IEditorResSite { public int unused; } }
    namespace Table { public struct ITableResSite { public int unused; } }
    namespace Chart { public struct IChartResSite { public int unused; } }
    namespace Diagram { public struct IDiagramEngineResSite { public int unused; } }
}
