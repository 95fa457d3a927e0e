/*
 * Collects an XML document path and, optionally, a stylesheet path, and writes them into the
 * dialog's parameter set when the user accepts. OnInitDialog finds the controls by id, wires the
 * picker buttons and the check box, and starts with the stylesheet controls disabled and
 * unchecked. The picker buttons fill the edit boxes only when the chosen file has the expected
 * extension. On an accepting close, OnClosing checks the paths with IsExistFile, cancels the close
 * on the first failure, and stores the values.
 */
using Talretec.Controls;
using System;
using Talretec.Controls.Widgets;
using System.IO;
using System.ComponentModel;
using Talretec.Office.Dlg;
using AlbeNia;

namespace Hwp.Dlg.Dialogs
{
	internal class XmlOpenDlg : ParameterSetDlg
	{
		public XmlOpenDlg(Engine engine) : base(engine, "hwp_open_xml_doc_dlg.xml")
		{
			// The handler stays attached until Dispose, so every close passes through OnClosing,
			// which does nothing unless DialogResult is true.
			Closing += new CancelEventHandler(OnClosing);
		}
		#region dispose
		protected override void Dispose(bool disposing)
		{
			Closing -= new CancelEventHandler(OnClosing);
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// These fields are filled by Find in OnInitDialog and may be null if the layout lacks a
		/// control; handlers are attached only to controls that were found.
		/// </summary>
		private Button xmlFileOpen;
		private Button xslFileOpen;

		private Edit xmlFileName;
		private Edit xslFileName;
		/// <summary>
		/// The state of this box decides whether OnClosing validates and stores the stylesheet
		/// path.
		/// </summary>
		private Check styleFile;

		#region OnInitDialog
		protected override void OnInitDialog()
		{
			base.OnInitDialog();
			
			xmlFileName = Find("IDC_XML_OPEN_DOC_PATH", true) as Edit;

			xmlFileOpen = Find("IDC_OPEN_XML_FILE_DLG", true) as Button;

			if (xmlFileOpen != null)
			{
				xmlFileOpen.Commanding += new EventHandler(xmlFileOpen_Commanding);
			}

			xslFileName = Find("IDC_XML_OPEN_STYLESHEET_PATH", true) as Edit;
			// The stylesheet path starts disabled to match the cleared check box below;
			// styleFile_Commanding enables it again.
			if (xslFileName != null)
				xslFileName.IsEnabled = false;

			xslFileOpen = Find("IDC_OPEN_STYLESHEET_FILE_DLG", true) as Button;
			if (xslFileOpen != null)
			{
				xslFileOpen.Commanding += new EventHandler(xslFileOpen_Commanding);
				xslFileOpen.IsEnabled = false;
			}
			styleFile = Find("IDC_CHANGE_STYLESHEET", true) as Check;
			if (styleFile != null)
			{
				// The box is cleared explicitly so the start state agrees with the disabled
				// stylesheet controls.
				styleFile.IsChecked = false;
				styleFile.Commanding += new EventHandler(styleFile_Commanding);
			}			
		}

		#endregion

		#region MessageHandler
		private void OnClosing(object sender, CancelEventArgs e)
		{

			if (DialogResult != true)
				return;

			// The XML document path must name an existing file; the path is stored before the
			// stylesheet check, so a later stylesheet failure still leaves it in the set.
			if (!IsExistFile(xmlFileName, "IDS_XML_ERR_XMLDOC_PATH"))
			{
				e.Cancel = true;
				return;
			}
			Set.SetString(28673 , xmlFileName.Text);

			// Comparing with true makes both unchecked and indeterminate states skip the
			// stylesheet entirely.
			if (styleFile.IsChecked == true)
			{
				if (!IsExistFile(xslFileName, "IDS_XML_ERR_XSL_PATH"))
				{
					e.Cancel = true;
					return;
				}
				// The stylesheet is appended to any existing value of the item, separated by ';'.
				// For example, "A" becomes "A;StyleSheet:C:\s.xsl", and an absent item becomes
				// "StyleSheet:C:\s.xsl".
				string strParameter = "StyleSheet:";
				if(Set.ItemExist(28674))
				{
					strParameter = Set.GetString(28674);
					strParameter += ";StyleSheet:";
				}
				strParameter += xslFileName.Text;
				Set.SetString(28674, strParameter);
			}
		}

		/// <summary>
		/// Returns true only for a non-empty path that FileInfo accepts and that names an existing
		/// file; every failure shows the given message as information.
		/// </summary>
		private bool IsExistFile(Edit editText, string errorMessageId)
		{
            // Stays false on every failure branch; it becomes true only once FileInfo reports that
            // the file exists.
            bool isExist = false;
			if (editText.Text.Length != 0)
			{
				try
				{
					FileInfo fileinfo = new FileInfo(editText.Text);
					if (!fileinfo.Exists)
                    {
                        Engine.Framework.InfoMessageUsingKey(errorMessageId);
                        return isExist;
					}
                    else
                    {
                        isExist = true;
                    }
				}
				catch (Exception)
				{
					Engine.Framework.InfoMessageUsingKey(errorMessageId);
					return isExist;
				}
			}
			else 
			{
				Engine.Framework.InfoMessageUsingKey(errorMessageId);
                return isExist;
			}

            return isExist;
        }

		private void styleFile_Commanding(object sender, EventArgs e)
		{
            bool? isChecked = styleFile.IsChecked;
            // An indeterminate (null) check state leaves the stylesheet controls as they were.
            if (isChecked.HasValue == false)
            {
                return;
            }

            // The edit box and its picker button follow the check together, so a stylesheet path
            // can only be typed or picked while the stylesheet is in use.
            xslFileName.IsEnabled = isChecked.Value;
            xslFileOpen.IsEnabled = isChecked.Value;
		}
		private void xmlFileOpen_Commanding(object sender, EventArgs e)
		{
			string strTitle = Engine.StringManager.GetString("IDS_XML_XMLDOC_LOAD_DLG_STR");
			string strFilter = Engine.StringManager.GetString("IDS_OPEN_XML_FILTERS");

			// Each click creates its own picker and disposes it after ShowDialog returns, whether
			// or not a file was chosen.
			FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, strTitle, strFilter);

			if (fileDlg.ShowDialog(GetHandle()))
			{
				string strPathName = fileDlg.GetPathName();

				string strExtension = Path.GetExtension(strPathName);
				// The comparison is on the lower-cased extension, so "A.XML" is accepted; any
				// other pick warns and keeps the current text.
				if (strExtension.ToLower() != ".xml")
				{
					string strWarning = Engine.StringManager.GetString("IDS_INVALID_FORMAT");
					Engine.Framework.WarningMessage(strWarning, Caption);
				}
				else
					xmlFileName.Text = strPathName;
			}
			fileDlg.Dispose();

		}

		private void xslFileOpen_Commanding(object sender, EventArgs e)
		{
			string strTitle = Engine.StringManager.GetString("IDS_XML_XSL_LOAD_DLG_STR");
			string strFilter = Engine.StringManager.GetString("IDS_SAVE_XML_DOC_FILTERS");

			FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, strTitle, strFilter);

			if (fileDlg.ShowDialog(GetHandle()))
			{
				string strPathName = fileDlg.GetPathName();

				string strExtension = Path.GetExtension(strPathName);
				// Only ".xsl" is accepted here, compared in lower case in the same way.
				if (strExtension.ToLower() != ".xsl")
				{
					string strWarning = Engine.StringManager.GetString("IDS_INVALID_FORMAT");
					Engine.Framework.WarningMessage(strWarning, Caption);
				}
				else
					xslFileName.Text = strPathName;
			}
			fileDlg.Dispose();
		}

		#endregion
	}
}
