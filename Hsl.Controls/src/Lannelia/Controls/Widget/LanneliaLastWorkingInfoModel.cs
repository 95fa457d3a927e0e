/*
 * Bindable view model holding three display strings for the last-working info: a message, a slide
 * name and a date kept as text. Each setter stores the value and raises PropertyChanged with the
 * property's name, even when the value has not changed. The constructor fills the message from the
 * engine's string table and sets the other two to empty strings.
 */
using System;
using System.ComponentModel;

namespace Lannelia.Controls.Widget
{
    public class LanneliaLastWorkingInfoModel : 
        INotifyPropertyChanged,
        IDisposable
    {
        private string m_MainLastMessage;
        public string MainLastMessage
        {
            get
            {
                return m_MainLastMessage;
            }
            set
            {
                m_MainLastMessage = value;
                // The name passed here must match the property name exactly, or bindings on it
                // will not refresh.
                OnNotifyPropertyChanged("MainLastMessage");
            }
        }

        private string m_SlideName;
        public string SlideName
        {
            get
            {
                return m_SlideName;
            }
            set
            {
                m_SlideName = value;
                OnNotifyPropertyChanged("SlideName");
            }
        }

        private string m_LastWorkingDate;
        public string LastWorkingDate
        {
            get
            {
                return m_LastWorkingDate;
            }
            set
            {
                m_LastWorkingDate = value;
                OnNotifyPropertyChanged("LastWorkingDate");
            }
        }

        public LanneliaLastWorkingInfoModel()
        {
            // Requires LanneliaControlEngineSite.Instance.Engine to be set up before any instance
            // is created.
            MainLastMessage = LanneliaControlEngineSite.Instance.Engine.StringManager.GetString("IDS_LastWorkingInfoCtrl_LastReadMsg");
            // Empty rather than null, so bindings show nothing until a caller sets real values.
            SlideName = "";
            LastWorkingDate = "";
        }

        #region IDispose

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The model holds no resources; Dispose only sets the flag, and the owning control calls
        /// it when it is disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposed)
            {
                return;
            }

            disposed = true;            
        }
        #endregion

        #region 值改变通知事件

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            // When there are no subscribers, the notification is simply skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
