/*
 * Keeps the BlackFort option in the options XML. Initialize maps the DisableBlackFort value
 * attribute to isBlackfortChecked ("1" unchecks it, anything else checks it), and DoJobs writes
 * "0" or "1" back. Whenever the XML is missing or fails to load, the box starts checked, and a
 * missing attribute is created and seeded with "0".
 */
using Microsoft.Win32;
using System;

namespace HConfig
{
    class Page_Security : Page_Classes
    {
        Utils utils;
        internal bool isBlackfortChecked;
        
        private readonly string disableBlackFortNodePath = "/root/Common/OptionInfo/DisableBlackFort";
        
        private readonly string blackFort_0_use = "0"; // 사용함 : 0
        private readonly string blackFort_1_notUse = "1"; // 사용 안 함 : 1
        
        public Page_Security(string tag)
        {
            class_Tag = tag;
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();
            
            isBlackfortChecked = true;
                        
            string userDataInfoPath = "";
            // Stops early only when the lookup fails and no path came back; both early exits leave
            // the box checked.
            if (!utils.optionInfoXml.GetOptionInfoXmlPath(ref userDataInfoPath) &&
                string.IsNullOrEmpty(userDataInfoPath))
            {
                isBlackfortChecked = true;
                return true;
            }

            if (!utils.optionInfoXml.LoadXml(userDataInfoPath))
            {
                isBlackfortChecked = true;
                return true;
            }
            
            string value = "";
            // The node is appended only if absent before the attribute is set, so an existing node
            // that lacks a value attribute is reused.
            if (!utils.optionInfoXml.GetAttributeValue(disableBlackFortNodePath, "value", ref value))
            {
                if (!utils.optionInfoXml.IsExistNode(disableBlackFortNodePath))
                {
                    utils.optionInfoXml.AppendNode(disableBlackFortNodePath);
                }

                utils.optionInfoXml.SetAttributeValue(disableBlackFortNodePath, "value", blackFort_0_use);

                value = blackFort_0_use;
            }

            // Only an exact "1" disables; an empty or unknown value such as "2" is treated like
            // "0".
            if (value.CompareTo(blackFort_1_notUse) == 0)
            {
                isBlackfortChecked = false;
            }
            else if (value.CompareTo(blackFort_0_use) == 0)
            {
                isBlackfortChecked = true;
            }
            else
            {
                isBlackfortChecked = true;
            }

            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;
            
            string setValue = blackFort_0_use;

            if (isBlackfortChecked)
            {
                setValue = blackFort_0_use;
            }
            else
            {
                setValue = blackFort_1_notUse;
            }

            // A reset to defaults always writes "0", whatever the checkbox says.
            if (is_Seleced_Default)
            {
                setValue = blackFort_0_use;
            }

            utils.optionInfoXml.SetAttributeValue(disableBlackFortNodePath, "value", setValue);
            
            return result;
        }
    }
}
