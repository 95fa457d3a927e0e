/*
 * Declares the insert-multiple-files dialog, built from the "InsertMultiFileDlg" layout in
 * hwp_insert_multifile_dlg.xml, with InsertColumn and SetColumnWidth removed from its permitted
 * methods.
 */
using Talretec.Controls;
using BriraTor;
using Hwp.XControl;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Interop;

namespace Hwp.Dlg
{
    internal sealed class InsertMultiFileDlg : Dialog
    {
        #region 생성자
        public InsertMultiFileDlg(Engine engine)
            : base(engine, "hwp_insert_multifile_dlg.xml", "InsertMultiFileDlg")
        {
            RemoveForbiddenMethod("InsertColumn");
            RemoveForbiddenMethod("SetColumnWidth");

        }
        #endregion
    }
}
