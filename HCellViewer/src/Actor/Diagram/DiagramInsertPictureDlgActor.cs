/*
 * Reuses the picture insert dialog actor, unchanged, for diagrams.
 */
using Talretec.Controls;
using BriraTor;
using Hcl.Actor.Insert;

namespace Hcl.Actor.Diagram
{
    class DiagramInsertPictureDlgActor : InsertPictureDlgActor
    {
    }
}
