/*
 * Builds the ruler widget from a UX XML node. InitFrameEngine registers it under the
 * "HanPhotoRuler" name.
 */
namespace HanPhoto.Loader
{
	using System;
	using System.Xml;

	using Talretec.Controls;
	using Talretec.Controls.Views;
	using Talretec.Frame;
	using Talretec.Frame.Loader;
	using Talretec.Frame.UxXml;

	public class HanPhotoRulerLoader : ViewLoader
	{
		public HanPhotoRulerLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{ }

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			// An exact, case-sensitive name check. Null or differently named nodes yield null.
			if ((null == node) || ("HanPhotoRuler" != node.Name))
				return null;

			HanPhoto.Control.HanPhotoRuler hphotoRuler = new HanPhoto.Control.HanPhotoRuler(FrameEngine.ControlEngine);
			SetWidgetAttrs(hphotoRuler, node);
			return hphotoRuler;
		}
	}
}
