/*
 * Collects a document title, a schema file path, a template save path and a document path in a
 * ParameterSetDlg created with hwp_create_xml_template_dlg.xml. The four strings are written into
 * the parameter set when the dialog is accepted. OnInitDialog finds the edit boxes and browse
 * buttons by control ID. It wires each button to a handler that runs a file dialog and copies the
 * chosen path into the matching edit box, but only if the extension fits. OnClosing, attached in
 * the constructor, checks the fields in order on an accepted close and cancels the close at the
 * first failure; only when every check passes does it store the strings.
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
    internal class XmlCreateDlg : ParameterSetDlg
    {
        public XmlCreateDlg(Engine engine)
            : base(engine, "hwp_create_xml_template_dlg.xml")
        {
            // OnClosing is attached here so it sees each close; Dispose and OnCancel remove it
            // again.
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
        /// Set in OnInitDialog by as casts, so each stays null when Find returns nothing of that
        /// control type.
        /// </summary>
        private Edit xmlSchemeTitle;
        private Edit schemeDocName;
        private Button schemeDocOpen;
        private Edit xmlStyleName;
        private Button xmlStyleSave;
        private Edit hwpFileName;
        private Button hwpFileOpen;

        #region OnInitDialog
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // Every lookup passes true as Find's second argument; each browse button gets its
            // Commanding handler only if it was found.
            xmlSchemeTitle = this.Find("IDC_XML_DOCUMENT_TITLE", true) as Edit;

            schemeDocName = Find("IDC_XML_SCHEMA_LOAD_PATH", true) as Edit;

            schemeDocOpen = Find("IDC_XML_SCHEMA_LOAD_DLG", true) as Button;

            if (schemeDocOpen != null)
            {
                schemeDocOpen.Commanding += new EventHandler(schemeDocOpen_Commanding);
            }

            xmlStyleName = Find("IDC_XML_TEMPLATE_SAVE_PATH", true) as Edit;

            xmlStyleSave = Find("IDC_XML_TEMPLATE_SAVE_DLG", true) as Button;

            if (xmlStyleSave != null)
            {
                xmlStyleSave.Commanding += new EventHandler(xmlStyleOpen_Commanding);
            }

            hwpFileName = Find("IDC_XML_TEMPLATE_HWP_PATH", true) as Edit;

            hwpFileOpen = Find("IDC_XML_TEMPLATE_HWP_DLG", true) as Button;

            if (hwpFileOpen != null)
            {
                hwpFileOpen.Commanding += new EventHandler(hwpFileOpen_Commanding);
            }

        }
        #endregion

        #region MessageHandler
        /// <summary>
        /// Validates only an accepted close: any DialogResult other than true, including null,
        /// returns at once and lets the close go on. Each failure shows a keyed error and sets
        /// e.Cancel so the dialog stays open.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {

            if (DialogResult != true)
                return;
            if (xmlSchemeTitle.Text.Length == 0)
            {
                Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_EMPTY_DOCTITLE");
                e.Cancel = true;
                return;
            }

            // The schema path must be non-empty and name an existing file; a path FileInfo cannot
            // parse throws, and the catch reports the same schema error as a missing file.
            if (schemeDocName.Text.Length != 0)
            {
                try
                {
                    FileInfo fileinfo = new FileInfo(schemeDocName.Text);
                    if (!fileinfo.Exists)
                    {
                        Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_SCHEMA_PATH");
                        e.Cancel = true;
                        return;
                    }
                }
                catch (Exception)
                {
                    Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_SCHEMA_PATH");
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_SCHEMA_PATH");
                e.Cancel = true;
                return;
            }

            // The template file need not exist yet, but its folder must. A path with no parent,
            // such as a drive root, leaves DirectoryName null, so the DirectoryInfo constructor
            // throws into the catch.
            if (xmlStyleName.Text.Length != 0)
            {
                FileInfo xmlStyleInfo;
                try
                {
                    xmlStyleInfo = new FileInfo(xmlStyleName.Text);
                    DirectoryInfo dirFileInfo = new DirectoryInfo(xmlStyleInfo.DirectoryName);

                    if (!dirFileInfo.Exists)
                    {
                        Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_TEMPLATE_PATH");
                        e.Cancel = true;
                        return;
                    }
                }
                catch (Exception)
                {
                    Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_TEMPLATE_PATH");
                    e.Cancel = true;
                    return;
                }
                // For an existing template, opening it for reading and disposing the stream at
                // once checks that it can be opened; an IOException gives its own error key.
                if (xmlStyleInfo.Exists)
                {
                    try
                    {
                        xmlStyleInfo.Open(FileMode.OpenOrCreate, FileAccess.Read).Dispose();
                    }
                    catch (IOException)
                    {
                        Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_TEMPLATE_PATH_OPENDOC");
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else
            {
                Engine.Framework.ErrorMessageUsingKey("IDS_XML_ERR_TEMPLATE_PATH");
                e.Cancel = true;
                return;
            }

            // Reached only after every check passes; the document path is never validated and is
            // stored as it stands, even when empty.
            Set.SetString(28673, xmlSchemeTitle.Text);
            Set.SetString(28675, xmlStyleName.Text);
            Set.SetString(28674, schemeDocName.Text);
            Set.SetString(28676, hwpFileName.Text);
        }

        /// <summary>
        /// Accepts only .xsd, compared after lowering, so C:\a\s.XSD gives .xsd and is taken. A
        /// name with no extension gives an empty extension and a warning. On a warning or a
        /// cancelled dialog the edit box keeps its text.
        /// </summary>
        private void schemeDocOpen_Commanding(object sender, EventArgs e)
        {
            string strTitle = Engine.StringManager.GetString("IDS_XML_SCHEMA_LOAD_DLG_STR");
            string strFilter = Engine.StringManager.GetString("IDS_XML_SCHEMA_LOAD_FILTERS");

            FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, strTitle, strFilter);

            if (fileDlg.ShowDialog(GetHandle()))
            {
                string strPathName = fileDlg.GetPathName();

                string strExtension = Path.GetExtension(strPathName);
                if (strExtension.ToLower() != ".xsd")
                {
                    string strWarning = Engine.StringManager.GetString("IDS_INVALID_FORMAT");
                    Engine.Framework.WarningMessage(strWarning, Caption);
                }
                else
                    schemeDocName.Text = strPathName;
            }
            // The file dialog is disposed whether or not a path was chosen.
            fileDlg.Dispose();
        }

        private void xmlStyleOpen_Commanding(object sender, EventArgs e)
        {
            string strTitle = Engine.StringManager.GetString("IDS_XML_TEMPLATE_SAVE_DLG_STR");
            string strFilter = Engine.StringManager.GetString("IDS_XML_TEMPLATE_SAVE_FILTERS");

            // A save dialog with hwtx as default extension and the first filter selected; the
            // result is kept only for .hwt or .hwtx in any letter case.
            FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, strTitle, strFilter);
            fileDlg.SetDefaultExtension("hwtx");
            fileDlg.SetFilterIndex(0);

            if (fileDlg.ShowDialog(GetHandle()))
            {
                string strPathName = fileDlg.GetPathName();

                string strExtension = Path.GetExtension(strPathName);
                if (strExtension.ToLower() != ".hwt" && strExtension.ToLower() != ".hwtx")
                {
                    string strWarning = Engine.StringManager.GetString("IDS_INVALID_FORMAT");
                    Engine.Framework.WarningMessage(strWarning, Caption);
                }
                else
                    xmlStyleName.Text = strPathName;
            }
            fileDlg.Dispose();
        }

        private void hwpFileOpen_Commanding(object sender, EventArgs e)
        {
            string strTitle = Engine.StringManager.GetString("IDS_XML_HWP_LOAD_DLG_STR");
            string strFilter = Engine.StringManager.GetString("IDS_XML_HWP_LOAD_FILTERS");

            // Accepts .hwt, .hwtx, .hwp or .hwpx in any letter case; anything else warns and
            // leaves hwpFileName unchanged.
            FileDlg fileDlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, strTitle, strFilter);

            if (fileDlg.ShowDialog(GetHandle()))
            {
                string strPathName = fileDlg.GetPathName();
                string strExtension = Path.GetExtension(strPathName);
                if (strExtension.ToLower() != ".hwt" && strExtension.ToLower() != ".hwtx" &&
                    strExtension.ToLower() != ".hwp" && strExtension.ToLower() != ".hwpx")
                {
                    string strWarning = Engine.StringManager.GetString("IDS_INVALID_FORMAT");
                    Engine.Framework.WarningMessage(strWarning, Caption);
                }
                else
                    hwpFileName.Text = strPathName;
            }
            fileDlg.Dispose();
        }


        #endregion

        protected override void OnOK()
        {
            base.OnOK();
        }

        /// <summary>
        /// Detaching OnClosing first means a cancel never runs its checks and never writes to the
        /// parameter set.
        /// </summary>
        protected override void OnCancel()
        {
            Closing -= new CancelEventHandler(OnClosing);
            base.OnCancel();
        }
    }
}
