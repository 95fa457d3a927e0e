/*
 * A plain holder of public fields with no behavior: a flag, strings, integers and a window handle
 * that callers fill and read directly. Each field starts at its type's default value.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Talretec.Controls.Views;
using Microsoft.Win32;
using BriraTor;
using System.Data.Common;

namespace Hwp.XControl
{
    internal class FileDialogInfo
    {
        public bool openFileDialog;
        public string defExt;
        public string fileName;
        public int flags;
        public string filter;
        public IntPtr parentWnd;
        public bool addAllFilter;
        public string ofn_Title;
        public string ofn_InitialDir;
        public string ofn_File;
        public int ofn_FilterIndex;
    }
}
