/*
 * Adds no members; the inherited GetParameterSet picks the step from button or command.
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
    class RotationXRightActor : RotationXLeftActor
    {

    }
}
