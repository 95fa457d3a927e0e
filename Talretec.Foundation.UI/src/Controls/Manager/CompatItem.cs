/*
 * Holds one entry's option name, dialog id, message text, style and untyped argument, all filled
 * by the constructor. Dispose clears the four reference properties once and leaves Style as it is.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
    public class CompatItem : IDisposable
    {
		#region Member Variable's
		private bool disposed;
		#endregion

		#region Properties
		public string Option
		{
			get;
			set;
		}

		public string DlgId
		{
			get;
			set;
		}

		public string Msg
		{
			get;
			set;
		}

		public CompatStyle Style
		{
			get;
			set;
		}

		public object Args
		{
			get;
			set;
		}
		#endregion

		#region Constructor
		public CompatItem(string option, string dlgId, string msg, CompatStyle style, object args)
        {
			Option = option;
			DlgId = dlgId;
			Msg = msg; 
			Style = style;
			Args = args;
        }
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// This overload is private and there is no finalizer, so it is only reached through
		/// Dispose() with disposing true.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// Free any other managed objects here.
				Option = null;
				DlgId = null;
				Msg = null;
				Args = null;
			}

			disposed = true;
		}
		#endregion
	}
}
