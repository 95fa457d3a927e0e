// Stand-in for the C++ standard-library containers of the native presentation engine (HslEngine)
// that the HslAppModule wrapper walks by pointer: vectors are three pointers (first, last, end of
// storage), strings keep their capacity at +20, lists and trees start with their head node.
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct de { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ClipboardSiteVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ClipboardSiteAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct IntVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct VectorStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct VectorBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ElementVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct DesignDataVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ElementAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct DesignDataAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct StringAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StringRange { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ElementRange { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct DesignDataRange { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct ElementItem { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct _Container_base0 { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct FontHelperPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NativeMoveWrapper { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct AllocationLimit { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NodeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct NodePointer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ListHead { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct ListHeadNode { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct ListNode { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct TreeHead { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NodeStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StringNodeBlock { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct StringRefBlock { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct WideBufferBlock { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct NativeBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct StringHolder { }
    /// <summary>
    /// MSVC's 32-bit basic_string holds a 16-byte _Bxty buffer union followed by its size and its
    /// capacity. That makes it 24 bytes, and the capacity sits at +20. This stub keeps only that
    /// size and declares no members, so nothing can be read or written through fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public struct StringStorage
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct _Bxty { }
    }
}
