/*
 * Loads an XButton from an element named XButton and returns null for any other node. The
 * inherited LoadAttr applies the usual button attributes, so the only difference from a plain
 * button load is the created type.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hwp.XControl
{
    public class XButtonLoader : ButtonLoader
    {
        public XButtonLoader(FrameEngine frameEngine) : base(frameEngine) { }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
	    {    
            if (node == null || "XButton" != node.Name)
			    return null;
            
			XButton view = XButton.Create(FrameEngine.ControlEngine);
			LoadAttr(view, containerType, node);
            
            return view;
        }
    }
}
