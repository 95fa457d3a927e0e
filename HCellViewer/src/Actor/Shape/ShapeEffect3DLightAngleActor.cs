/*
 * Adds no members; the base matches its command name to pick the field.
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
    class ShapeEffect3DLightAngleActor : Shape3DNumberEditableCommonActor
    {
    }
}
