/*
 * Builds Button views from XML nodes and, on a lazy pass, fills an existing ILazyView with the
 * views loaded from a node's children. Load takes the lazy branch only when args holds exactly one
 * ILazyView; otherwise it creates a new Button and passes it to LoadAttr. LoadAttr first reads
 * every attribute, then applies the shared widget attributes and compat options. It then resolves
 * the style and the command, and sets each optional property only when its attribute was present.
 * A node with children is not expanded here: its outer XML is stored on the button through
 * SetLazyViewInfo.
 */
namespace Talretec.Frame.Loader
{
    using System;
    using System.Xml;
    using Talretec.Frame.UxXml;

    using Talretec.Controls;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;

    /// <summary>
    /// Button 의 Helper 클래스.
    /// </summary>
    public class ButtonLoader : ViewLoader
    {
        public ButtonLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node,
            ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 지연 로딩의 경우.
            if (args.Length == 1 && args[0] is ILazyView)
            {
                // Lazy branch. Any other args list, including an empty one, falls through to
                // creating a new button. The result is `lazyView as View`, so it is null when the
                // lazy object is not a View.
                ILazyView lazyView = args[0] as ILazyView;

                // With no child nodes the lazy view is returned unchanged.
                if (ViewLoader.HasChildNodes(node) == true)
                {
                    // 모든 자식을 로딩.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        // CompatOptions children are skipped, so they never become child views.
                        // Every other child is loaded with the same container type and added in
                        // document order.
                        if (child.Name == ElementName.CompatOptions)
                            continue;
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(
                            child, containerType));
                    }
                }

                return lazyView as View;
            }

            // Non-lazy path: a fresh Button whose properties all come from LoadAttr.
            Button button = new Button(this.FrameEngine.ControlEngine);
            this.LoadAttr(button, containerType, node);
            return button;
        }

        /// <summary>
        /// XML 노드에 따라서 버튼의 속성을 로딩한다.
        /// </summary>
        /// <param name="button">대상 버튼.</param>
        /// <param name="containerType">컨테이너 타입.</param>
        /// <param name="node">XML 노드.</param>
        protected void LoadAttr(Button button, ContainerType containerType, XmlNode node)
        {
            // Looks up the command named by the Command attribute. The code below allows the
            // result to be null.
            Command command = this.FrameEngine.CommandManager.GetCommand(
                Loader.ConvertString(node.Attributes[AttributeName.Command]));

            string updaterName = Loader.ConvertString(node.Attributes[AttributeName.Updater]);

            // The caption lookup receives the command. The tooltip lookup below does not.
            string caption = this.GetCaption(node.Attributes[AttributeName.Caption],
                containerType, command);

            bool? isFloatingPopup = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.IsFloatingPopup]);
            bool? hasPopupScroll = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.HasPopupScroll]);

            // The initial false is always overwritten. ToolBox and Dialog give false, and every
            // other container, such as MenuBar, gives true.
            bool? isForSmall = false;
            if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
                isForSmall = false;
            else
                isForSmall = true;

            bool specified = false;
            // GetImage may set specified through ref. The flag is read later to mark the image as
            // small.
            Image image = this.GetImage(node.Attributes[AttributeName.Image], ref specified, command, isForSmall);

            bool? hasCaption = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.HasCaption]);

            bool? isElipsis = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.IsElipsis]);

            bool? isGroup = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.IsGroup]);
            
            ButtonStyle? style = Loader.ConvertButtonStyle(node.Attributes[AttributeName.ButtonStyle]);

            string tooltip = this.GetCaption(node.Attributes[AttributeName.Tooltip], containerType);

            bool? isToggle = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.IsToggle]);

            bool? isAutoSubEnabled = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.IsAutoSubEnabled]);

            AttrType.HorizAlign captionHoriAlign = 
                Loader.ConvertHorizAlign(node.Attributes[AttributeName.CaptionHorizAlign]);

            bool? hasBorder = Loader.ConvertNullableBool(
                node.Attributes[AttributeName.HasBorder]);

            bool? isAutoPopupClosed = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAutoPopupClosed]);

            this.SetWidgetAttrs(button, node);
            // Compat options are read only from the node's first child.
            SetCompatOptions(button, node.FirstChild);

            if (style.HasValue == true)
            {
                button.ButtonStyle = style.Value;
            }
            else
            {
                // With no explicit ButtonStyle, the style is derived from four inputs: whether the
                // command has a non-empty Actor, whether the node has children, the container
                // type, and whether the element is named exactly "Button".
                button.ButtonStyle = ViewLoader.GetButtonStyle(command != null && !string.IsNullOrEmpty(command.Actor),
                    ViewLoader.HasChildNodes(node), containerType, node.Name.Equals("Button"));
            }

            button.ContainerType = containerType;
            // Combo buttons do not get CommandRef here. When a command exists, they take the
            // updater named by the command's Updater instead.
            if (button.ButtonStyle != ButtonStyle.Combo)
            {
                button.CommandRef = command;
            }
            else
            {
                if (command != null)
                    button.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(command.Updater);
            }
            // The shortcut is looked up by command name only when CommandRef ended up non-null.
            if (button.CommandRef != null)
                button.Shortcut = this.FrameEngine.ControlEngine.FrameSite.GetFirstShortCutString(command.Name);

            if (string.IsNullOrEmpty(updaterName) == false)
            {
                // Runs after the Combo branch, so an explicit Updater attribute replaces the one
                // taken from the command.
                button.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updaterName);
            }

            if (containerType == ContainerType.ToolBox)
            {
                // In a ToolBox the button height is set to fill.
                button.Height = AttrType.s_Fill;
            }

            if (isElipsis.HasValue == true)
            {
                button.IsElipsis = isElipsis.Value;
            }

            if (isGroup.HasValue == true)
            {
                button.IsGroup = isGroup.Value;
            }

            if (caption != null)
            {
                button.Caption = caption;
            } 
            
            if (image != null)
            {
                button.Image = image;
                if (specified == true)
                {
                    button.IsSmallImage = true;
                }
            }

            if (tooltip != null)
            {
                button.ToolTip = tooltip;
            }

            if (isToggle.HasValue == true)
            {
                button.IsToggle = isToggle.Value;
            }

            if (hasCaption.HasValue == true)
            {
                button.CaptionVisibility = hasCaption.Value;
            }

            if (isAutoSubEnabled.HasValue == true)
            {
                button.IsAutoPopupEnabled = isAutoSubEnabled.Value;
            }

            if (isFloatingPopup.HasValue == true)
            {
                button.IsFloatingPopup = isFloatingPopup.Value;
            }

            if (hasPopupScroll.HasValue == true && hasPopupScroll.Value == true)
            {
                // Only a true HasPopupScroll changes SubmenuResizeType. False or a missing
                // attribute leaves it as it was.
                button.SubmenuResizeType = ResizeType.HeightWithScroll;
            }

            // Assigned unconditionally, so it takes whatever ConvertHorizAlign returns even when
            // the attribute is absent.
            button.CaptionHorizAlign = captionHoriAlign;

            if (hasBorder.HasValue == true)
            {
                button.BorderVisibility = new Nullable<bool>(hasBorder.Value);
            }

            if (isAutoPopupClosed.HasValue)
            {
                button.IsAutoPopupClosed = isAutoPopupClosed.Value;
            }

            // Runs after caption, tooltip and command are set.
            SetHelpToolTip(button, containerType);

            // 자식이 있을 경우.
            if (HasChildNodes(node) == true)
            {
                // Children are not loaded now. The node's full outer XML is kept for later.
                this.SetLazyViewInfo(button, node.OuterXml);
            }
        }
    }
}
