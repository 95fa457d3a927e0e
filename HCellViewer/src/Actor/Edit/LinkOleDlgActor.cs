/*
 * Declares an app module actor that adds nothing to its base.
 */
using Hcl.Dialog;
using Talretec.Office.Dlg;
using BriraTor;

namespace Hcl.Actor.Edit
{
    internal class LinkOleDlgActor : HclAppModuleActor
    {
    }
}
