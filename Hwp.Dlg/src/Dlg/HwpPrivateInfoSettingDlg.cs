/*
 * Builds a dialog from the layout common_private_info_setting_dlg_hwp.xml and handles one
 * user-defined method, UDM_ByReplacePrivateInfo, by setting Help to a help page path and returning
 * true; any other method name returns false.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BriraTor;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    internal sealed class HwpPrivateInfoSettingDlg : Hwp.XControl.Dialog
    {
        public HwpPrivateInfoSettingDlg(Engine engine) : base(engine, "common_private_info_setting_dlg_hwp.xml", "HwpPrivateInfoSettingDlg")
        {
        }

        protected override bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "UDM_ByReplacePrivateInfo")
            {
                Help = "/security/user_info_protection/protection(user_info_option).htm";
                return true;
            }

            return false;
        }
    }
}
