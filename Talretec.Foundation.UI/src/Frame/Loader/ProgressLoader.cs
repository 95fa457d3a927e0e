/*
 * Builds a Progress view from a markup node. Minimum, maximum and current value are set only where
 * the node supplies them, and the container type it is placed in is always recorded.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using AttributeName = Talretec.Frame.UxXml.AttributeName;

namespace Talretec.Frame.Loader
{
	internal sealed class ProgressLoader : ViewLoader
	{
		public ProgressLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			Progress progress = new Progress(FrameEngine.ControlEngine);

			Double? min = ConvertDouble(node.Attributes[AttributeName.Min]);
			Double? max = ConvertDouble(node.Attributes[AttributeName.Max]);
			Double? cur = ConvertDouble(node.Attributes[AttributeName.Cur]);

			SetWidgetAttrs(progress, node);

			// Min and max are assigned before the current value, so the current value is set once
			// the new range is in place.
			if (min.HasValue)
			{
				progress.Min = min.Value;
			}
			if (max.HasValue)
			{
				progress.Max = max.Value;
			}
			if (cur.HasValue)
			{
				progress.Cur = cur.Value;
			}

			progress.ContainerType = containerType;
			return progress;
		}
	}
}
