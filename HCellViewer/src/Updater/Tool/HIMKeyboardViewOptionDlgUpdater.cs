/*
 * Declares a subclass that adds nothing to what HclCheckableUpdater provides.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    class HIMKeyboardViewOptionDlgUpdater : HclCheckableUpdater
    {
    }
}
