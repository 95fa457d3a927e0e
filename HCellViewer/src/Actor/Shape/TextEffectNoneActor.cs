/*
 * Text effect actor for tables and charts that adds nothing to HclParamActor, whose behaviour
 * applies unchanged.
 */
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Hcl;
using Hcl.Actor;
using BriraTor;
using Talretec.Office.UI;
using Talretec.Foundation.Interface;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 표/차트 글꼴-효과-(없음)
	/// </summary>
	class TextEffectNoneActor : HclParamActor
	{
		public TextEffectNoneActor()
		{
		}


	}


}
