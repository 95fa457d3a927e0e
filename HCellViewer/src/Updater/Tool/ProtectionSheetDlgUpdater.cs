/*
 * Declares a subclass that adds nothing to HclCheckableUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    class ProtectionSheetDlgUpdater : HclCheckableUpdater
    {
    }
}
