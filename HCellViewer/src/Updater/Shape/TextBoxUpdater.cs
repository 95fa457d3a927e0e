/*
 * Declares two checkable text box insertion updaters using only base behavior.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using HclAppModule;

namespace Hcl.Updater.Shape
{
    class InsertHorizTextBoxUpdater : HclCheckableUpdater
    {
    }

    class InsertVertTextBoxUpdater : HclCheckableUpdater
    {
    }
}
