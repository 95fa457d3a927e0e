/*
 * Builds an XCanvas from an element named XCanvas. It reads optional size, border, tooltip and
 * stretch attributes and applies only those present. It also subscribes the canvas's OnSizeChanged
 * to the native element's SizeChanged, so each resize calls UpdateSource and requests a new
 * bitmap. XCanvas.Dispose removes that subscription.
 */
using System;
using System.Windows;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Controls.Native;

namespace Hwp.XControl
{
    public class XCanvasLoader : ViewLoader
    {
        public XCanvasLoader(FrameEngine frameEngine) : base(frameEngine) { }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || "XCanvas" != node.Name)
                return null;
            XCanvas view = XCanvas.Create(FrameEngine.ControlEngine);
            // The SizeChanged subscription below requires the native implementation to be an
            // OwnerDrawWidgetImpl.
            OwnerDrawWidgetImpl impl = view.GetNativeImpl() as OwnerDrawWidgetImpl;
            Nullable<double> defaultWidth = Talretec.Frame.Loader.Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            Nullable<double> defaultHeight = Talretec.Frame.Loader.Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            Nullable<bool> border = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            // The tooltip comes from the literal attribute name tooltip, and an empty or missing
            // value leaves ToolTip unset.
            string info = GetCaption(node.Attributes["tooltip"], containerType, null);
            Nullable<bool> isStretch = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.IsStretch]);

            impl.SizeChanged += new SizeChangedEventHandler(view.OnSizeChanged);
            if (border.HasValue)
                view.BorderVisibility = border.Value;
            if (defaultWidth.HasValue)
                view.DefaultWidth = defaultWidth.Value;
            if (defaultHeight.HasValue)
                view.DefaultHeight = defaultHeight.Value;
            if (false == string.IsNullOrEmpty(info))
                view.ToolTip = info;
            if (isStretch.HasValue)
                view.IsStretch = isStretch.Value;

            // Here generic widget attributes are applied after the specific ones, the reverse of
            // the combo loaders.
            SetWidgetAttrs(view, node);
            return view;
        }
    }
}
