/*
 * Declares an updater that overrides nothing, taking all behaviour from HclActionUpdater.
 */
using Talretec.Controls.Widgets;


namespace Hcl.Updater.Data
{
    class PivotFieldListUpdater : HclActionUpdater
    {
    }
}
