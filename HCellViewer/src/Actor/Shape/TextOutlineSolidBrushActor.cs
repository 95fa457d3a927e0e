/*
 * Text outline brush actor shared by several fill kinds; OutlineSolidBrushActor provides all of
 * its behaviour.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;


using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트외곽선-단색, 그러데이션색지정,무늬,질감공통
	/// </summary>
	class TextOutlineSolidBrushActor : OutlineSolidBrushActor
	{

		public TextOutlineSolidBrushActor()
		{
		}
	}
}
