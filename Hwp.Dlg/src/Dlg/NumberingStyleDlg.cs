/*
 * Shows the tabbed dialog from common_paragraph_number_dlg_hwp.xml and, when focus is first set,
 * moves keyboard focus to the shape list of the selected tab page. The parameterless OnInitFocus
 * reads the tab control's selected item id and passes it to the page overload, which maps that id
 * to a list and focuses it if found.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class NumberingStyleDlg : Hwp.XControl.Dialog
    {
        public NumberingStyleDlg(Engine engine) : base(engine, "common_paragraph_number_dlg_hwp.xml", "NumberingStyleDlg")
        {
        }

        protected override void OnInitFocus()
        {
            base.OnInitFocus();

            Tab tab = Find("AFX_IDC_TAB_CONTROL", true) as Tab;
            if (tab != null)
            {
                OnInitFocus(tab.SelectedTabItem.Id);
            }
        }

        protected override void OnInitFocus(string pageId)
        {
            List listView = null;

            if (pageId == "NumBulletDlg")
            {
                listView = Find("NumBulletDlg::IDC_LIST_CHECKBULLET_SHAPE", true) as List;
                // On the NumBulletDlg page the check-bullet list is used only if it exists and has
                // a selection; otherwise focus goes to the plain bullet list.
                if ((listView == null) || listView.SelectedIndex == -1)
                {
                    listView = Find("NumBulletDlg::IDC_LIST_BULLET_SHAPE", true) as List;
                }
            }
            else if (pageId == "ParaNumberDlg")
            {
                listView = Find("ParaNumberDlg::IDC_LIST_PARANUMBER_SHAPE", true) as List;
            }
            else if (pageId == "PicBulletDlg")
            {
                listView = Find("PicBulletDlg::IDC_LIST_BULLET_SHAPE", true) as List;
            }

            // An unrecognised page id leaves listView null, so focus is not moved.
            if (listView != null)
            {
                listView.Focus();
            }
        }
    }
}
