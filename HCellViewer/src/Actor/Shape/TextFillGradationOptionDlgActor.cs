/*
 * Configures the base class for tab 2, zone and detail tab IDC_Fill, detail index 2; the text
 * hatch and texture option actors use detail indices 3 and 4.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Hcl;
using HclAppModule;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 텍스트색채우기-그러데이션
	/// </summary>
	class TextFillGradationOptionDlgActor : FillGradationOptionDlgActor
	{

		public TextFillGradationOptionDlgActor()
		{
			TabIndex = 2;
			ZoneId = "IDC_Fill";
			DetailTabId = "IDC_Fill";
			DetailTabIndex = 2;
		}
	}
}
