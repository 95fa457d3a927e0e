using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Office.Controls.Widgets;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// Builds the dictionary result view from a &lt;DicCtrl&gt; node; only the shared widget
    /// attributes apply.
    /// </summary>
    public class DicCtrlLoader : ViewLoader
    {
        /// <summary>
        /// The element name the loader is registered for.
        /// </summary>
        public const string NodeName = "DicCtrl";

        public DicCtrlLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            DicCtrl dicCtrl = new DicCtrl(this.FrameEngine.ControlEngine);
            SetWidgetAttrs(dicCtrl, node);
            dicCtrl.ContainerType = containerType;
            return dicCtrl;
        }
    }
}
