using System;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecDialog : ITalretecView
    {
        void SetCaption(string caption);

        string GetCaption();

        /// <summary>
        /// TalretecDialogBase hooks this event to run its one-time initialization.
        /// </summary>
        event EventHandler Initialized;

        void Show();

        bool? ShowDialog();

        void Close();

        void Hide();
    }
}
