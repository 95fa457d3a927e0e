/*
 * Creates a dialog from common_picture_save_option_dlg_hwp.xml under the id PictureSaveOptionDlg,
 * adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    internal sealed class PictureSaveOptionDlg : Hwp.XControl.Dialog
    {
        public PictureSaveOptionDlg(Engine engine) : base(engine, "common_picture_save_option_dlg_hwp.xml", "PictureSaveOptionDlg")
        {
        }        
    }
}
