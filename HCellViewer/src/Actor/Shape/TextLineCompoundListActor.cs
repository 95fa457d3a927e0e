/*
 * Text outline compound-line list actor with an empty constructor; LineCompoundListActor provides
 * all of its behaviour.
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
	/// 텍스트외곽선-겹선종류
	/// </summary>
	class TextLineCompoundListActor : LineCompoundListActor
	{
		public TextLineCompoundListActor()
		{
		}

	}
}
