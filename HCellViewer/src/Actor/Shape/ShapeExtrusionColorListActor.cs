/*
 * Constructs ColorPickerActor with HclAppProperty.Key.NONE and otherwise adds no behavior of its
 * own.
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
    class ShapeExtrusionColorListActor : ColorPickerActor
    {
        public ShapeExtrusionColorListActor() : base(HclAppProperty.Key.NONE)
        {
        }
    }
}
