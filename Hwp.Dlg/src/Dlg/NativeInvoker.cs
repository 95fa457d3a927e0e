using BriraTor;

using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// Calls the native code of one dialog by method name, through the dialog's XControl
    /// implementation, and reads the usual answers (item 1 of the result set).
    /// </summary>
    public sealed class NativeInvoker : Native
    {
        private const int ResultItem = 1;

        private Dialog m_Dialog;
        private HwpPaperList m_PaperList;

        public NativeInvoker(Dialog dialog)
        {
            m_Dialog = dialog;
        }

        /// <summary>
        /// The engine's paper list, which the paper dialogs show and edit.
        /// </summary>
        public HwpPaperList IHwpPaperList
        {
            get
            {
                if (m_PaperList == null)
                    m_PaperList = new HwpPaperList(this);
                return m_PaperList;
            }
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (m_Dialog == null)
                return false;
            return m_Dialog.InvokeNative(method, args, result);
        }

        /// <summary>
        /// The integer the method answers, -1 when it did not answer.
        /// </summary>
        public int Invoke_int(string method, TalretecParameterSet args = null, TalretecParameterSet result = null)
        {
            using (TalretecParameterSet own = new TalretecParameterSet((int)DialogParameter.RESULT_SET))
            {
                TalretecParameterSet res = result ?? own;
                if (!Invoke(method, ref args, ref res) || !res.ItemExist(ResultItem))
                    return -1;
                return res.GetInt(ResultItem);
            }
        }

        /// <summary>
        /// The string the method answers, null when it did not answer.
        /// </summary>
        public string Invoke_string(string method, TalretecParameterSet args = null, TalretecParameterSet result = null)
        {
            using (TalretecParameterSet own = new TalretecParameterSet((int)DialogParameter.RESULT_SET))
            {
                TalretecParameterSet res = result ?? own;
                if (!Invoke(method, ref args, ref res) || !res.ItemExist(ResultItem))
                    return null;
                return res.GetString(ResultItem);
            }
        }

        internal void Detach()
        {
            m_Dialog = null;
        }
    }
}
