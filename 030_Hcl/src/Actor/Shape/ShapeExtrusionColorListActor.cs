using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Actor.Observer;
using Hcl.Actor.Sheet;
using Hcl.Actor.Workbook;
using Hcl.Controls;
using Hcl.Controls.Widgets;
using Hcl.Extension;
using HclAppModule;
using HnmFormat;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Color picker for the extrusion color. It passes no property key to the base picker, so no
    /// app property is tied to it.
    /// </summary>
    class ShapeExtrusionColorListActor : ColorPickerActor
    {
        public ShapeExtrusionColorListActor() : base(HclAppProperty.Key.NONE)
        {
        }
    }
}
