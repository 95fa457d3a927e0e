/*
 * Creates a PreviewWidget from a "PreviewWidget" node in UX XML. Its border comes from the
 * optional HasBorder attribute.
 */
using Talretec.Controls.Widgets;
namespace HanPhoto.Loader
{
	using System;
	using System.Xml;

	using Talretec.Controls;
	using Talretec.Controls.Views;
	using Talretec.Frame;
	using Talretec.Frame.Loader;
	using Talretec.Frame.UxXml;

	public class PreviewWidgetLoader : ViewLoader
	{
		public PreviewWidgetLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{ }

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			if ((null == node) || ("PreviewWidget" != node.Name))
				return null;

			var widget = new PreviewWidget(FrameEngine.ControlEngine);

			// Read before SetWidgetAttrs and applied after it, so it is the last write to
			// BorderVisibility here. With no value, the border is left untouched.
			bool? border = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
			SetWidgetAttrs(widget, node);

			if (border.HasValue)
			{
				widget.BorderVisibility = border.Value;
			}

			return widget;
		}
	}
}
