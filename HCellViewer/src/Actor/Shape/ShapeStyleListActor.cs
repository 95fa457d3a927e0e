using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HclAppModule;
using BriraTor;
using Talretec.Controls.Views;
using Talretec.Office.Util;

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Shape style gallery; everything but the parameter type is inherited.
    /// </summary>
    class ShapeStyleListActor : Hcl.Actor.HclSelectEditableActor
    {        
        public ShapeStyleListActor()
        {
            // Marks the chosen item's parameters as a shape style.
            ParameterType = HclAppModule.ParameterType.ShapeStyle;
        }
    }
}
