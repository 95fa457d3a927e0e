/*
 * Tracks, for one frame window, the current option name and a list of widgets without duplicates.
 * It raises PropertyChanged whenever the option name is set. Dispose drops all event subscribers
 * and nulls the list. After that, AddCompat and RemoveCompat do nothing until the CompatList
 * getter creates a fresh empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Base.Type;
using System.Windows.Documents;
using System.ComponentModel;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
	public class CompatWindow : INotifyPropertyChanged, IDisposable
	{
        #region Member Variable's
        /// <summary>
        /// The constructor always overwrites this default with its optionName argument.
        /// </summary>
        private string currentOptionName = "ms";
		private List<Widget> compatList;
		private bool disposed;
		#endregion

		#region Property's
		public FrameWindow Frame
		{
			get;
			set;
		}

		public string CurrentOptionName
		{
			get
			{
				return currentOptionName;
			}
			set
			{
				currentOptionName = value;
				OnNotifyPropertyChanged("CurrentOptionName");
			}
		}

		public List<Widget> CompatList
		{
			get
			{
				// The constructor already creates the list, so this lazy branch only runs after
				// Dispose has nulled the field.
				if (compatList == null)
					compatList = new List<Widget>();
				return compatList;
			}
		}
		#endregion

		#region Constructor
		public CompatWindow(FrameWindow frame, string optionName)
            : base()
		{
			this.Frame = frame;
			// Setting through the property raises PropertyChanged, but no handler can be attached
			// yet, so nobody receives this first notification.
			CurrentOptionName = optionName;
			compatList = new List<Widget>();
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// Free any other managed objects here.
				UnregisterEvent();
				Frame = null;
				currentOptionName = null;
				compatList = null;
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{
			// Assigning null to the field-like event removes every subscriber at once.
			PropertyChanged = null;
		}

		#endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region OnNotifyPropertyChanged
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            // The setter passes the property name, so setting CurrentOptionName to null does not
            // trip this assertion.
            Debug.AssertThrow(null != propertyName, ErrorCode.NullArgument);

            if (null != PropertyChanged)
            {
                // The frame, not this object, is passed as the sender. After Dispose, Frame is
                // null.
                PropertyChanged(this.Frame, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

		#region CompatList Handling
		/// <summary>
		/// Add Compat
		/// </summary>
		/// <param name="widget"></param>
		public void AddCompat(Widget widget)
		{
			// Contains uses Widget's default equality, so adding the same widget twice keeps one
			// entry.
			if (this.compatList == null || this.compatList.Contains(widget))
				return;

			this.compatList.Add(widget);
		}

		/// <summary>
		/// Remove Compat
		/// </summary>
		/// <param name="widget"></param>
		public void RemoveCompat(Widget widget)
		{
			if (this.compatList != null)
				this.compatList.Remove(widget);
		}
		#endregion

	}
}
