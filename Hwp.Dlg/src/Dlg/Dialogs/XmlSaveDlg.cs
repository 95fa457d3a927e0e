/*
 * Asks for an XML output path and an XSL stylesheet path in a ParameterSetDlg created with
 * hwp_save_xml_doc_dlg.xml, prefilling both from the parameter set. The stylesheet path follows
 * the XML path: editing or browsing the XML path rewrites the XSL path with the same base name and
 * an .xsl extension. The XSL edit box and its browse button stay disabled until the stylesheet
 * check box is ticked. OnClosing validates both paths on an accepted close, then stores the XML
 * path and, when the box is ticked, a StyleSheet entry.
 */
using Talretec.Controls;
using System;
using Talretec.Controls.Widgets;
using System.IO;
using System.ComponentModel;
using Talretec.Office.Dlg;
using AlbeNia;
using TextChangedEventHandler = System.Windows.Controls.TextChangedEventHandler;
using TextChangedEventArgs = System.Windows.Controls.TextChangedEventArgs;

namespace Hwp.Dlg.Dialogs
{
	internal class XmlSaveDlg : ParameterSetDlg
	{
		public XmlSaveDlg(Engine engine) : base(engine, "hwp_save_xml_doc_dlg.xml")
		{
			Closing += new CancelEventHandler(OnClosing);
		}
		#region dispose
		protected override void Dispose(bool disposing)
		{
			Closing -= new CancelEventHandler(OnClosing);
			base.Dispose(disposing);
		}
		#endregion

		private Edit xmlFileName;
		private Button xmlFileSave;
		private Edit xslFileName;
		private Button xslFileSave;
		private Check styleFile;

		#region OnInitDialog
		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// The prefill from item 28673 happens before TextChanged is attached, so it does not
			// run xmlFileName_TextChanged, which uses xslFileName before that field has been
			// looked up.
			xmlFileName = Find("IDC_XML_SAVE_PATH", true) as Edit;
			if (xmlFileName != null)
			{
				string strValue = Set.GetString(28673);
				if (strValue.Length > 0)
				{
					xmlFileName.Text = strValue;
				}
				xmlFileName.TextChanged += new TextChangedEventHandler(xmlFileName_TextChanged);
			}
			xmlFileSave = Find("IDC_SAVE_XML_FILE_DLG", true) as Button;
			if ( xmlFileSave != null )
			{
				xmlFileSave.Commanding += new EventHandler(xmlFileSave_Commanding);
			}
			
			xslFileName = Find("IDC_XML_SAVE_STYLESHEET_PATH", true) as Edit;
			if (xslFileName != null)
			{
				// The stylesheet edit box and button start disabled and the check box unchecked;
				// styleFile_Commanding is what enables them.
				xslFileName.IsEnabled = false;
				string strValue = Set.GetString(28676);
				if (strValue.Length > 0)
				{
					xslFileName.Text = strValue;
				}
			}
			xslFileSave = Find("IDC_SAVE_STYLESHEET_FILE_DLG", true) as Button;
			if (xslFileSave != null)
			{
				xslFileSave.Commanding += new EventHandler(xslFileSave_Commanding);
				xslFileSave.IsEnabled = false;
			}
			styleFile = Find("IDC_CHANGE_STYLESHEET", true) as Check;
			if (styleFile != null)
			{
				styleFile.IsChecked = false;
				styleFile.Commanding += new EventHandler(styleFile_Commanding);
			}

		}

		#endregion

		#region MessageHandler
		/// <summary>
		/// Cuts from the last dot onward and appends .xsl, so C:\out\doc.xml becomes
		/// C:\out\doc.xsl; text with no dot, such as report, becomes report.xsl.
		/// </summary>
		private void xmlFileName_TextChanged(object sender, TextChangedEventArgs e)
		{
			string strText = xmlFileName.Text;
			int dotPosition = strText.LastIndexOf(".", StringComparison.Ordinal);
			if (dotPosition == -1)
				dotPosition = xmlFileName.Text.Length;
			strText = strText.Substring(0, dotPosition);
			xslFileName.Text = strText + ".xsl";
		}
		private void xmlFileSave_Commanding(object sender, EventArgs e)
		{
			string strTitle = Engine.StringManager.GetString("IDS_XML_XMLDOC_SAVE_DLG_STR");
			string strFilter = Engine.StringManager.GetString("IDS_OPEN_XML_FILTERS");

			FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, strTitle, strFilter);
			// If the current path parses and its folder exists, the dialog opens in that folder
			// with that file name; parse exceptions are swallowed and the dialog opens with its
			// own defaults.
			if (!string.IsNullOrEmpty(xmlFileName.Text))
			{
				try
				{
					FileInfo fileInfo = new FileInfo(xmlFileName.Text);
					if (fileInfo != null && fileInfo.Directory.Exists)
					{
						fileDlg.SetFolder(fileInfo.Directory.FullName);
						fileDlg.SetFileName(fileInfo.Name);
					}
				}
				catch (Exception)
				{
				}
			}
			if (fileDlg.ShowDialog(GetHandle()))
			{
				string strPathName = fileDlg.GetPathName();

				string strExtension = Path.GetExtension(strPathName);
				if (strExtension.ToLower() != ".xml")
				{
					string strWarning = Engine.StringManager.GetString("IDS_INVALID_FORMAT");
					Engine.Framework.WarningMessage(strWarning, Caption);
				}
				else
				{
					xmlFileName.Text = strPathName;
					// Derives the XSL path from the chosen path by the same last-dot rule as
					// xmlFileName_TextChanged.
					int dotPosition = strPathName.LastIndexOf(".", StringComparison.Ordinal);
					if (dotPosition == -1)
						dotPosition = xmlFileName.Text.Length;
					strPathName = strPathName.Substring(0, dotPosition);
					xslFileName.Text = strPathName + ".xsl";
				}
			}
			fileDlg.Dispose();

		}

		private void xslFileSave_Commanding(object sender, EventArgs e)
		{
			string strTitle = Engine.StringManager.GetString("IDS_XML_XSL_SAVE_DLG_STR");
			string strFilter = Engine.StringManager.GetString("IDS_SAVE_XML_DOC_FILTERS");

			FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, strTitle, strFilter);
			// Seeds the dialog from the current XSL path in the same way; when that path cannot be
			// parsed, folder and file name are set to empty strings instead.
			if (!string.IsNullOrEmpty(xslFileName.Text))
			{
				try
				{
					FileInfo fileInfo = new FileInfo(xslFileName.Text);
					if (fileInfo != null && fileInfo.Directory.Exists)
					{
						fileDlg.SetFolder(fileInfo.Directory.FullName);
						fileDlg.SetFileName(fileInfo.Name);
					}
				}
				catch (Exception)
				{
					fileDlg.SetFolder("");
					fileDlg.SetFileName("");
				}
			}
			if (fileDlg.ShowDialog(GetHandle()))
			{
				string strPathName = fileDlg.GetPathName();

				string strExtension = Path.GetExtension(strPathName);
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
		private void styleFile_Commanding(object sender, EventArgs e)
		{
            // IsChecked is a nullable bool; a null state changes nothing, otherwise both
            // stylesheet controls follow the check state.
            bool? isChecked = styleFile.IsChecked;
            if (isChecked.HasValue == false)
            {
                return;
            }

            xslFileName.IsEnabled = isChecked.Value;
            xslFileSave.IsEnabled = isChecked.Value;
		}
		private void OnClosing(object sender, CancelEventArgs e)
		{

			// Runs the checks only when DialogResult is true; each failure shows a keyed error and
			// cancels the close.
			if (DialogResult != true)
				return;
			if (xmlFileName.Text.Length == 0)
			{
				Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_XMLDOC_PATH");
				e.Cancel = true;
				return;
			}

			// The path needs an existing directory part: a bare name such as a.xml gives an empty
			// directory name and is rejected, and an unparsable path throws into the catch with
			// the same error.
			try
			{
				FileInfo fileinfo = new FileInfo(xmlFileName.Text);
				string strDir = Path.GetDirectoryName(xmlFileName.Text);
				if (!fileinfo.Directory.Exists || strDir.Length == 0)
				{
					Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_XMLDOC_PATH");
					e.Cancel = true;
					return;
				}

			}
			catch (Exception)
			{
				Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_XMLDOC_PATH");
				e.Cancel = true;
				return;
			}
			// The XSL path is checked the same way even with the box unticked, since it is filled
			// from the XML path regardless.
			if (xslFileName.Text.Length == 0)
			{
				Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_XSL_PATH");
				e.Cancel = true;
				return;
			}

			try
			{
				FileInfo fileinfo = new FileInfo(xslFileName.Text);
				string strDir = Path.GetDirectoryName(xslFileName.Text);
				if (!fileinfo.Directory.Exists || strDir.Length == 0)
				{
					Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_XSL_PATH");
					e.Cancel = true;
					return;
				}

			}
			catch (Exception)
			{
				Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_XSL_PATH");
				e.Cancel = true;
				return;
			}

			// The XML path replaces item 28673. With the box ticked, the XSL path is added to item
			// 28674: with no such item it becomes StyleSheet:C:\out\doc.xsl, and an existing value
			// A becomes A;StyleSheet:C:\out\doc.xsl.
			Set.SetString(28673, xmlFileName.Text);
			if (styleFile.IsChecked == true)
			{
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
		#endregion
	}
}
