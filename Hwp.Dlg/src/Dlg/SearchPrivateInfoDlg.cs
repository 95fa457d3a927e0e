/*
 * Builds the private-information search dialog from hwp_search_private_info_dlg.xml, registering
 * four check boxes for collapse handling and IDC_CHECK_ETC_PI and IDC_EDIT_PI for cloning.
 * UDM_MoveControl collapses the #1 instances of those two controls and shows the #2 instances; any
 * other method returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class SearchPrivateInfoDlg : Hwp.XControl.Dialog 
    {
        public SearchPrivateInfoDlg(Engine engine) : base(engine, "hwp_search_private_info_dlg.xml", "SearchPrivateInfoDlg")
        {
            AddVisibilityCollapseControl("IDC_CHECK_RESIDENT_NUM_PI");
            AddVisibilityCollapseControl("IDC_CHECK_FOREIGNERNO_PI");
            AddVisibilityCollapseControl("IDC_CHECK_ACCOUNT_PI");
            AddVisibilityCollapseControl("IDC_CHECK_ADDRESS_PI");
			
            AddCloneControl("IDC_CHECK_ETC_PI");
            AddCloneControl("IDC_EDIT_PI");
        }

        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_MoveControl")
            {
                 // Controls with the #1 and #2 suffixes must exist when this runs, since each Find
                 // result is used directly.
                 this.Find("IDC_CHECK_ETC_PI#1", true).Visibility = AttrType.Visibility.Collapse;
                 this.Find("IDC_EDIT_PI#1", true).Visibility = AttrType.Visibility.Collapse;
                 this.Find("IDC_CHECK_ETC_PI#2", true).Visibility = AttrType.Visibility.Show;
                 this.Find("IDC_EDIT_PI#2", true).Visibility = AttrType.Visibility.Show;
                
                return true;
            }
            return false;
        }
    }
}
