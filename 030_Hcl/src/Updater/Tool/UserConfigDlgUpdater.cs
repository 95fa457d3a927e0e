using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    /// <summary>
    /// Same rule as the other dialog updaters: base rules first, then disabled in OLE server mode.
    /// </summary>
    class UserConfigDlgUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
                return false;

            if (HclApp.Framework != null && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }
    }
}
