/*
 * Holds the 3D-rendering option in the options XML. Initialize reads the DisableUse3DRender node's
 * value attribute into selectedIndex (0 for "0", 1 for "1"), and DoJobs writes the choice back.
 * Render_description lists the two labels in that same index order. A missing or unreadable XML
 * leaves index 0, and a missing attribute is created with "0" before it is read.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace HConfig
{
    class Page_Advanced : Page_Classes
    {
        Utils utils;
        internal List<string> Render_description { get; set; }
        internal int selectedIndex;

        private readonly string disableUse3DRenderNodePath = "/root/Common/OptionInfo/DisableUse3DRender";
        private readonly string disableUse3DRender_0_enable = "0";
        private readonly string disableUse3DRender_1_disable = "1";

        public Page_Advanced(string tag)
        {
            class_Tag = tag;
            selectedIndex = -1;

            Render_description = new List<string>();
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            Render_description.Add(Properties.Resources.str_Advanced_6);
            Render_description.Add(Properties.Resources.str_Advanced_7);

            string userDataInfoPath = "";
            // Falls back to index 0 only when the path lookup fails and also yields no path; a
            // failed lookup that still returns a path carries on to loading.
            if (!utils.optionInfoXml.GetOptionInfoXmlPath(ref userDataInfoPath) &&
                string.IsNullOrEmpty(userDataInfoPath))
            {
                selectedIndex = 0;
                return result;
            }

            if (!utils.optionInfoXml.LoadXml(userDataInfoPath))
            {
                selectedIndex = 0;
                return result;
            }
            
            string value = "";
            // When the value attribute cannot be read, the node is created if absent and seeded
            // with "0", so later reads and DoJobs find it in place.
            if (!utils.optionInfoXml.GetAttributeValue(disableUse3DRenderNodePath, "value", ref value))
            {
                if (!utils.optionInfoXml.IsExistNode(disableUse3DRenderNodePath))
                {
                    utils.optionInfoXml.AppendNode(disableUse3DRenderNodePath);
                }

                utils.optionInfoXml.SetAttributeValue(disableUse3DRenderNodePath, "value", disableUse3DRender_0_enable);

                value = disableUse3DRender_0_enable;
            }

            if (value.CompareTo(disableUse3DRender_0_enable) == 0)
            {
                selectedIndex = 0;
                return result;
            }
            else if (value.CompareTo(disableUse3DRender_1_disable) == 0)
            {
                selectedIndex = 1;
                return result;
            }

            // Any other stored value, such as "2", maps to index 0.
            selectedIndex = 0;
            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;

            string setValue = disableUse3DRender_0_enable;

            if (selectedIndex == 0)// index = 0 : 사용(default)
            {
                setValue = disableUse3DRender_0_enable;
            }
            else if (selectedIndex == 1)// index = 1 : 사용안함
            {
                setValue = disableUse3DRender_1_disable;
            }

            // A reset to defaults ignores the selection: the Is_goe build gets "1" (3D rendering
            // off) and all other builds get "0". A selectedIndex of -1 also ends up writing "0"
            // through the initial value.
            if (is_Seleced_Default)// combo box index setting
            {
                if (utils.Is_goe)
                {
                    setValue = disableUse3DRender_1_disable;
                }
                else
                {
                    setValue = disableUse3DRender_0_enable;
                }
            }

            utils.optionInfoXml.SetAttributeValue(disableUse3DRenderNodePath, "value", setValue);


            return result;
        }
    }
}
