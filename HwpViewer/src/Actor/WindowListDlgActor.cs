/*
 * Shows a modal WindowListDlg built on the control engine and disposes it once ShowDialog returns.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hwp.Actor
{
	class WindowListDlgActor : HwpFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			WindowListDlg dlgWindowList = new WindowListDlg(HwpApp.ControlEngine);

			dlgWindowList.ShowDialog();
			
			dlgWindowList.Dispose();

			return true;
		}
	}
}
