/*
 * Declares an updater with no members of its own beyond HclUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    class HIMKeyboardDlgUpdater : HclUpdater
    {
    }
}
