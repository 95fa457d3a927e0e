/*
 * Adapts the generic list loader to XPrinterList elements by overriding two hooks. The node check
 * accepts only elements named XPrinterList, and the factory creates an XPrinterList on the control
 * engine with the given data source.
 */
using System.Collections.Generic;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;

namespace Hwp.XControl
{
    public class XPrinterListLoader : ListLoader
    {
        public XPrinterListLoader(FrameEngine frameEngine) : base(frameEngine) { }

        protected override Talretec.Controls.Widgets.List Create(DataSource ds)
        {
            return XPrinterList.Create(FrameEngine.ControlEngine, ds);
        }

        protected override bool CheckXmlValidatation(XmlNode node)
        {
            if (node == null || "XPrinterList" != node.Name)
                return false;
            return true;
        }
    }
}
