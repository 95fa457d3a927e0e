using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Asks for a document password: the read password to open it (OpenMode) or the write
    /// password. Style 1 (PARA_STYLE_ID) asks for the password twice and accepts only equal
    /// entries. The password goes back in PARA_RESULT_ID.
    /// </summary>
    public class ConfirmRWPasswordDlg : WarningDlg
    {
        /// <summary>
        /// Style value that asks for the password a second time.
        /// </summary>
        public const int STYLE_CONFIRM = 1;

        public ConfirmRWPasswordDlg(Engine engine)
            : base(engine, "common_confirm_rw_password_dlg.xml")
        {
            OpenMode = true;
        }

        /// <summary>
        /// True asks for the read (open) password, false for the write password.
        /// </summary>
        public bool OpenMode { get; set; }

        /// <summary>
        /// The read password entered, once the dialog closed with OK.
        /// </summary>
        public string RPassword { get; private set; }

        /// <summary>
        /// The write password entered, once the dialog closed with OK.
        /// </summary>
        public string WPassword { get; private set; }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Password password = Find("IDC_Password") as Password;
            if (password != null)
            {
                password.Text = string.Empty;
            }

            // The confirmation row is only there for style 1.
            bool isConfirm = Style == STYLE_CONFIRM;
            SetVisible(Find("IDC_ConfirmPasswordLabel"), isConfirm);
            Password confirm = Find("IDC_ConfirmPassword") as Password;
            if (confirm != null)
            {
                confirm.Text = string.Empty;
            }
            SetVisible(confirm, isConfirm);
        }

        protected override string GetMessage()
        {
            string message = base.GetMessage();
            if (string.IsNullOrEmpty(message) == false)
            {
                return message;
            }
            return Engine.StringManager.GetString(OpenMode ? "IDS_InputReadPassword" : "IDS_InputWritePassword", ContainerType.Dialog, false);
        }

        /// <summary>
        /// An empty password is refused; with confirmation both entries must match.
        /// </summary>
        protected override void OnOK()
        {
            Password password = Find("IDC_Password") as Password;
            string text = password != null ? password.Text : string.Empty;
            if (string.IsNullOrEmpty(text))
            {
                Engine.Framework.WarningMessageUsingKey("IDS_InputPassword", "");
                return;
            }

            if (Style == STYLE_CONFIRM)
            {
                Password confirm = Find("IDC_ConfirmPassword") as Password;
                if (confirm == null || confirm.Text != text)
                {
                    Engine.Framework.WarningMessageUsingKey("IDS_NOTMATCHPASSWORD", "");
                    if (confirm != null)
                    {
                        confirm.Text = string.Empty;
                        confirm.Focus();
                    }
                    return;
                }
            }

            if (OpenMode)
            {
                RPassword = text;
            }
            else
            {
                WPassword = text;
            }

            if (Set != null)
            {
                Set.SetString(PARA_RESULT_ID, text);
            }

            base.OnOK();
        }

        private static void SetVisible(ITalretecView view, bool isVisible)
        {
            if (view != null)
            {
                view.Visibility = isVisible ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            }
        }
    }
}
