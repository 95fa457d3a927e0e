/*
 * Declares an updater that adds no members to HclUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using BrineVo;

namespace Hcl.Updater.Shape
{
    class ShowObjectSelectWSUpdater : HclUpdater
    {
    }
}
