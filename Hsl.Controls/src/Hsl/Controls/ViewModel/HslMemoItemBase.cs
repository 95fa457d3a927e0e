using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// Base for memo tree items: change notification plus a dispose guard that derived classes
    /// extend by overriding Dispose(bool).
    /// </summary>
    public class HslMemoItemBase:IDisposable, INotifyPropertyChanged
    {
        private bool disposed = false;

        public HslMemoItemBase()
        {

        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (disposed) return;


            disposed = true;
        }

         #region INotifyPropertyChanged
        /// <summary>
        /// 添加属性接口实现
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first, so a listener removed between the check and the call
            // cannot lead to a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        #endregion

    }
}
