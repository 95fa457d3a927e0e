using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// Referred to as DonCareMaker.Set(panel) by the effect updaters: when the selection has no
	/// value for an effect, the panel's value controls show no value ("don't care") instead of
	/// the last one they showed.
	/// </summary>
	internal class DonCareMaker
	{
		public DonCareMaker()
		{
		}

		/// <summary>
		/// Marks the widget and every widget inside it: spins, sliders and color buttons as don't
		/// care, checks as indeterminate. Other widgets are left as they are.
		/// </summary>
		public static void Set(Widget widget)
		{
			if (widget == null)
				return;

			if (widget is Spin)
			{
				(widget as Spin).IsDontCare = true;
			}
			else if (widget is Slider)
			{
				(widget as Slider).IsDontCare = true;
			}
			else if (widget is ColorButton)
			{
				(widget as ColorButton).IsDontCare = true;
			}
			else if (widget is Check)
			{
				(widget as Check).IsChecked = null;
			}

			Panel panel = widget as Panel;
			if (panel == null)
				return;

			foreach (Widget child in panel.Children)
			{
				Set(child);
			}
		}
	}
}
