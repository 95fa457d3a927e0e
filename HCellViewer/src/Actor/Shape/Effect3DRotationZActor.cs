/*
 * Adds no members, so it runs exactly as Effect3DRotationXActor does.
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
    class Effect3DRotationZActor : Effect3DRotationXActor
    {
    }
}
