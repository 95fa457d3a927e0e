/*
 * Gradation-kind list for text fill; its only change from FillGradationListActor is the
 * TEXTFILLGRADIENT parameter type set in the constructor.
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
	/// 텍스트색채우기-그러데이션종류설정4
	/// </summary>
	class TextFillGradationListActor : FillGradationListActor
	{

		public TextFillGradationListActor()
		{

			ParameterType = ParameterType.TEXTFILLGRADIENT;
		}

	}


}
