/*
 * Builds a Linear panel from XML and loads its child elements immediately rather than lazily. It
 * reads the orientation, border, command, updater and radio-owner attributes, applies the shared
 * panel attributes, and copies each value that is present onto the panel. Command and updater
 * names are resolved to objects through the frame engine's CommandManager and the ControlEngine's
 * UpdaterManager. Each child is then loaded through UxXmlLoader with a container type that may be
 * adjusted for toolbox layouts, adjusted further by its type, and appended in document order.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using static Talretec.Foundation.Interface.AttrType;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// Widgetローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class LinearLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public LinearLoader(FrameEngine frameEngine) : base(frameEngine) { }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// ローダ
        /// </summary>
        /// <param name="node">読み込み対象Xml</param>
        /// <param name="containerType">格納先コンテナの種類</param>
        /// <returns>Widgetのデータモデル</returns>
        //-----------------------------------------------------------
        //***********************************************************
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Linear linear = new Linear(this.FrameEngine.ControlEngine);
            
            bool? isVert = ConvertNullableBool(node.Attributes[AttributeName.IsVert]);
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            // These hold names, not objects; they are looked up further down and skipped when null
            // or empty.
            string commandName = ConvertString(node.Attributes[AttributeName.Command]);
            string updaterName = ConvertString(node.Attributes[AttributeName.Updater]);

            bool? isRadioOwner = ConvertNullableBool(node.Attributes[AttributeName.IsRadioOwner]);

            SetPanelAttrs(linear, node);

            // Orientation must be settled before the child loop, which reads linear.Vert to choose
            // the container type for children.
            if (isVert.HasValue)
            {
                linear.Vert = isVert.Value;
            }
            if (hasBorder.HasValue)
            {
                linear.BorderVisibility = hasBorder.Value;
            }
            if (!String.IsNullOrEmpty(commandName))
            {
                linear.CommandRef = this.FrameEngine.CommandManager.GetCommand(commandName);
            }
            if (!String.IsNullOrEmpty(updaterName))
            {
                linear.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updaterName);
            }

            if (isRadioOwner.HasValue)
            {
                linear.IsRadioOwner = isRadioOwner.Value;
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                // In a small toolbox, a horizontal panel loads its children as ToolBoxHorizSmall.
                // Because containerType itself is reassigned, the switch happens on the first
                // child and holds for all later ones. For example, ToolBoxSmall with isVert false
                // gives every child ToolBoxHorizSmall, while isVert true leaves them ToolBoxSmall.
                if ((containerType == ContainerType.ToolBoxSmall) && (!linear.Vert))
                {
                    containerType = ContainerType.ToolBoxHorizSmall;
                }
                // Results that are not Widgets, including null, become null through the as-cast
                // and are never added.
                Widget childView = this.FrameEngine.UxXmlLoader.LoadView(child, containerType) as Widget;
                if (childView != null)
                {
                    // Inside a submenu, buttons are switched to SubmenuPanel after loading, which
                    // overrides the container type they were loaded with.
                    if (containerType == ContainerType.Submenu && childView is Button)
                    {
                        (childView as Button).ContainerType = ContainerType.SubmenuPanel;
                    }
                    // All three toolbox variants, including the ToolBoxHorizSmall chosen above,
                    // centre their non-separator children vertically. Separators keep their own
                    // alignment.
                    if (containerType == ContainerType.ToolBox ||
                        containerType == ContainerType.ToolBoxSmall ||
                        containerType == ContainerType.ToolBoxHorizSmall)
                    {
                        if (!(childView is Separator))
                        {
                            childView.VertAlign = Talretec.Foundation.Interface.AttrType.VertAlign.Middle;
                        }
                    }
                    linear.Add(childView);
                }
            }

            return linear;
        }
    }
}
