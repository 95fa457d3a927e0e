using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// Referred to as DonCareMaker.Set(panel) by the effect updaters.
	/// </summary>
	internal class DonCareMaker
	{
		public DonCareMaker()
		{
		}
	}
}
