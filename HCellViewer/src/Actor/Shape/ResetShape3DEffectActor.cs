/*
 * Adds no members; all behavior comes from HclParamActor.
 */
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class ResetShape3DEffectActor : HclParamActor
    {
    }
}
