// Stand-in for the shared native drawing libraries that the presentation engine (HslEngine) hands
// to HslAppModule by pointer: images, colour effects, type records and memory blocks (the resource
// sites of the shape, UI, editor, table, chart and diagram engines are TalretecOfficeUtil's). They
// are opaque here.
using System.Runtime.InteropServices;

namespace Talretec.Shape
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ColorEffect { }
    namespace Render { [StructLayout(LayoutKind.Sequential, Size = 36)] public struct Image { } }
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
