/*
 * Handles the Hword page. Initialize clears both default flags. DoJobs, which acts only when Hword
 * is installed, deletes the product's current-user registry key when the app-default flag is set.
 */
using Microsoft.Win32;

namespace HConfig
{
    class Page_Hword : Page_Classes
    {
        Utils utils;
        internal bool isAppDefaultChecked;
        internal bool isUserdataDefaultChecked;

        private readonly string regHKCUHword = @"Software\TALRETEC\Hword\13.0";

        public Page_Hword(string tag)
        {
            class_Tag = tag;
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            isAppDefaultChecked = false;
            isUserdataDefaultChecked = false;            
            
            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;
            
            if (!utils.Installed_Hword)
            {
                return false;
            }

            // A reset to defaults forces both flags on, so the registry key is deleted regardless
            // of what the page had set.
            if (is_Seleced_Default)
            {
                isAppDefaultChecked = true;
                isUserdataDefaultChecked = true;                
            }
            
            if (isAppDefaultChecked)
            {
                utils.RegDeleteKey(Registry.CurrentUser, regHKCUHword);
            }

            return result;
        }
    }
}
