/*
 * Builds the paragraph shape dialog from hwp_parahape_dlg.xml, registering alignment,
 * text-direction and heading radios in groups 1, 3 and 2 plus two forbidden InsertItem calls.
 * OnInitDialog shows the direction pane only when the site property PID_UseDirectionPanel is true.
 * UDM_SelectedLtrPara and UDM_SelectedRtlPara route to UpdateUI, which swaps the left/right margin
 * widgets for the before/after-paragraph ones.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    internal sealed class ParaDlg : Hwp.XControl.Dialog
    {
        public ParaDlg(Engine engine) : base(engine, "hwp_parahape_dlg.xml", "ParaDlg")
        {
            //-----------------------------------------------------------
            //UI Mapper : group_radio
            //-----------------------------------------------------------
            AddGroupButton("ParaShapeDlg::IDC_RADIO_ALIGNMENT_MIXED", 1);
            AddGroupButton("ParaShapeDlg::IDC_RADIO_ALIGNMENT_LEFT", 1);
            AddGroupButton("ParaShapeDlg::IDC_RADIO_ALIGNMENT_CENTER", 1);
            AddGroupButton("ParaShapeDlg::IDC_RADIO_ALIGNMENT_RIGHT", 1);
            AddGroupButton("ParaShapeDlg::IDC_RADIO_ALIGNMENT_BALANCE", 1);
            AddGroupButton("ParaShapeDlg::IDC_RADIO_ALIGNMENT_BALANCE_SPACE", 1);

            // LTR and RTL get their own group number, 3, apart from the alignment radios in group
            // 1.
            AddGroupButton("ParaShapeDlg::IDC_RADIO_LTR", 3);
            AddGroupButton("ParaShapeDlg::IDC_RADIO_RTL", 3);

            // The four heading radios share group number 2.
            AddGroupButton("ParaShapeExDlg::IDC_RADIO_HEADING_NONE", 2);
            AddGroupButton("ParaShapeExDlg::IDC_RADIO_HEADING_OUTLINENUM", 2);
            AddGroupButton("ParaShapeExDlg::IDC_RADIO_HEADING_NUM", 2);
            AddGroupButton("ParaShapeExDlg::IDC_RADIO_HEADING_BULLET", 2);

            AddForbiddenMethod("ParaShapeBorderFillDlg::IDC_COMBO_PARABF_LINE_WIDTH", "InsertItem");
            AddForbiddenMethod("ParaShapeBorderFillDlg::IDC_COMBO_PARABF_HATCHSTYLE", "InsertItem");
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            HwpEngineSiteCli siteCli = HwpEngineSiteCli.GetInstance();
            // The flag is passed by ref and starts as false; only a true value shows the direction
            // pane.
            bool isNationDistributedKor = false;            
            siteCli.GetProperty(ConstantDef.PID_UseDirectionPanel, ref isNationDistributedKor);

            if (isNationDistributedKor)
            {
                // All three pane widgets are used without a null check, so the layout must contain
                // them whenever the property is true.
                var directionText = Find("IDC_Direction_Pane_Text", true) as Widget;
                var directionPaneSep = Find("IDC_Direction_Pane_Sep", true) as Widget;
                var directionPaneRadio = Find("IDC_Direction_Pane_Radio", true) as Widget;
                        
                directionText.Visibility = AttrType.Visibility.Show;
                directionPaneSep.Visibility = AttrType.Visibility.Show;
                directionPaneRadio.Visibility = AttrType.Visibility.Show;
            }
        }

        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            // rtl starts false, so UDM_SelectedLtrPara calls UpdateUI(false) and
            // UDM_SelectedRtlPara calls UpdateUI(true); any other name returns false.
            bool rtl = false;

            if (method == "UDM_SelectedLtrPara")
            {
                UpdateUI(rtl);
                return true;
            }
            else if (method == "UDM_SelectedRtlPara")
            {
                rtl = true;
                UpdateUI(rtl);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Shows one margin pair and collapses the other: with rtl false, IDC_Margin_Left and
        /// IDC_Margin_Right are shown and the before/after-paragraph widgets collapsed, and rtl
        /// true reverses this. All four Find results are used directly, so each widget must exist.
        /// </summary>
        private void UpdateUI(bool rtl)
        {
            var moveLeft = Find("IDC_Margin_Left", true) as Widget;
            var moveRight = Find("IDC_Margin_Right", true) as Widget;
            var moveTo = Find("IDC_Margin_BeforePara", true) as Widget;
            var moveFrom = Find("IDC_Margin_AfterPara", true) as Widget;

            moveLeft.Visibility = rtl ? AttrType.Visibility.Collapse : AttrType.Visibility.Show;
            moveRight.Visibility = rtl ? AttrType.Visibility.Collapse : AttrType.Visibility.Show;
            moveTo.Visibility = rtl ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            moveFrom.Visibility = rtl ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
        }
    }
}
