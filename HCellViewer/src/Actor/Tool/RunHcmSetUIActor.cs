/*
 * Declares a parameter actor that adds nothing to HclParamActor.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


namespace Hcl.Actor.Tool
{
    class RunHcmSetUIActor :  HclParamActor 
    {
        
    }
}
