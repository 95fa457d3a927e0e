/*
 * Lets the user pick one worksheet name from a list filled from the parameter set, then writes the
 * choice back into that set. OnInitDialog binds two text controls to items 0 and 1, loads item 2's
 * strings into the list and selects the first one. OnOK looks up the selected position in item 2
 * again and stores that string as item 3 before the base OnOK runs.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using BriraTor;

namespace Hcl.Dialog
{
    internal class SelectSheetDlg : HclParameterSetDlg
    {
        #region Dialog Control

        private List workSheetList = null;
        #endregion

        private bool disposed;

        public SelectSheetDlg(Talretec.Controls.Engine engine)
            : base(engine, "hcell_select_sheet_dlg.xml")
        {
        }

        /// <summary>
        /// Repeat calls return early; only the list control is released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (null != workSheetList)
                {
                    workSheetList.Dispose();
                    workSheetList = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }
        public enum SetId
        {
            Main = 0
        }

        public enum ItemId
        {
            None = -1,
            IDC_Original = 0,
            IDC_WorkSheet = 1,
            IDC_WorkSheetList = 2,
            IDC_SelectedSheetName = 3,
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            ITalretecTextable txt = Find("IDC_Original", true) as ITalretecTextable;
            if (null != txt)
                Binder.BindText(txt, Set, (int)ItemId.IDC_Original);

            txt = Find("IDC_WorkSheet", true) as ITalretecTextable;
            if (null != txt)
                Binder.BindText(txt, Set, (int)ItemId.IDC_WorkSheet);

            workSheetList = Find("IDC_workSheetList", true) as List;

            if (null != workSheetList)
            {
                TalretecParameterArray param = Set.GetItemArray((int)ItemId.IDC_WorkSheetList);
                if(null != param)
                {
                    // List position i holds array string i, a match that OnOK relies on when it
                    // maps the selection back.
                    for (int i = 0; i < param.GetCount(); i++)
                        workSheetList.Add(new Data(param.GetString(i)));

                    if (workSheetList.Count > 0)
                        workSheetList.SelectedIndex = 0;
                }
            }
        }

        protected override void OnOK()
        {
            if (null != workSheetList)
            {
                TalretecParameterArray param = Set.GetItemArray((int)ItemId.IDC_WorkSheetList);
                // With no selection (index below 0) or no array, item 3 is left unchanged and the
                // dialog still closes through base.OnOK.
                if(null != param && workSheetList.SelectedIndex >= 0)
                {
                    string name = string.Empty;
                    
                    name = param.GetString(workSheetList.SelectedIndex);
                    Set.SetString((int)ItemId.IDC_SelectedSheetName, name);                
                }
            }

            base.OnOK();
        }
    }
}
