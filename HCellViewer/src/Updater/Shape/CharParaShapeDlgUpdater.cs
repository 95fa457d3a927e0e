/*
 * Declares an updater that adds no members, so all of its behaviour is inherited from HclUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    class CharParaShapeDlgUpdater : HclUpdater
    {
    }
}
