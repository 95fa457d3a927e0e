/*
 * Defines the document template dialog and two category dialogs. The main dialog collapses three
 * template buttons and answers three user-defined methods; each one shows the Preview widget of
 * one tab page, addressed as Page::Preview. The modify-category dialog reuses a common layout and
 * connects its folder button to a system folder picker, whose result replaces the path in the edit
 * box.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// 문서 마당 대화 상자.
    /// </summary>
    internal sealed class FileTemplateDlg : Hwp.XControl.Dialog
    {
        public FileTemplateDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_template_dlg.xml", "FileTemplateDlg")
        {
            AddVisibilityCollapseControl("IDC_BUTTON_MADANG_NEW");
            AddVisibilityCollapseControl("IDC_BUTTON_MADANG_MODIFY");
            AddVisibilityCollapseControl("IDC_BUTTON_MADANG_LOAD");
        }
        /// <summary>
        /// Returns true only for the three preview method names and false for anything else, so
        /// other names are reported as unhandled; args and result are not used.
        /// </summary>
        protected override bool OnUserDefinedMethod(string method, ref BriraTor.TalretecParameterSet args, ref BriraTor.TalretecParameterSet result)
        {
            if( method == "UDM_ShowRecentPreview" )
            {
                // The page name before :: picks which tab's Preview widget is shown.
                Talretec.Controls.Widgets.Widget ctrl = Find("FileTemplateRecentPage::Preview", true) as Talretec.Controls.Widgets.Widget;
                ctrl.Visibility = AttrType.Visibility.Show;
                return true;
            }
            else if( method == "UDM_ShowMadangPreview" )
            {
                Talretec.Controls.Widgets.Widget ctrl = Find("FileTemplateDocMadangPage::Preview", true) as Talretec.Controls.Widgets.Widget;
                ctrl.Visibility = AttrType.Visibility.Show;
                return true;
            }
            else if( method == "UDM_ShowSearchPreview" )
            {
                Talretec.Controls.Widgets.Widget ctrl = Find("FileTemplateDocSearchPage::Preview", true) as Talretec.Controls.Widgets.Widget;
                ctrl.Visibility = AttrType.Visibility.Show;
                return true;
            }
            return false;                        
        }

    }

    // 새 문서 마당 분류
    internal sealed class FileTemplateCategoryNew : Hwp.XControl.Dialog
    {
        public FileTemplateCategoryNew(Talretec.Controls.Engine engine) : base(engine, "hwp_file_template_category_new_dlg.xml", "FileTemplateCategoryNew")
        {            
        }
    }

    // 문서 마당 분류 수정
    internal sealed class FileTemplateCategoryModify : Hwp.XControl.Dialog
    {
		/// <summary>
		/// Uses the common modify-category layout file instead of an hwp_ layout.
		/// </summary>
		public FileTemplateCategoryModify(Talretec.Controls.Engine engine) : base(engine, "common_insert_clipart_modify_category_dlg_hwp.xml", "FileTemplateCategoryModify")
		{
		}
		
		protected override void OnInitDialog ()
		{
			base.OnInitDialog ();
			
			Talretec.Controls.Widgets.Button findFolderBtn = this.Find("IDC_FIND_FOLDER", true) as Talretec.Controls.Widgets.Button;
			// The folder handler is attached only if the layout contains IDC_FIND_FOLDER.
			if (findFolderBtn != null)
				findFolderBtn.Commanding += new EventHandler(OnFindFolder);
		}
		
		private void OnFindFolder( object sender, EventArgs e )
		{
			// Without the path edit box there is nothing to start from or update, so the click is
			// ignored.
			Talretec.Controls.Widgets.Edit currentPath = this.Find("IDC_EDIT_CURRENT_PATH", true) as Talretec.Controls.Widgets.Edit;
			if (currentPath == null)
				return;
			
			System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
			// Browsing starts at the current path text.
			dlg.SelectedPath = currentPath.Text;
			
			// The edit box changes only when the user confirms with OK; cancel leaves it
			// unchanged.
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				currentPath.Text = dlg.SelectedPath;
		}
    }  

}
