/*
 * Marker fill colour header actor that overrides nothing; FillZoneHeaderColorActor provides all of
 * its behaviour.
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
    /// 표식채우기색-색지정
    /// </summary>
    class MarkerFillZoneHeaderColorActor : FillZoneHeaderColorActor
    {
        public MarkerFillZoneHeaderColorActor()
        {
        }
    }

}
