/*
 * Adds an OLE server mode check on top of the enabled rule it inherits from HclTFOHideUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    class FileFinderDlgUpdater : HclTFOHideUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
            {
                return false;
            }

            // With no framework, the check is skipped and the result depends only on the base.
            if (null != HclApp.Framework && 
                    true == HclApp.Framework.IsOleServerMode())
            {
                return false;
            }

            return true;
        }
    }
}
