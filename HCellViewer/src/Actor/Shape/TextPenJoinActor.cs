/*
 * Text outline join actor; PenJoinActor supplies all behaviour, as the constructor is empty.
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
	/// 텍스트외곽선-선접합
	/// </summary>
	class TextPenJoinActor : PenJoinActor
	{
		public TextPenJoinActor()
		{
		}
	}
}
