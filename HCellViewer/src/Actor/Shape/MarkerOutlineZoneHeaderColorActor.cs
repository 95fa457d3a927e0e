/*
 * Marker outline colour header actor that overrides nothing; OutlineZoneHeaderColorActor provides
 * all of its behaviour.
 */
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 표식윤곽선-색지정
    /// </summary>
    class MarkerOutlineZoneHeaderColorActor : OutlineZoneHeaderColorActor
	{

        public MarkerOutlineZoneHeaderColorActor()
		{
		}


	}
}
