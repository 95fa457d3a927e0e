/*
 * Network file dialog that holds a marker object and chooses the initial file-type entry: index 1
 * for load dialogs and 0 for any other type. The constructor stores the index, and OnInit applies
 * it to the file-type combo after the base setup has run.
 */
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Util;
using BrineVo;

namespace Hcl.Dialog
{
	public class HclNetworkFileDlg : NetworkFileDlg
	{
		public HclMarker Marker { get; private set; }
		private bool disposed = false;
		
		public HclNetworkFileDlg(Engine engine, NetworkFileDlgType type, CloudServiceType serviceType, HclMarker marker)
			: base(engine, type, serviceType)
		{
			Marker = marker;
			if (type == NetworkFileDlgType.Load)
			{
				defaultFileTypeIndex = 1;
			}
			else
			{
				defaultFileTypeIndex = 0;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				Marker = null;
			}

			base.Dispose(disposing);

			disposed = true;
		}

		public override void OnInit()
		{
			base.OnInit();

			SetFileTypeComboSelectedIndex(defaultFileTypeIndex);
		}
	}
}
