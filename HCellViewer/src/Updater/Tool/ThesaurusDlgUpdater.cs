/*
 * Declares a subclass that adds nothing to HclTFOHideUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    class ThesaurusDlgUpdater : HclTFOHideUpdater
    {
    }
}
