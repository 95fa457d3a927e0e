/*
 * Declares an actor that adds no members to its HclParamActor base.
 */
using Talretec.Controls;
using BrineVo;
using HclAppModule;

namespace Hcl.Actor
{
    public class HclAppModuleActor : HclParamActor
    {
    }
}
