// Stand-in for the shared native drawing libraries that the presentation engine (HslEngine) hands
// to HslAppModule by pointer: the resource sites of the shape, UI, editor, table, chart and
// diagram engines, images, colour effects, type records and memory blocks. They are opaque here.
using System.Runtime.InteropServices;

namespace Talretec.Shape
{
    public struct IShapeEngineResSite { public int unused; }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ColorEffect { }
    namespace Render { [StructLayout(LayoutKind.Sequential, Size = 36)] public struct Image { } }
    namespace UI { public struct IUIEngineResSite { public int unused; } }
    namespace Editor { public struct IEditorResSite { public int unused; } }
    namespace Table { public struct ITableResSite { public int unused; } }
    namespace Chart { public struct IChartResSite { public int unused; } }
    namespace Diagram { public struct IDiagramEngineResSite { public int unused; } }
}

namespace Talretec.Type
{
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct TypeInfoRecord { }
    public struct NativeRecordA { public int unused; }
    public struct NativeRecordB { public int unused; }
    public struct TypeSlot { public int unused; }
}

namespace Talretec.Memory
{
    public struct ImageBufferList
    {
        public int unused;
        public struct ImageBufferEntry { public int image; }
    }
    public struct MemoryBlock { public int unused; }
    public struct NativeCell { public int unused; }
}

namespace TalretecFrameAutomation
{
    public struct IFrameAutomationSite { public int unused; }
}
