/*
 * Reads and writes the DisableUseOpenCL option in the shared option XML document held by utils,
 * and exposes it as isChecked, where checked stands for the stored value "0". Initialize must run
 * first, because it assigns utils and loads the document that DoJobs later edits.
 */
using System;
using Microsoft.Win32;

namespace HConfig110 {
    class Page_Advanced : Page_Classes {
        private Utils utils;

        #region 1) public member
        internal bool isChecked;
        #endregion

        #region 2) private member
        private readonly string disableOpenCLNodePath = "/root/Common/OptionInfo/DisableUseOpenCL";
        private readonly String disableOpenCL_0_use = "0";
        private readonly String disableOpenCL_1_noUse = "1";
        #endregion

        public Page_Advanced(string tag) {
            base.class_Tag = tag;
        }

        #region Override
        public override bool Initialize() {
            bool completed = true;
            utils = Utils.Instance();

            string optionInfoXmlPath = "";

            bool isExists_optionInfoXml = utils.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlPath);
            // The file counts as missing only when the lookup fails and also gives no path; a
            // missing or unloadable file leaves the box checked and still reports success.
            if (!isExists_optionInfoXml && string.IsNullOrEmpty(optionInfoXmlPath)) {
                isChecked = true; return true;
            }
            if (!utils.optionInfoXml.LoadXml(optionInfoXmlPath)) {
                isChecked = true; return true;
            }

            // Disable OpenCL
            string strValue = "";
            // A missing value attribute is created as "0", adding its node first if needed, so the
            // option starts checked.
            if (!utils.optionInfoXml.GetAttributeValue(disableOpenCLNodePath, "value", ref strValue)) {
                if (!utils.optionInfoXml.IsExistNode(disableOpenCLNodePath)) {
                    utils.optionInfoXml.AppendNode(disableOpenCLNodePath); //-> DisableOpenCL Node 생성
                }
                utils.optionInfoXml.SetAttributeValue(disableOpenCLNodePath, "value", disableOpenCL_0_use); //-> Value를 사용(체크) 으로 수정
                strValue = disableOpenCL_0_use;
            }
            if (strValue.CompareTo(disableOpenCL_0_use) == 0) {
                isChecked = true;
            } else if (strValue.CompareTo(disableOpenCL_1_noUse) == 0) {
                isChecked = false;
            } else {
                // Any value other than "0" or "1" also shows as checked.
                isChecked = true; return true;
            }

            return completed;
        }

        public override bool DoJobs(bool is_Seleced_Default) {
            bool completed = true;

            string tmpString = disableOpenCL_1_noUse;
            if (isChecked) {
                tmpString = disableOpenCL_0_use;
            } else {
                tmpString = disableOpenCL_1_noUse;
            }
            // Set To Default always writes "0", overriding the box.
            if (is_Seleced_Default) {
                tmpString = disableOpenCL_0_use;
            }

            utils.optionInfoXml.SetAttributeValue(disableOpenCLNodePath, "value", tmpString);

            return completed;
        }
        #endregion
    }
}
