/*
 * Binds the hwp_mailmerge_generate_dlg.xml layout and, in its constructor, registers twelve
 * control ids with AddVisibilityCollapseControl.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;

namespace Hwp
{
	/// <summary>
	/// 차례대로 만들기 대화상자
	/// </summary>
	internal sealed class MailMergeGenerateDlg : XControl.Dialog
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public MailMergeGenerateDlg(Engine engine) : base(engine, "hwp_mailmerge_generate_dlg.xml", "MailMergeGenerateDlg")
		{
			// Registration happens during construction, before any dialog initialization callback
			// runs; what is done with these ids is up to AddVisibilityCollapseControl in the base
			// dialog.
			AddVisibilityCollapseControl("IDC_MMG_PRINT_OPTION");
			AddVisibilityCollapseControl("IDC_MMG_STATIC_FILENAME");
			AddVisibilityCollapseControl("IDC_MMG_EDIT_FILENAME");
			AddVisibilityCollapseControl("IDC_MMG_BROWSE");
			AddVisibilityCollapseControl("IDC_MMG_STATIC_MAIL_SUBJECT");
			AddVisibilityCollapseControl("IDC_MMG_EDIT_MAIL_SUBJECT");
			AddVisibilityCollapseControl("IDC_MMG_CONTINUE");
			AddVisibilityCollapseControl("IDC_MMG_FIELDUPDATE");
			AddVisibilityCollapseControl("IDC_MMG_MAIL_TEXT");
			AddVisibilityCollapseControl("IDC_MMG_MAIL_ATTACH");
			AddVisibilityCollapseControl("IDC_MMG_STATIC_ADDRESS_FIELD");
			AddVisibilityCollapseControl("IDC_MMG_EDIT_ADDRESS_FIELD");
		}
	};
}
