/*
 * Turns a shell drop handle into a list of dropped file paths. It asks the shell for the count
 * first, then reads each path in turn, and releases the handle once all paths are read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace HwordAppModule
{
    /// <summary>
    /// Reads the file paths of a shell drop handle (WM_DROPFILES) and releases the handle.
    /// </summary>
    internal static class DropFiles
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern uint DragQueryFile(IntPtr hDrop, uint iFile, StringBuilder lpszFile, uint cch);

        [DllImport("shell32.dll")]
        private static extern void DragFinish(IntPtr hDrop);

        public static List<string> Query(IntPtr hDrop)
        {
            List<string> paths = new List<string>();
            // A null handle yields an empty list, and DragFinish is not called for it.
            if (hDrop == IntPtr.Zero)
                return paths;
            // Passing index 0xFFFFFFFF makes DragQueryFile return the number of dropped files
            // instead of copying a path.
            uint count = DragQueryFile(hDrop, 0xFFFFFFFF, null, 0);
            for (uint i = 0; i < count; i++)
            {
                // The buffer holds 260 characters plus the terminator; an entry for which
                // DragQueryFile returns 0 is skipped.
                StringBuilder path = new StringBuilder(260 + 1);
                if (DragQueryFile(hDrop, i, path, (uint)path.Capacity) > 0)
                    paths.Add(path.ToString());
            }
            // DragFinish frees the handle, so hDrop must not be used after Query returns.
            DragFinish(hDrop);
            return paths;
        }
    }
}
