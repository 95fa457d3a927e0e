// Stand-in for the gcroot cells of the native engines (the office utility engine and the app
// engines built on it): a managed site held from native memory as the GCHandle of the site, kept
// as a 32-bit value (0: none).
using System;
using System.Runtime.InteropServices;

namespace TalretecOfficeUtil
{
    public static class GcRootCell
    {
        public static int Alloc(object target) => (int)GCHandle.ToIntPtr(GCHandle.Alloc(target));

        /// <summary>Frees the handle a cell holds and empties the cell.</summary>
        public static void Free(ref int cell)
        {
            if (cell != 0) GCHandle.FromIntPtr((IntPtr)cell).Free();
            cell = 0;
        }
    }
}
