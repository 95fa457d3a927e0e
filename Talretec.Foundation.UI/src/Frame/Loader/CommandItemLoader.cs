/*
 * Turns CommandItem XML nodes into widgets, merging node attributes with a Command looked up by
 * name. Load parses the node into a CommandItemAttrs, which then flows into the Create* methods.
 * When no command is found, the default Button family is created. When the command carries its own
 * XML, the node has no children, and that XML is not CompatOptions, the command's XML is loaded as
 * the view. The node's id, guid, mnemonic, caption and image are then laid over it, and empty
 * Caption or Image properties are filled from the command through reflection. In every other case
 * the caption and image are taken from the command if missing, and the widget kind named by
 * command.Widget is created. CreateCommandItem dispatches on that name and registers each created
 * item with CheckViewEventHandler.
 */
namespace Talretec.Frame.Loader
{
    using System;
    using System.Xml;
    using System.Windows;
    using ToolTipService = System.Windows.Controls.ToolTipService;

    using Talretec.Controls;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Native;
    using Talretec.Controls.Views;

    using Talretec.Frame.UxXml;
    using Talretec.Util;
    using System.Reflection;

    /// <summary>
    /// CommandItem의 Helper 클래스.
    /// </summary>
    internal sealed class CommandItemLoader : ViewLoader
    {
        /// <summary>
        /// Property names used with reflection to read and set Caption and Image on a view whose
        /// concrete type is only known at run time.
        /// </summary>
        private static readonly string s_Caption = "Caption";
        private static readonly string s_Image = "Image";

        /// <summary>
        /// 기본 생성자.
        /// </summary>
        /// <param name="frameEngine">파라매터</param>
        public CommandItemLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        // 위젯의 특성을 설정한다.
        private void SetWidgetAttrs(Widget widget, CommandItemAttrs attrs)
        {
            // Each attribute is copied only when it was present. Null or an enum None value leaves
            // the widget's own value alone.
            if (attrs.Id != null)
            {
                widget.Id = attrs.Id;
            }

            if (attrs.Mnemonic != null)
            {
                // The value AttributeValue.None turns mnemonic support off instead of being stored
                // as the mnemonic.
                if (attrs.Mnemonic == AttributeValue.None)
                    widget.IsSupportMnemonic = false;
                else
                    widget.Mnemonic = attrs.Mnemonic;
            }

            if (attrs.Width != null)
            {
                widget.Width = attrs.Width.Value;
            }

            if (attrs.Height != null)
            {
                widget.Height = attrs.Height.Value;
            }

            if (attrs.IsEnabled != null)
            {
                widget.IsEnabled = attrs.IsEnabled.Value;
            }

            // For the enum attributes, None stands for an attribute that was not given.
            if (AttrType.VertAlign.None != attrs.VertAlign)
            {
                widget.VertAlign = attrs.VertAlign;
            }

            if (AttrType.HorizAlign.None != attrs.HorizAlign)
            {
                widget.HorizAlign = attrs.HorizAlign;
            }

            if (AttrType.Visibility.None != attrs.Visibility)
            {
                widget.Visibility = attrs.Visibility;
            }

            if ( attrs.Guid != null )
            {
                widget.Guid = attrs.Guid;
            }
        }

        // CommandItem 객체를 생성한다.
        private Widget CreateCommandItem(CommandItemAttrs attrs,
            ContainerType containerType, bool hasChild, string widgetName = null)
        {
            // A null name or Button gives a button. An unrecognised name leaves item null, and
            // null is returned without being registered.
            Widget item = null;

            if (widgetName == null || widgetName == ElementName.Button)
            {
                item = this.CreateButton(attrs, containerType, hasChild);
            }
            else if (widgetName == ElementName.RightCaptionButton)
            {
                item = this.CreateRightCaptionButton(attrs, containerType, hasChild);
            }
            else if (ElementName.Check == widgetName)
            {
                item = this.CreateCheck(attrs, containerType);
            }
            else if (ElementName.ColorPicker == widgetName)
            {
                item = this.CreateColorPicker(attrs, containerType);
            }
            else if (ElementName.ColorButton == widgetName)
            {
                item = this.CreateColorButton(attrs, containerType, hasChild);
            }
            else if (ElementName.WindowList == widgetName)
            {
                item = this.CreateWindowList(attrs, containerType);
            }
            else if (ElementName.SpinCombo == widgetName)
            {
                item = this.CreateSpinCombo(attrs, containerType);
            }


            if (item != null)
            {
                // Only non-null items are passed to CheckViewEventHandler.
                this.FrameEngine.FrameManager.CheckViewEventHandler(item);
                
            }

            return item;
        }

        // Button 타입의 CommandItem 객체를 생성한다.
        private Widget CreateButton(CommandItemAttrs attrs,
            ContainerType containerType, bool hasChild)
        {
                // main window menubar
                if (containerType == ContainerType.MenuBar)
                {
                    // In the menu bar the item is a MainMenuItem, not a Button. The forceSmall
                    // result is not used on this path.
                    MainMenuItem mainMenuItem = new MainMenuItem(FrameEngine.ControlEngine);

                    Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);
                    bool forceSmall = false;
                    Image image = GetImage(attrs.Image, ref forceSmall, command, null);

                    this.SetWidgetAttrs(mainMenuItem, attrs);
                    mainMenuItem.CommandRef = command;

                    if (attrs.Caption != null)
                    {
                        mainMenuItem.Caption = attrs.Caption;
                    }

                    if (image != null)
                    {
                        mainMenuItem.Image = image;
                    }

                    // ItemStyle is always copied from attrs before the visibility rule below reads
                    // it.
                    mainMenuItem.ItemStyle = attrs.ItemStyle;

                    if ((mainMenuItem.ItemStyle != MainMenuItemStyle.Normal && 
                            mainMenuItem.ItemStyle != MainMenuItemStyle.User  &&
                            mainMenuItem.Id != "IDC_Shape")                   || 
                        mainMenuItem.Visibility != AttrType.Visibility.Show)
                    {
                        // The item collapses when its style is neither Normal nor User and its Id
                        // is not "IDC_Shape". It also collapses when its visibility after
                        // SetWidgetAttrs is anything but Show. Example: style User with visibility
                        // Show stays visible, while style User with a Hide attribute becomes
                        // Collapse.
                        mainMenuItem.Visibility = AttrType.Visibility.Collapse;
                    }

                    if (attrs.ToolBoxId != null)
                    {
                        mainMenuItem.ToolBoxId = attrs.ToolBoxId;
                    }

                    return mainMenuItem;
                }
                // 일반 버튼
                else
                {
                    // toolbar button
                    Button button = new Button(this.FrameEngine.ControlEngine);

                    Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);
                    bool forceSmall = false;
                    Image image = GetImage(attrs.Image, ref forceSmall, command, null);
                    // The style is computed with the element treated as a button, from the
                    // command's Actor, the children and the container.
                    ButtonStyle style = GetButtonStyle(command != null && !string.IsNullOrEmpty(command.Actor), hasChild, containerType, true);

                    this.SetWidgetAttrs(button, attrs);

                    // For Combo style, CommandRef stays unset and the updater comes from the
                    // command instead. With no command, neither is set.
                    if (style != ButtonStyle.Combo)
                    {
                        button.CommandRef = command;
                    }
                    else if (command != null)
                    {
                        button.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(command.Updater);
                    }

                    // This path checks FrameSite for null before looking up the shortcut.
                    if (button.CommandRef != null && this.FrameEngine.ControlEngine.FrameSite != null)
                    {
                        button.Shortcut = this.FrameEngine.ControlEngine.FrameSite.GetFirstShortCutString(command.Name);
                    }

                    button.ButtonStyle = style;
                    button.ContainerType = containerType;

                    if (attrs.Caption != null)
                    {
                        button.Caption = attrs.Caption;
                    }

                    if (image != null)
                    {
                        button.Image = image;

                        // toolbar
                        if (forceSmall == true)
                        {
                            button.IsSmallImage = true;
                        }
                    }

                    // Always assigned. Load fills in false and true when the attributes are
                    // absent.
                    button.IsCommandChangeable = attrs.IsCommandChangeable;
                    button.IsAutoPopupClosed = attrs.IsAutoPopupClosed;

                    if (containerType == ContainerType.ToolBox)
                    {
                        // In a ToolBox the button height is set to fill.
                        button.Height = AttrType.s_Fill;
                    }

                    return button;
                }
        }

        // RightCaptionButton 타입의 CommandItem 객체를 생성한다.
        private Widget CreateRightCaptionButton(CommandItemAttrs attrs,
            ContainerType containerType, bool hasChild)
        {
            // rigth-caption button
            RightCaptionButton button = new RightCaptionButton(this.FrameEngine.ControlEngine);

            Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);
            bool forceSmall = false;
            Image image = GetImage(attrs.Image, ref forceSmall, command, null);
            // The style is computed with ContainerType.None whatever the real container is.
            // CommandRef below is set even when the style is Combo.
            ButtonStyle style = GetButtonStyle(command != null && !string.IsNullOrEmpty(command.Actor), hasChild, ContainerType.None, true);

            this.SetWidgetAttrs(button, attrs);

            button.CommandRef = command;
            if (command != null)
                button.Shortcut = this.FrameEngine.ControlEngine.FrameSite.GetFirstShortCutString(command.Name);
            button.ButtonStyle = style;
            button.ContainerType = containerType;

            if (attrs.Caption != null)
            {
                button.Caption = attrs.Caption;
            }

            if (image != null)
            {
                button.Image = image;

                // toolbar
                if (forceSmall == true)
                {
                    button.IsSmallImage = true;
                }
            }

            button.IsCommandChangeable = attrs.IsCommandChangeable;
            button.IsAutoPopupClosed = attrs.IsAutoPopupClosed;

            if (containerType == ContainerType.ToolBox)
            {
                button.Height = AttrType.s_Fill;
            }

            return button;
        }

        // Check 타입의 CommandItem 객체를 생성한다.
        private Widget CreateCheck(CommandItemAttrs attrs, ContainerType containerType)
        {
            if (containerType == ContainerType.Submenu)
            {
                // In a submenu a Check becomes a toggle button built by CreateButton with no
                // children. A Submenu container never takes the MainMenuItem branch, so the cast
                // yields a Button.
                Button button = CreateButton(attrs, containerType, false) as Button;
                if (button.IsToggle == false)
                    button.IsToggle = true;
                return button;
            }
            else
            { 
                // Outside submenus a real Check widget is made. It gets only the common
                // attributes, the command, the container and the caption.
                Talretec.Controls.Widgets.Check widget = new Talretec.Controls.Widgets.Check(this.FrameEngine.ControlEngine);
                Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);

                this.SetWidgetAttrs(widget, attrs);

                widget.CommandRef = command;
                widget.ContainerType = containerType;

                if (attrs.Caption != null)
                {
                    widget.Caption = attrs.Caption;
                }

                return widget;
            }
        }

        // ColorButton 타입의 CommandItem 객체를 생성한다.
        private ColorButton CreateColorButton(CommandItemAttrs attrs,
            ContainerType containerType, bool hasChild)
        {
            ColorButton button = new ColorButton(this.FrameEngine.ControlEngine);

            Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);
            // The style uses ContainerType.None, and it is set before SetWidgetAttrs runs.
            ButtonStyle style = GetButtonStyle(command != null && !string.IsNullOrEmpty(command.Actor), hasChild, ContainerType.None, true);
            button.ButtonStyle = style;
            button.ContainerType = containerType;

            this.SetWidgetAttrs(button, attrs);

            button.CommandRef = command;

            // Caption and Image are assigned unconditionally, so a null value from attrs or
            // GetImage overwrites the current one.
            button.Caption = attrs.Caption;

            bool forceSmall = false;
            button.Image = GetImage(attrs.Image, ref forceSmall, command, null);

            if (forceSmall == true)
            {
                button.IsSmallImage = true;
            }

            if (containerType == ContainerType.ToolBoxHorizSmall ||
                containerType == ContainerType.ToolBar)
            {
                // The caption is hidden in a small horizontal tool box and in a toolbar.
                button.CaptionVisibility = false;
            }

            return button;
        }

        // ColorPicker 타입의 CommandItem 객체를 생성한다.
        private ColorPicker CreateColorPicker(CommandItemAttrs attrs,
            ContainerType containerType)
        {
            ColorPicker widget = new ColorPicker(this.FrameEngine.ControlEngine);

            Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);

            this.SetWidgetAttrs(widget, attrs);

            // A ColorPicker gets only the common widget attributes and the command.
            widget.CommandRef = command;

            return widget;
        }

        // WindowList 타입의 CommandItem 객체를 생성한다.
        private WindowList CreateWindowList(CommandItemAttrs attrs,
            ContainerType containerType)
        {
            WindowList widget = new WindowList(this.FrameEngine.ControlEngine);

            this.SetWidgetAttrs(widget, attrs);

            // A WindowList gets only the common widget attributes and the command.
            widget.CommandRef = this.FrameEngine.CommandManager.GetCommand(attrs.Command);

            return widget;
        }

        // SpinCombo 타입의 CommandItem 객체를 생성한다.
        private SpinCombo CreateSpinCombo(CommandItemAttrs attrs,
            ContainerType containerType)
        {
            // A SpinCombo is created with null as its second constructor argument, then given the
            // common attributes and the command.
            SpinCombo widget = new SpinCombo(this.FrameEngine.ControlEngine, null);

            Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);

            this.SetWidgetAttrs(widget, attrs);

            widget.CommandRef = command;

            return widget;
        }

        /// <summary>
        /// View 의 특정 프로퍼티에 대한 값을 확인한다.
        /// </summary>
        /// <param name="view">뷰 객체.</param>
        /// <param name="propertyName">프로퍼티 명</param>
        /// <returns>null이면 true 그 외에는 false를 반환한다.</returns>
        private bool IsExistEmptyProperty(View view, string propertyName)
        {
            Type viewType = view.GetType();
            if (viewType == null)
            {
                return false;
            }

            // Returns true only when a public property with this name exists and currently holds
            // null. A missing property yields false, so callers never try to fill it.
            PropertyInfo propInfo = viewType.GetProperty(propertyName);
            if (propInfo == null)
            {
                return false;
            }

            if (propInfo.GetValue(view, null) == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 뷰를 로드하여 XML 노드의 정보로 그룹 뷰를 만든다.
        /// 지연 로딩의 경우에는 그룹에 포함될 뷰 정보를 구성만 한다.
        /// </summary>
        /// <param name="node">XML 노드.</param>
        /// <param name="containerType">컨테이너 타입.</param>
        /// <param name="args">파라미터.</param>
        /// <returns>뷰 객체.</returns>
        public override View Load(XmlNode node,
            ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 지연 로딩의 경우.
            if (args.Length == 1 && args[0] is ILazyView)
            {
                // Lazy branch. Every direct child except ContextMenu is loaded, and there is no
                // separate child check. Unlike the button loaders, CompatOptions children are not
                // skipped.
                ILazyView lazyView = args[0] as ILazyView;

                // CommentItem의 직계 자식만 로딩.
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.Name == ElementName.ContextMenu)
                        continue;
                    lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(child, containerType));
                }

                return lazyView as View;
            }

            CommandItemAttrs attrs = new CommandItemAttrs();
            // Node attributes are parsed into attrs first. Command values are merged into them
            // later, depending on the path.
            attrs.Id = Loader.ConvertId(node.Attributes[AttributeName.Id]);
            attrs.Mnemonic = Loader.ConvertString(node.Attributes[AttributeName.Mnemonic]);
            attrs.Guid = Loader.ConvertString(node.Attributes[AttributeName.Guid]);
            attrs.Width = Loader.ConvertSize(node.Attributes[AttributeName.Width]);
            attrs.Height = Loader.ConvertSize(node.Attributes[AttributeName.Height]);
            attrs.IsEnabled = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEnabled]);
            attrs.VertAlign = Loader.ConvertVertAlign(node.Attributes[AttributeName.VertAlign]);
            attrs.HorizAlign = Loader.ConvertHorizAlign(node.Attributes[AttributeName.HorizAlign]);
            attrs.Visibility = Loader.ConvertVisibility(node.Attributes[AttributeName.Visibility]);
            attrs.Command = Loader.ConvertString(node.Attributes[AttributeName.Command]);

            // The caption is read without a command or container, so the command's caption is not
            // merged in at this point.
            attrs.Caption = GetCaption(node.Attributes[AttributeName.Caption], ContainerType.None, null);

            // ToolBox and Dialog give false, and every other container gives true.
            bool? isForSmall = false;
            if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
                isForSmall = false;
            else
                isForSmall = true;

            attrs.Image = ConvertImageId(node.Attributes[AttributeName.Image], isForSmall, true);

            attrs.ToolBoxId = Loader.ConvertId(node.Attributes[AttributeName.ToolBoxId]);

            attrs.ItemStyle = Loader.ConvertMenuItemStyle(node.Attributes[AttributeName.ItemStyle]);
            // Missing attributes default to false for IsCommandChangeable and to true for
            // IsAutoPopupClosed.
            attrs.IsCommandChangeable = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsCommandChangeable]) ?? false;
            attrs.IsAutoPopupClosed = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAutoPopupClosed]) ?? true;

            Command command = this.FrameEngine.CommandManager.GetCommand(attrs.Command);

            // Command 가 없는 것은 그대로 사용
            if (command == null)
            {
                // With no command the default button family is built, since no widget name is
                // passed. A node with children stores its outer XML when the widget is an
                // ILazyView.
                Widget widget = CreateCommandItem(attrs, containerType, HasChildNodes(node));
                
                if (HasChildNodes(node) && widget is ILazyView)
                {
                    this.SetLazyViewInfo(widget as ILazyView, node.OuterXml);
                }

                SetHelpToolTip(widget, containerType);
                return widget;
            }

            XmlNode commandNode = null;

            if (!string.IsNullOrEmpty(command.XmlText))
            {
                // The command's own XML is parsed only when its XmlText is non-empty.
                commandNode = XmlUtil.CreateXmlNodeByText(command.XmlText);
            }

            // 자식이 없으면서 Command 에 다른 XML 구문이 있을 때는 해당 구문이 우선시됨
            // 단 CommandItem 은 별도의 구문으로 이어지지 않음
            if (HasChildNodes(node) == false && commandNode != null &&
                commandNode.Name != ElementName.CompatOptions)
            {
                // The command's XML decides the view type. The node's attributes are then laid
                // over it, and a null view is returned as is.
                View view = this.FrameEngine.UxXmlLoader.LoadView(commandNode, containerType);
                if (view == null)
                    return view;

                string text = null;

                if (attrs.Id != null)
                {
                    view.Id = attrs.Id;
                }

                if (attrs.Guid != null)
                {
                    view.Guid = attrs.Guid;
                }

                if (attrs.Mnemonic != null)
                {
                    view.Mnemonic = attrs.Mnemonic;
                }

                if (attrs.Caption != null)
                {
                    text = attrs.Caption;
                    // A caption from the node is set by reflection and remembered in text for the
                    // tooltip.
                    ReflectionUtil.SetProperty(view, s_Caption, text);
                }

                if (attrs.Image != null)
                {
                    bool bForceSmall = false;
                    // The image comes from the node's converted id. The forceSmall result is
                    // discarded.
                    ReflectionUtil.SetProperty(view, s_Image,
                        GetImage(attrs.Image, ref bForceSmall, null, null));
                }

                if (view is Button)
                {
                    (view as Button).IsAutoPopupClosed = attrs.IsAutoPopupClosed;
                }
                
                // Command 에 정의되어 있고, XML 노드에 정의되지 않은 속성은 Command 값으로 채움
                // 단 Visibility Width Height 은 command 에 설정된 값을 사용할 수 없음
                // CommandItem 에는 위의 속성이 없고 Command 맴버에는 CaptionRef, ImageRef 가 있어서 치환함
                if (IsExistEmptyProperty(view, s_Caption) && text == null)
                {
                    // The command's caption is used only when the view has a Caption property, it
                    // is still null, and the node gave no caption. Example: a node with no Caption
                    // over command XML with no caption takes command.Caption, and text becomes
                    // that caption.
                    text = command.Caption;
                    ReflectionUtil.SetProperty(view, s_Caption, text);
                }

                if (IsExistEmptyProperty(view, s_Image))
                {
                    bool isSmallImage = false;

                    // toolbaritem, menuitem 에 기본적으로 들어가므로
                    // toolbox 항목이 비지 않게 large image 를 수용
                    if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
                    {
                        // An empty Image is filled from the command: its large image in ToolBox or
                        // Dialog, and its small image elsewhere.
                        ReflectionUtil.SetProperty(view, s_Image,
                            GetImage(command.LargeImage, ref isSmallImage, null, null));
                    }
                    else
                    {
                        ReflectionUtil.SetProperty(view, s_Image,
                            GetImage(command.SmallImage, ref isSmallImage, null, null));
                    }
                }

                // IDC_ 로 시작하지 않는 버튼이나 CommandIem 비활성화 되는 이슈
                if (view is Widget && ToolTipService.GetToolTip((view as Widget).GetNativeImpl()) == null)
                {
                    // A help tooltip is added, with the command, only when the native element has
                    // no tooltip yet.
                    SetHelpToolTip(view as Widget, containerType, command);
                }

                if (text != null && view is Widget)
                {
                    // When the tooltip is a HelpToolTip, its caption is set to the final caption
                    // text.
                    var toolTip = ToolTipService.GetToolTip((view as Widget).GetNativeImpl());
                    if (toolTip is HelpToolTip)
                    {
                        (toolTip as HelpToolTip).Caption = text;
                    }
                }

                return view;
            }
            else
            {
                // 이 곳을 탔다는 것은 일반 버튼일 것
                if (attrs.Caption == null)
                {
                    // Reached when the node has children, the command has no XML, or that XML is a
                    // CompatOptions node. A missing caption falls back to the command's caption.
                    attrs.Caption = command.Caption;
                }

                // The command's image is used only when the node has no Image attribute at all. An
                // attribute present but converted to null keeps the image null.
                if (attrs.Image == null && node.Attributes[AttributeName.Image] == null)
                {
                    if (containerType == ContainerType.ToolBox || containerType == ContainerType.Dialog)
                    {
                        attrs.Image = command.LargeImage;
                    }
                    else
                    {
                        attrs.Image = command.SmallImage;
                    }
                }

                // toolbar
                Widget widget = CreateCommandItem(attrs, containerType, HasChildNodes(node), command.Widget);

                // COMPAT OPTION
                if (IsCompatOptions(commandNode))
                {
                    // The widget above was created with the kind named by command.Widget, where
                    // null means the Button family. Compat options come from the command's parsed
                    // XML only when IsCompatOptions accepts it.
                    SetCompatOptions(widget, commandNode);
                }

                // 자식이 있을 경우
                if (HasChildNodes(node) && widget is ILazyView)
                {
                    // A node with children stores its outer XML on the widget when the widget is
                    // an ILazyView.
                    this.SetLazyViewInfo(widget as ILazyView, node.OuterXml);
                }

                SetHelpToolTip(widget, containerType);
                return widget;
            }
        }

        /// <summary>
        /// 속성 처리용 구조체.
        /// </summary>
        private sealed class CommandItemAttrs
        {
            /// <summary>
            /// ID.
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// 마뉴모닉.
            /// </summary>
            public string Mnemonic { get; set; }

            /// <summary>
            /// 너비.
            /// </summary>
            public int? Width { get; set; }

            /// <summary>
            /// 높이.
            /// </summary>
            public int? Height { get; set; }

            /// <summary>
            /// 활성화 여부.
            /// </summary>
            public bool? IsEnabled { get; set; }

            /// <summary>
            /// 수직 배치.
            /// </summary>
            public AttrType.VertAlign VertAlign { get; set; }

            /// <summary>
            /// 수평 배치.
            /// </summary>
            public AttrType.HorizAlign HorizAlign { get; set; }

            /// <summary>
            /// 표시 여부.
            /// </summary>
            public AttrType.Visibility Visibility { get; set; }

            /// <summary>
            /// 커맨드.
            /// </summary>
            public string Command { get; set; }

            /// <summary>
            /// 설명 속성.
            /// </summary>
            public string Caption { get; set; }

            /// <summary>
            /// 이미지.
            /// </summary>
            public string Image { get; set; }

            /// <summary>
            /// 도구상자 ID.
            /// </summary>
            public string ToolBoxId { get; set; }

            /// <summary>
            /// 메인 메뉴 아이템 스타일.
            /// </summary>
            public MainMenuItemStyle ItemStyle { get; set; }

            /// <summary>
            /// 커맨드의 Caption 속성 변경 여부.
            /// </summary>
            public bool IsCommandChangeable { get; set; }

            /// <summary>
            /// 버튼 클릭 이후 PopUp의 자동 종료 여부.
            /// </summary>
            public bool IsAutoPopupClosed { get; set; }

            /// <summary>
            /// 그룹 식별자.
            /// </summary>
            public string Guid { get; set; }
        }
    }
}
