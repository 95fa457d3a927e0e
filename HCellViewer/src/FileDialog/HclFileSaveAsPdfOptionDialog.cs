using HclAppModule;
using Talretec.Controls;

namespace Hcl.FileDialog
{
    /// <summary>
    /// The PDF options of the save dialog: which part of the workbook goes into the PDF.
    /// </summary>
    public sealed class HclFileSaveAsPdfOptionDialog : HclParameterSetDlg
    {
        public HclFileSaveAsPdfOptionDialog(Engine engine, HclMarker marker)
            : base(engine, "hcell_save_pdf_option_dlg.xml")
        {
            this.Marker = marker;
        }
    }
}
