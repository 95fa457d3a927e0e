/*
 * Asks for one name for a DialogSetting entry, in either add or rename mode. The wrapper's
 * SettingName is copied into the edit box when the page initializes and is refreshed from the box
 * when OK is pressed. Callers therefore set it before showing the dialog and read it after an
 * accepted result. OK stays disabled while the box is empty, and OnOk also refuses a name that
 * DialogSetting.Find already locates.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    /// <summary>
    /// 사용자 양식 이름 설정 대화 상자.
    /// <para>hwp_dialog_setting_edit_dlg.xml</para>
    /// <seealso cref="Talretec.Controls.Widgets.Edit"/>
    /// </summary>
    internal sealed class DialogSettingEditDlg2_CommonPage : DialogPage
    {
        /// <summary>
        /// Fixed at construction; it only picks the title text.
        /// </summary>
        private bool m_Add = false;
		private AbstractControl m_Edit = null;
		
        /// <summary>
        /// DialogSetting.
        /// </summary>
        public DialogSetting DialogSetting
        {
            private get; set;
        }

        public string SettingName
        {
            get; set;
        }

        public DialogSettingEditDlg2_CommonPage(bool add)
        {
            m_Add = add;
            this.DialogSetting = null;
            SettingName = "";
        }

        protected override void OnInitControls(ControlEventManager eventManager)
        {
            base.OnInitControls(eventManager);
			
			m_Edit = AbstractControlGroup.Get("IDC_EDIT_DIALOG_SETTING_NAME");			
			eventManager.AddUpdateUI(m_Edit, null);
        }

        protected override void OnInitPage()
        {
            base.OnInitPage();

            Owner.SetTitle(Resource.GetString(m_Add ? "IDS_DIALOG_SETTING_TITLE_ADD" : "IDS_DIALOG_SETTING_TITLE_EDIT"));
            // MaxLength is set to 256 before the initial name is placed in the box.
            m_Edit.MaxLength = 256;
            m_Edit.Text = SettingName;
        }

        protected override void OnDispose()
        {
            // Drops references on dispose so the page no longer holds the shared DialogSetting.
            this.DialogSetting = null;
            SettingName = null;
            m_Edit = null;

            base.OnDispose();
        }

        protected override void OnUpdateUI(string tag)
        {
            base.OnUpdateUI(tag);

			string text = m_Edit.CurrentText;
			// Reads CurrentText on each update, so OK is enabled only while the box holds at least
			// one character.
			AbstractControlGroup.Get("IDOK").IsEnabled = (text != null && text.Length > 0);
        }

        public override bool OnOk()
        {
            string msg = null;

			SettingName = m_Edit.Text;
            // Emptiness is checked first; the duplicate test runs only for a non-empty name.
            if (SettingName == null || SettingName.Length == 0)
            {
                msg = Resource.GetString("IDS_DIALOG_SETTING_ERR_NO_NAME");
            }
            else if (this.DialogSetting.Find(SettingName) >= 0)
            {
                msg = Resource.GetString("IDS_DIALOG_SETTING_ERR_EXIST_NAME");
            }

            if (msg != null)
            {
                string title = Resource.GetString("IDS_DIALOG_SETTING");
                int type = Framework.MB_OK | Framework.MB_ICONWARNING;
                Engine.Framework.ShowMessageBox(msg, title, type);
                // Returning false after the warning keeps the dialog open so the user can correct
                // the name.
                return false;
            }

            return base.OnOk();
        }
    }

    internal sealed class DialogSettingEditDlg2 : Dialog
    {
        /// <summary>
        /// The add flag goes straight to the page, where it selects the title.
        /// </summary>
        public DialogSettingEditDlg2(Engine engine, bool add) : base(engine, "hwp_dialog_setting_edit_dlg.xml", new DialogSettingEditDlg2_CommonPage(add))
        {
        }

        public DialogSetting DialogSetting
        {
            set
            {
                (this.Page as DialogSettingEditDlg2_CommonPage).DialogSetting = value;
            }
        }

        /// <summary>
        /// Forwards to the page in both directions; DialogSettingDlg2 sets it before ShowDialog and
        /// reads it after a true result.
        /// </summary>
        public string SettingName
        {
            get
            {
                return (this.Page as DialogSettingEditDlg2_CommonPage).SettingName;
            }
            set
            {
                (this.Page as DialogSettingEditDlg2_CommonPage).SettingName = value;
            }
        }
    }
}
