/*
 * Declares an updater with no members of its own, so HclUpdater supplies everything it does.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.UI;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class FormWidgetPropertyDlgUpdater : HclUpdater
    {
    }
}
