/*
 * Declares an app module actor whose behavior comes entirely from its base.
 */
using Hcl.Dialog;
using Talretec.Controls;
using BriraTor;

namespace Hcl.Actor.Edit
{
    internal class OleObjectActor : HclAppModuleActor
    {
    }
}
