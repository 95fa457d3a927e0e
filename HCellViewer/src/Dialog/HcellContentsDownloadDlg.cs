/*
 * Content download dialog restricted to a fixed set of category ids. When a download finishes with
 * a first item of category HCELL_FORM, it flags CommonNewDocument so its list is rebuilt.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;

namespace Hcl.Dialog
{
	public class HcellContentsDownloadDlg : ContentsDownloadDlg
	{
		private bool disposed = false;

		public HcellContentsDownloadDlg(Engine engine)
			: base(engine)
		{
			SpecificUrl = DramezaAssetWrapper.GetCategoryUrl(engine, "3,5,7,55,101");
		}

		public override void OnDownloadComplete(IList<DownloadInfo> items)
		{
			base.OnDownloadComplete(items);

			// Only items[0] is checked, so the first entry decides for the whole batch.
			if(items[0].category=="HCELL_FORM")
				CommonNewDocument.NeedUpdate = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			base.Dispose(disposing);

			disposed = true;
		}
	}
}
