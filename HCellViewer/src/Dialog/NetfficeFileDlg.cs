/*
 * Extends the shared file dialog for the spreadsheet app, choosing which file type entry is
 * preselected and, in save-as mode, which extra option buttons are usable. The constructor sets a
 * default type index from the dialog type. OnInitDialog then overrides it from the marker's
 * document proxy before base initialization, and OnInit applies it to the file type combo. Each
 * combo change rechecks the password and PDF option buttons against the chosen extension, and each
 * button opens its own dialog.
 */
using System;
using Talretec.Controls;
using Talretec.Office.Dlg;
using static Talretec.Office.Dlg.CommonNetfficeFileDlg;
using static Talretec.Foundation.Interface.AttrType;
using System.Collections.Generic;
using HclAppModule;
using Hcl.FileDialog;

namespace Hcl.Dialog
{
	public class NetfficeFileDlg : CommonNetfficeFileDlg
	{
        /// <summary>
        /// Supplies the document proxy that SetDefaultFileIndex and GetFileTypeIndex read. Dispose
        /// releases it.
        /// </summary>
        public HclMarker Marker { get; private set; }
		private Dictionary<int, string> defaultExcelFileIndex;
		private bool disposed;

        public NetfficeFileDlg(Engine engine, NetfficeDlgType type, HclMarker marker)
			: base(engine, type)
		{
            this.Marker = marker;

            // This is only a fallback; SetDefaultFileIndex replaces it when the marker yields a
            // document proxy.
            if (NetfficeDlgType.NetfficeOpenDlg == type)
            {
                defaultFileTypeIndex = 1;//hcell은 hwp를 열수없기때문에 셀전용포맷으로 해줘야함
            }
            else
            {
                defaultFileTypeIndex = 0;
            }

			defaultExcelFileIndex = new Dictionary<int, string>() { { 0, ".xls" }, { 1, ".xlsx" }, { 2, ".xlsm" } };
		}

		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
				return;

			if (disposing)
			{
                this.Marker = null;
			}

			base.Dispose(disposing);
			this.disposed = true;
		}
        
		protected override void OnInitDialog()
		{
            // Must come before base.OnInitDialog so the proxy-derived index is in place when
            // OnInit selects the combo entry.
            SetDefaultFileIndex();// 일반저장일때 원래 저장하던 파일포맷으로 보여주도록하기위해
            base.OnInitDialog();
		}

		public override void OnInit()
		{
			base.OnInit();
            SetFileTypeComboSelectedIndex(this.defaultFileTypeIndex);
        }

        public override void OnSelectionChangedFileTypeCombo(object sender, EventArgs e)
        {
            OnChangedFileTypeComboIndex();
        }
        
		/// <summary>
		/// The proxy's filter index is reduced by one to give the combo position, so 2 becomes
		/// entry 1. Open dialogs pass true and save-as dialogs pass false; other dialog types keep
		/// the constructor value.
		/// </summary>
		public void SetDefaultFileIndex()
		{
            if (this.Marker == null)
                return;

            HclDocProxy document = this.Marker.GetDocProxy();
            if (document == null)
                return;

            switch(this.netfficeType)
            {
                case NetfficeDlgType.NetfficeOpenDlg:
                    defaultFileTypeIndex = document.GetDramezaDocsFileFilterIndex(true) - 1;
                    break;
                case NetfficeDlgType.NetfficeSaveAsDlg:
                    defaultFileTypeIndex = document.GetDramezaDocsFileFilterIndex(false) - 1;
                    break;
            }
		}
        
        /// <summary>
        /// In save-as mode, the combo's selected position indexes GetSupportedExtList. The password
        /// button is enabled for the .cell, .nxl, .xlsx and .hcdt matches, and only outside the
        /// root directory. The PDF option button is enabled only for .pdf.
        /// </summary>
        public override void OnChangedFileTypeComboIndex()
        {
            if (this.netfficeType == NetfficeDlgType.NetfficeSaveAsDlg)
            {
                int index = GetFileTypeComboSelectedIndex();
                string fileExt = GetSupportedExtList()[index];
                bool isPassWordSaveOn = false;
                bool isPdfSaveOptionOn = false;

                // The matches use Contains, so any list entry containing one of these substrings
                // qualifies.
                if (fileExt.Contains(".cell") || fileExt.Contains(".nxl") ||
                    fileExt.Contains(".xlsx") || fileExt.Contains(".hcdt"))
                {
                    isPassWordSaveOn = true;
                }
                else
                {
                    isPassWordSaveOn = false;
                }

                if (fileExt.Contains(".pdf"))
                {
                    isPdfSaveOptionOn = true;
                }
                else
                {
                    isPdfSaveOptionOn = false;
                }

                if (this.passwordButton != null)
                {
                    this.passwordButton.IsEnabled = isPassWordSaveOn && !this.IsRootDir;
                }

                if (this.saveOptionButton != null)
                {
                    this.saveOptionButton.IsEnabled = isPdfSaveOptionOn;
                }
            }
        }

        public override void OnPasswordButton()
        {
            string actorName = "DocPasswordDlg";
            HclApp.ActorManager.Run(actorName, null);
        }
        public override void OnSaveOptionButton()
        {
            using (HclFileSaveAsPdfOptionDialog dlg = new HclFileSaveAsPdfOptionDialog(this.engine, this.Marker))
            {
                dlg.ShowDialog();
            }
        }

		/// <summary>
		/// Whenever the proxy gives an index other than -1 (a filter index other than 0), it wins
		/// and ext is ignored; otherwise the base lookup by extension decides.
		/// </summary>
		public override int GetFileTypeIndex(string ext)
		{
			int index = -1;
			if (this.Marker != null)
			{
				HclDocProxy document = this.Marker.GetDocProxy();
				if (document != null)
				{
					index = document.GetDramezaDocsFileFilterIndex(false) - 1;
				}
			}

			if (index != -1)
				return index;

			return base.GetFileTypeIndex(ext);
		}
	}
}
