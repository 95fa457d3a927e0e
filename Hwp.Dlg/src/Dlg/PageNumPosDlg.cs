/*
 * Builds the page-number position dialog from hwp_pagenumpos_dlg.xml, registering all eleven
 * position radios, IDC_PGNPOS_NONE included, in group 1. After base initialisation, OnInitDialog
 * looks up the bottom-centre and bottom-right radios and hooks the native key-down of bottom-right
 * so the Left arrow moves focus to bottom-centre.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using System.Windows;
using System.Windows.Input;

namespace Hwp.Dlg
{
    internal sealed class PageNumPosDlg : Hwp.XControl.Dialog
    {
        private Radio bottomCenter;
        private Radio bottomRight;

        public PageNumPosDlg(Engine engine) : base(engine, "hwp_pagenumpos_dlg.xml", "PageNumPosDlg")
        {
            AddGroupButton("IDC_PGNPOS_TOP_LEFT", 1);
            AddGroupButton("IDC_PGNPOS_TOP_CENTER", 1);
            AddGroupButton("IDC_PGNPOS_TOP_RIGHT", 1);

            AddGroupButton("IDC_PGNPOS_INSIDE_TOP", 1);
            AddGroupButton("IDC_PGNPOS_OUTSIDE_TOP", 1);

            AddGroupButton("IDC_PGNPOS_BOTTOM_LEFT", 1);
            AddGroupButton("IDC_PGNPOS_BOTTOM_CENTER", 1);
            AddGroupButton("IDC_PGNPOS_BOTTOM_RIGHT", 1);

            AddGroupButton("IDC_PGNPOS_INSIDE_BOTTOM", 1);
            AddGroupButton("IDC_PGNPOS_OUTSIDE_BOTTOM", 1);

            AddGroupButton("IDC_PGNPOS_NONE", 1);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            bottomCenter = Find("IDC_PGNPOS_BOTTOM_CENTER", true) as Radio;
            bottomRight = Find("IDC_PGNPOS_BOTTOM_RIGHT", true) as Radio;

            if (bottomRight != null) bottomRight.GetNativeImpl().KeyDown += new System.Windows.Input.KeyEventHandler(rightBotton_KeyDown);
        }

        /// <summary>
        /// Only the Left key is handled, and only when the bottom-centre radio was found; setting
        /// Handled stops ordinary handlers further along the routed key event from processing it.
        /// </summary>
        private void rightBotton_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Left && bottomCenter != null)
            {
                bottomCenter.Focus();
                e.Handled = true;
            }
        }
    }
}
