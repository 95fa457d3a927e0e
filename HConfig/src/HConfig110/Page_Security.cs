/*
 * Exposes the DisableAppShield and DisableBlackFort options of the shared option XML document as
 * isAppshieldChecked and isBlackfortChecked, where checked stands for the value "0". Initialize
 * loads the document and reads both values, creating any missing one as "0"; DoJobs writes the
 * flags back as "0" or "1" into that same loaded document. Initialize must run first, since it
 * assigns utils and loads the document.
 */
using System;
using Microsoft.Win32;

namespace HConfig110 {
    class Page_Security : Page_Classes {
        private Utils utils;

        #region 1) public member
        internal bool isAppshieldChecked;
        internal bool isBlackfortChecked;
        #endregion

        #region 2) private member
        private readonly string disableAppShieldNodePath = "/root/Common/OptionInfo/DisableAppShield";
        private readonly string disableBlackFortNodePath = "/root/Common/OptionInfo/DisableBlackFort";
        private readonly String appShield_0_use = "0";
        private readonly String appShield_1_notUse = "1";
        private readonly String blackFort_0_use = "0";
        private readonly String blackFort_1_notUse = "1";
        #endregion

        public Page_Security(string tag) {
            base.class_Tag = tag;
        }

        #region Override
        public override bool Initialize() {
            bool completed = true;
            utils = Utils.Instance();

            // Both flags start checked, so every early return below leaves them checked.
            isAppshieldChecked = true; isBlackfortChecked = true;

            string optionInfoXmlPath = "";

            bool isExists_optionInfoXml = utils.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlPath);
            // Only a failed lookup that also gives no path counts as missing; like a load failure,
            // it still reports success.
            if (!isExists_optionInfoXml && string.IsNullOrEmpty(optionInfoXmlPath)) {
                isAppshieldChecked = true; isBlackfortChecked = true; return true;
            }
            if (!utils.optionInfoXml.LoadXml(optionInfoXmlPath)) {
                isAppshieldChecked = true; isBlackfortChecked = true; return true;
            }

            // DisableAppShield
            string strValue = "";
            // A missing attribute is created as "0", adding its node first if needed, so the
            // option reads as checked.
            if (!utils.optionInfoXml.GetAttributeValue(disableAppShieldNodePath, "value", ref strValue)) {
                if (!utils.optionInfoXml.IsExistNode(disableAppShieldNodePath)) {
                    utils.optionInfoXml.AppendNode(disableAppShieldNodePath); //-> DisableAppShield Node 생성
                }
                utils.optionInfoXml.SetAttributeValue(disableAppShieldNodePath, "value", appShield_0_use); //-> Value를 사용(체크) 으로 수정
                strValue = appShield_0_use;
            }
            // Only "1" unchecks; "0" and any other value keep the box checked.
            if (strValue.CompareTo(appShield_1_notUse) == 0) {
                isAppshieldChecked = false; 
            } else if (strValue.CompareTo(appShield_0_use) == 0) {
                isAppshieldChecked = true;
            } else {
                isAppshieldChecked = true;
            }
            // DisableBlackFort
            strValue = "";
            // strValue was reset above, so the same steps run for DisableBlackFort from an empty
            // value.
            if (!utils.optionInfoXml.GetAttributeValue(disableBlackFortNodePath, "value", ref strValue)) {
                if (!utils.optionInfoXml.IsExistNode(disableBlackFortNodePath)) {
                    utils.optionInfoXml.AppendNode(disableBlackFortNodePath); //-> DisableBlackFort Node 생성
                }
                utils.optionInfoXml.SetAttributeValue(disableBlackFortNodePath, "value", blackFort_0_use); //-> Value를 사용(체크) 으로 수정
                strValue = blackFort_0_use;
            }
            if (strValue.CompareTo(blackFort_1_notUse) == 0) {
                isBlackfortChecked = false;
            } else if (strValue.CompareTo(blackFort_0_use) == 0) {
                isBlackfortChecked = true;
            } else {
                isBlackfortChecked = true;
            }

            return completed;
        }

        public override bool DoJobs(bool is_Seleced_Default) {
            bool completed = true;
            // Each flag maps to "0" when checked and "1" when not: AppShield checked and BlackFort
            // unchecked writes "0" and "1".
            string tmpStringAppShield = appShield_0_use, tmpStringBlackFort = blackFort_0_use;
            if (isAppshieldChecked) {
                tmpStringAppShield = appShield_0_use;
            } else {
                tmpStringAppShield = appShield_1_notUse;
            }
            if (isBlackfortChecked) {
                tmpStringBlackFort = blackFort_0_use;
            } else {
                tmpStringBlackFort = blackFort_1_notUse;
            }
            // Set To Default overrides both flags and writes "0" for each.
            if (is_Seleced_Default) {
                tmpStringAppShield = appShield_0_use; tmpStringBlackFort = blackFort_0_use;
            }
            
            utils.optionInfoXml.SetAttributeValue(disableAppShieldNodePath, "value", tmpStringAppShield);
            utils.optionInfoXml.SetAttributeValue(disableBlackFortNodePath, "value", tmpStringBlackFort);

            return completed;
            
        }
        #endregion
    }
}
