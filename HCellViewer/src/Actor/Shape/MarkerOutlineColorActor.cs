/*
 * Marker outline palette colour actor that overrides nothing; OutlineColorActor provides all of
 * its behaviour.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 팔레트색선택
    /// </summary>
    class MarkerOutlineColorActor : OutlineColorActor
	{
		public MarkerOutlineColorActor()
		{
		}


	}
}
