/*
 * The owner-drawn widget that PreviewWidgetLoader creates. It adds nothing to its base.
 */
namespace HanPhoto.Loader
{
	using Talretec.Controls;
	using Talretec.Controls.Widgets;

	/// <summary>
	/// PreviewWidget
	/// </summary>
	public sealed class PreviewWidget : OwnerDrawWidget
	{
		public PreviewWidget(Engine engine)
			: base(engine)
		{ }
	}
}
