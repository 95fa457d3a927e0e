/*
 * Maps named calls onto a Password widget and the WPF PasswordBox behind it. They cover getting
 * and setting the text, a maximum length, selection, read-only mode, and an extended-style value
 * that is kept only in this helper. Handled calls return true, and the rest go to
 * WidgetHelper.Invoke.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using BriraTor;


using Color = System.Windows.Media.Color;

namespace Hwp.XControl
{
    public class PasswordHelper : WidgetHelper
    {
        private Password m_Edit;
        /// <summary>
        /// Starts with no bits set. Nothing in this class reads it except to report it back.
        /// </summary>
        private int m_ExtendedStyle;

        public PasswordHelper(Password edit) : base(edit)
        {
            m_Edit = edit;
            m_ExtendedStyle = 0;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, 4, 6);
            }
            else if (method == "SetWindowText")
            {
                // The text is assigned exactly as received.
                string maskedCaption = args.GetString(1);
                m_Edit.Text = maskedCaption;
            }
            else if (method == "GetWindowText")
            {
                result.SetString(1, m_Edit.Text);
            }
            else if (method == "SetLimitText")
            {
                (m_Edit.GetNativeImpl() as System.Windows.Controls.PasswordBox).MaxLength = args.GetInt(1);
            }
            else if (method == "SetSel")
            {
                var passwordBoxImpl = m_Edit.GetNativeImpl() as System.Windows.Controls.PasswordBox;
                int nStart = args.GetInt(1);
                int nEnd = args.GetInt(2);
                if (nStart == -1 || nEnd == -1)
                {
                    passwordBoxImpl.SelectAll();
                }
                else
                {
                    passwordBoxImpl.SelectAll(); // not implemented
                }
            }
            else if (method == "GetSel")
            {
                // not implemented
            }
            else if (method == "SetExtendedStyle")
            {
                int nStyle = args.GetInt(1);
                // Style bits accumulate: each call ORs its bits in and none are ever cleared. For
                // example, 1 then 4 leaves 5, which is also the answer.
                m_ExtendedStyle |= nStyle;
                result.SetInt(1, 4, m_ExtendedStyle);
            }
            else if (method == "GetExtendedStyle")
            {
                result.SetInt(1, 4, m_ExtendedStyle);
            }
            else if (method == "SetReadOnly")
            {
                int nMode = args.GetInt(1);
                // Mode 0 makes the box editable and any nonzero mode makes it read-only. The
                // answer is always 1.
                m_Edit.Editable = (nMode == 0);
                result.SetInt(1, 4, 1);
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }
    }
}
