/*
 * Declares a diagram actor whose behavior comes entirely from its parameter-actor base.
 */
using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Diagram
{
    class DiagramSelectAllActor : HclParamActor
    {
    }
}
