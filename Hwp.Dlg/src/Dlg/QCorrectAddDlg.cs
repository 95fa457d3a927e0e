/*
 * Builds the quick-correction add dialog from common_quick_correct_add_dlg_hwp.xml and keeps its
 * OK button enabled only while both the error and correction edits hold text. OnInitDialog looks
 * up the two edits and subscribes one handler to both InnerTextChanged and TextChanged of each;
 * that handler rechecks both lengths and enables or disables IDOK.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;
using Talretec.Controls.Native;
using System.Windows.Controls;

namespace Hwp.Dlg
{
    internal sealed class QCorrectAddDlg : Hwp.XControl.Dialog
    {
        public QCorrectAddDlg(Engine engine) : base(engine, "common_quick_correct_add_dlg_hwp.xml", "QCorrectAddDlg")
        {
        }

        public Edit errorEditCtrl { get; private set; }
        public Edit correctEditCtrl { get; private set; }    

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            errorEditCtrl = Find("IDC_EDIT_ERROR", true) as Edit;
            if (errorEditCtrl != null)
            {
                errorEditCtrl.InnerTextChanged += new TextChangedEventHandler(this.editCtrl_TextChanged);
                errorEditCtrl.TextChanged += new TextChangedEventHandler(this.editCtrl_TextChanged);
            }

           correctEditCtrl = Find("IDC_EDIT_CORRECT", true) as Edit;
            if (correctEditCtrl != null)
            {
                correctEditCtrl.InnerTextChanged += new TextChangedEventHandler(this.editCtrl_TextChanged);
                correctEditCtrl.TextChanged += new TextChangedEventHandler(this.editCtrl_TextChanged);
            }
        }

        void enableOkBtn(bool enable)
        {
            Talretec.Controls.Widgets.Button btn = this.Find("IDOK", false) as Talretec.Controls.Widgets.Button;
            btn.IsEnabled = enable;
        }

        private void editCtrl_TextChanged(object sender, TextChangedEventArgs e)
        {
            // For example, error text "teh" with an empty correction gives lengths 3 and 0, so OK
            // is disabled; typing "the" as the correction enables it. Both fields are read, so
            // both edits must have been found.
            if (errorEditCtrl.Text.Length > 0 && correctEditCtrl.Text.Length > 0)
            {
                enableOkBtn(true);
            }
            else
            {
                enableOkBtn(false);
            }
        }
    }
}
