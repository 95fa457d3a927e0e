/*
 * Wraps a Talretec List as a printer list whose behaviour lives in a PrinterListHelper, and
 * forwards the helper's and the list's user events to an XControlDialogImpl as named Invoke calls.
 * Create builds the control, but Init(impl) must then be called to hook events and build the
 * helper; the public query and setup methods delegate to that helper and need it in place. Dispose
 * unhooks every handler before disposing the helper.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using BriraTor;
using Talretec.Office.Dlg;
using System.Windows;
using BrineVo;
using Talretec.Controls;
using System.Windows.Input;

namespace Hwp.XControl
{
	public sealed class XPrinterList : Talretec.Controls.Widgets.List
	{
		private global::XControl.XControlDialogImpl m_XControlImpl;
		private PrinterListHelper m_PrinterListHelper;

		private XPrinterList(Talretec.Controls.Engine Engine, Talretec.Controls.DataSource source = null)
			:base(Engine, source)
		{
		}

		public static XPrinterList Create(Talretec.Controls.Engine engine, Talretec.Controls.DataSource source = null)
		{
			var l = new XPrinterList(engine, source);
            l.Init();
            return l;
		}

		protected override void Init()
		{
			base.Init();
		}

		public void Init(global::XControl.XControlDialogImpl impl)
		{
			var l = this as List;
			l.ItemDoubleClick += new MouseButtonEventHandler(OnItemDoubleClick);

			m_PrinterListHelper = new PrinterListHelper(ref l);
			// Each subscription made here is undone in Dispose.
			m_PrinterListHelper.PrintCommand += OnPrint;
			m_PrinterListHelper.PrintSetting += OnPrinterSetting;
			m_PrinterListHelper.SelectedPrinter.StatusChanged += OnPrinterStatusChanged;

			m_XControlImpl = impl;

			ExecuteContextMenu += OnPopupContextMenu;
		}

		#region IDisposable Support

		protected override void Dispose(bool disposing)
		{
			// Removing a newly created delegate works because delegate equality compares target
			// and method; the null check below lets Dispose run even if Init(impl) never did.
			ItemDoubleClick -= new MouseButtonEventHandler(OnItemDoubleClick);
			ExecuteContextMenu -= OnPopupContextMenu;

			if (m_PrinterListHelper != null)
			{
				m_PrinterListHelper.PrintCommand -= OnPrint;
				m_PrinterListHelper.PrintSetting -= OnPrinterSetting;
				m_PrinterListHelper.SelectedPrinter.StatusChanged -= OnPrinterStatusChanged;
				m_PrinterListHelper.Dispose();
				m_PrinterListHelper = null;
			}

			base.Dispose(disposing);
		}

		#endregion



		public string GetNativePrinterName()
		{
			return m_PrinterListHelper.GetPrinterNameFromSelectedIndex(true);
		}

		public int GetPrinterType(int index)
		{
			return (int)m_PrinterListHelper.GetPrinterType(index);
		}

		public string GetPrinterStatusMessage(int index)
		{
			return m_PrinterListHelper.GetPrinterStatusMessage(index);
		}

		public void InsertPrinterToTail(string name, int imageType)
		{
			m_PrinterListHelper.InsertPrinterToTail(name, (PrinterImage)imageType);
		}

		public void SetDMDefaultSource(int target, int defaultSource, int old)
		{
			m_PrinterListHelper.SetDMDefaultSource(target, defaultSource, old);
		}

		public void GetDefaultSourceParameter(ref int virtualIndex, ref int defaultSource, bool isVirtual, int index)
		{
			m_PrinterListHelper.GetDefaultSourceParameter(ref virtualIndex, ref defaultSource, isVirtual, index);
		}

		public bool IsHaveVirtualPrinter(int index)
		{
			return m_PrinterListHelper.IsHaveVirtualPrinter(index);
		}

		#region event

		private void OnItemDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// When the helper reports it handled the double-click, no selection event is sent to
			// the dialog.
			if (m_PrinterListHelper.OnItemDoubleClick())
			{
				return;
			}

			// Id identifies this control to the dialog; args and result are null because these
			// events carry no data.
			m_XControlImpl.Invoke(Id, "EventListPrinterSelected", null, null);
		}

		private void OnPopupContextMenu(object sender, EventArgs e)
		{
			m_PrinterListHelper.OnContextMenu();
		}

		/// <summary>
		/// Sends the same EventListPrinterSelected event as an unhandled double-click.
		/// </summary>
		private void OnPrint(object sender, EventArgs e)
		{
			m_XControlImpl.Invoke(Id, "EventListPrinterSelected", null, null);
		}

		private void OnPrinterSetting(object sender, RoutedEventArgs e)
		{
			m_XControlImpl.Invoke(Id, "EventListPrinterSetting", null, null);
		}

		private void OnPrinterStatusChanged(object sender, EventArgs e)
		{
			m_XControlImpl.Invoke(Id, "EventListPrinterStatusChanged", null, null);
		}
		#endregion
	}
}
