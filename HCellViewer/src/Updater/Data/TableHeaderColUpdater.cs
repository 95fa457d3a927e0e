/*
 * Declares an updater that overrides nothing, taking all behaviour from HclCheckableUpdater.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class TableHeaderColUpdater : HclCheckableUpdater
    {
    }
}
