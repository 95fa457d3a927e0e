/*
 * Defines the slide show help dialog: it loads its layout from a fixed XML file and adds nothing
 * to its base dialog.
 */
using Talretec.Controls;

namespace Hsl.Dlg
{
	internal class ShowHelpDlg : ShowParameterSetDlg
	{
		public enum SetId
		{
			Main
		}

		public enum ItemId
		{
			None = -1
		}
		public ShowHelpDlg(Engine engine)
				: base(engine, "hshowviewer_slide_show_help_dlg.xml")
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();
		}
	}
}
