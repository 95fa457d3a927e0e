/*
 * Provides a single lazily created HwordFramework that implements IHwordFrameworkSiteProxy and
 * lets callers change the starting folder of the file-open dialog.
 */
using System;
using System.IO;
using System.Windows;
using Talretec.Frame;
using Talretec.Controls;
using Talretec.Office.Controls.Manager;

using HwordAppModule;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Office;
using Microsoft.Win32;

namespace Hword
{
    public class HwordFramework : HwordAppModule.IHwordFrameworkSiteProxy
    {
        #region Singleton

        private static HwordFramework s_Instance;

        private HwordFramework()
        {
        }

        public static HwordFramework Instance
        {
            get
            {
                // The instance is created on first access and reused after that.
                if (s_Instance == null)
                {
                    s_Instance = new HwordFramework();
                }
                return s_Instance;
            }
        }

        #endregion Singleton

        #region HwordFramework

        public void ChangeFileOpenDirectory(string path)
        {
            // A path that names no existing directory, null included, is ignored and leaves the
            // open folder unchanged.
            if (Directory.Exists(path))
            {
                HwordFileDialogManager.Instance.SetFolderPath(HwordFileDialogManager.Type.FileOpen, path);
            }
        }

        #endregion HwordFramework
    }
}
