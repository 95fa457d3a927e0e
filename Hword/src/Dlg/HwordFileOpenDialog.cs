/*
 * Explorer-style open-file dialog whose Open button can offer a drop-down with three choices:
 * open, open read-only and open as a copy.
 */
using System;
using System.Text;

using AlbeNia;
using HwordAppModule;

namespace Hword.Dlg
{
	public sealed class HwordFileOpenDialog : ExplorerStyleFileDlg, IDisposable
	{
		private bool disposed = false;

		public HwordFileOpenDialog()
			: base(DIALOG_TYPE.openFileDlg, HwordApp.Framework)
		{
		}

		private enum Ctrl
		{
			Open = 1,
		};

		private enum Item
		{
			Open = 1,
			ReadOnly = 2,
			AsCopy = 3,
		};

		/// <summary>
		/// Enables the drop-down and then adds the three choices as items 1 to 3 under control 1;
		/// it always reports true.
		/// </summary>
		public bool EnableOpenOption()
		{
			EnableOpenDropDown();
			AddControlItem((uint)Ctrl.Open, (uint)Item.Open, HwordApp.StringManager.GetString("IDS_ExplorerFileDlgOpen"));
			AddControlItem((uint)Ctrl.Open, (uint)Item.ReadOnly, HwordApp.StringManager.GetString("IDS_ExplorerFileDlgReadonly"));
			AddControlItem((uint)Ctrl.Open, (uint)Item.AsCopy, HwordApp.StringManager.GetString("IDS_ExplorerFileDlgCopyOpen"));

			return true;
		}

		/// <summary>
		/// The flag stops a second call from disposing the base twice.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			base.Dispose(disposing);

			disposed = true;
		}
	}
}
