/*
 * User numbering style dialog that, after base initialization, swaps its help topic when its
 * caption is the outline-numbering title.
 */
using Talretec.Controls;
using Hwp.XControl;
namespace Hwp.Dlg
{
    sealed class UserNumberingStyleDlg : Dialog
    {
        public UserNumberingStyleDlg(Engine engine)
            : base(engine, "hwp_user_numbering_shape_dlg.xml", "UserNumberingStyleDlg")
        {
        }
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The help topic changes only when the caption equals that localized string; otherwise
            // the help set by the base class stays.
            if (this.Caption == Engine.StringManager.GetString("IDS_OUTLINENUM_USER_DEFINE", false))
            {
                this.Help = "/format/outline/outline_numbering(form).htm";
            }
        }
    }
}
