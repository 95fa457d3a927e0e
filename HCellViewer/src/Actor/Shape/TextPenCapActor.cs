/*
 * Text outline cap actor; PenCapActor supplies all behaviour, as the constructor is empty.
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
	/// 텍스트외곽선-선모양
	/// </summary>
	class TextPenCapActor : PenCapActor
	{
		public TextPenCapActor()
		{
		}
	}
}
