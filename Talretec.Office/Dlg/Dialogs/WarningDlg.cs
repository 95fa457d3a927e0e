using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Base of the dialogs that warn and ask for an answer. The dialog set carries the title,
    /// message, help button and bell (items PARA_*); the answer goes back in PARA_RESULT_ID.
    /// </summary>
    public class WarningDlg : ParameterSetDlg
    {
        /// <summary>Answer of the dialog (string).</summary>
        public const int PARA_RESULT_ID = 0;
        /// <summary>Message shown above the answer (string).</summary>
        public const int PARA_MESSAGE_ID = 1;
        /// <summary>Style of the dialog (uint); its meaning belongs to the derived dialog.</summary>
        public const int PARA_STYLE_ID = 3;
        /// <summary>Title of the dialog (string).</summary>
        public const int PARA_DIALOG_TITLE_ID = 4;
        /// <summary>Nonzero shows the help button (uint).</summary>
        public const int PARA_SHOW_HELP_ID = 5;
        /// <summary>Nonzero sounds the warning bell when the dialog opens (uint).</summary>
        public const int PARA_STYLE_BELL = 7;

        public WarningDlg(Engine engine)
            : this(engine, "common_warning_dlg.xml")
        {
        }

        protected WarningDlg(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        /// <summary>
        /// The style item, 0 when the set has none.
        /// </summary>
        protected int Style
        {
            get { return GetUInt(PARA_STYLE_ID, 0); }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            string title = GetString(PARA_DIALOG_TITLE_ID);
            if (string.IsNullOrEmpty(title) == false)
            {
                Caption = title;
            }

            Label message = Find("IDC_Message") as Label;
            if (message != null)
            {
                string text = GetMessage();
                if (string.IsNullOrEmpty(text) == false)
                {
                    message.Caption = text;
                }
            }

            HelpVisibility = GetUInt(PARA_SHOW_HELP_ID, 0) != 0;

            if (GetUInt(PARA_STYLE_BELL, 0) != 0)
            {
                System.Media.SystemSounds.Exclamation.Play();
            }
        }

        /// <summary>
        /// The message of the set; a derived dialog gives its own when the set has none.
        /// </summary>
        protected virtual string GetMessage()
        {
            return GetString(PARA_MESSAGE_ID);
        }

        protected string GetString(int itemId)
        {
            if (Set == null || Set.ItemExist(itemId) == false)
            {
                return null;
            }
            return Set.GetString(itemId);
        }

        protected int GetUInt(int itemId, int defaultValue)
        {
            if (Set == null || Set.ItemExist(itemId) == false)
            {
                return defaultValue;
            }
            return Set.GetUInt(itemId);
        }
    }
}
