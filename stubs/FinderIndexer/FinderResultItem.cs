// Stand-in for the native result record of the document indexer: one found file or folder, its
// texts owned by the indexer until the next search.
using System;
using System.Runtime.InteropServices;

namespace FinderIndexer
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct FinderResultItem
    {
        public ushort* name;
        public ushort* size;
        public ushort* format;
        public ushort* author;
        /// <summary>The text around the keyword in a document, or the path of a name match in the total
        /// list; null in the file and folder lists.</summary>
        public ushort* tooltip;
        public ushort* path;
        public ushort* modifiedDate;
        public IntPtr hBitmap;
    }
}
