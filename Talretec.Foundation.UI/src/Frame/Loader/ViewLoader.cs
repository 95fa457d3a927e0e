/*
 * Builds view objects from XML element nodes. An abstract base supplies shared helpers that copy
 * attributes and classify nodes, and sealed subclasses each turn one kind of element into a frame
 * window, launcher, title bar, menu bar, toolbox or toolbar panel, or status bar panel. Each Load
 * reads the attributes that are present and passes child nodes back to
 * FrameEngine.UxXmlLoader.LoadView with a container type, so nested elements are built recursively
 * by their own loaders. Most subclasses first swap the node for one read from the file named in a
 * Source attribute. The toolbox and toolbar loaders store a node's OuterXml with SetLazyViewInfo,
 * and on a second call that receives the existing instance they fill in its children.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Base for loaders that turn one XML element into a View. The container type tells the loader
    /// where the view will be placed, which changes how children and captions are built, and args
    /// carries loader-specific extras such as a parent window or an existing instance to fill.
    /// </summary>
    public abstract class ViewLoader : Loader
    {
        public abstract View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args);

        public ViewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Copies Id, Mnemonic and Guid onto the view only when the attribute exists, so a missing
        /// attribute leaves the view's current value unchanged. A Mnemonic equal to
        /// AttributeValue.None turns mnemonic support off instead of being stored, so Mnemonic
        /// keeps its previous value in that case.
        /// </summary>
        protected static void SetViewAttrs(View view, XmlNode node)
        {
            string id = ConvertId(node.Attributes[AttributeName.Id]);
            string mnemonic = ConvertString(node.Attributes[AttributeName.Mnemonic]);
            string guid = ConvertString(node.Attributes[AttributeName.Guid]);

            if (id != null)
            {
                view.Id = id;
            }

            if (mnemonic != null)
            {
                if (mnemonic == AttributeValue.None)
                {
                    view.IsSupportMnemonic = false;
                }
                else
                {
                    view.Mnemonic = mnemonic;
                }
            }
            if (guid != null)
            {
                view.Guid = guid;
            }
        }

        /// <summary>
        /// Applies the common View attributes first, then the layout and state attributes. Each
        /// converter returns null, or None for the enums, when the attribute is absent, and only
        /// present values overwrite the widget. Width and Height go through ConvertSize while the
        /// minimum sizes use ConvertInt, so the two pairs may accept different text forms.
        /// </summary>
        protected void SetWidgetAttrs(Widget widget, XmlNode node)
        {
            SetViewAttrs(widget, node);

            int? width = ConvertSize(node.Attributes[AttributeName.Width]);
            int? height = ConvertSize(node.Attributes[AttributeName.Height]);
            int? minWidth = ConvertInt(node.Attributes[AttributeName.MinWidth]);
            int? minHeight = ConvertInt(node.Attributes[AttributeName.MinHeight]);
            bool? isEnabled = ConvertNullableBool(node.Attributes[AttributeName.IsEnabled]);
            AttrType.VertAlign vertAlign = ConvertVertAlign(node.Attributes[AttributeName.VertAlign]);
            AttrType.HorizAlign horizAlign = ConvertHorizAlign(node.Attributes[AttributeName.HorizAlign]);
            AttrType.Visibility visibility = ConvertVisibility(node.Attributes[AttributeName.Visibility]);
            // The description goes through GetCaption in the HelpToolTip context rather than being
            // copied as plain text.
            string desc = GetCaption(node.Attributes[AttributeName.Desc], ContainerType.HelpToolTip);
            int? fontSize = ConvertInt(node.Attributes[AttributeName.FontSize]);
            int? tabIndex = ConvertInt(node.Attributes[AttributeName.TabIndex]);
            Thickness? margin = ConvertThickness(node.Attributes[AttributeName.Margin], FrameEngine.UxXmlLoader);

            if (width != null)
            {
                widget.Width = (double)width;
            }

            if (height != null)
            {
                widget.Height = (double)height;
            }

            if (minWidth != null)
            {
                widget.MinWidth = (double)minWidth;
            }

            if (minHeight != null)
            {
                widget.MinHeight = (double)minHeight;
            }

            if (isEnabled != null)
            {
                widget.IsEnabled = (bool)isEnabled;
            }

            if (vertAlign != AttrType.VertAlign.None)
            {
                widget.VertAlign = vertAlign;
            }

            if (horizAlign != AttrType.HorizAlign.None)
            {
                widget.HorizAlign = horizAlign;
            }

            if (visibility != AttrType.Visibility.None)
            {
                widget.Visibility = visibility;
            }

            if (desc != null)
            {
                widget.Desc = desc;
            }

            if (fontSize != null)
            {
                widget.FontSize = (int)fontSize;
            }

            if (tabIndex != null)
            {
                widget.TabIndex = (int)tabIndex;
            }

            if (margin != null)
            {
                widget.Margin = (Thickness)margin;
            }
        }

        /// <summary>
        /// Does nothing unless node is a CompatOptions element with at least one element child, as
        /// HasChildNodes judges it. In that case it builds a fresh list from the CompatItem
        /// children, ignores any other children, and replaces the widget's CompatItems. When the
        /// element has no qualifying children, the widget's existing list is left alone.
        /// </summary>
        protected void SetCompatOptions(Widget widget, XmlNode node)
        {
            if (widget == null || node == null)
            {
                return;
            }
            if (node.Name == ElementName.CompatOptions)
            {
                if (HasChildNodes(node))
                {
                    List<CompatItem> compatItems = new List<CompatItem>();

                    foreach (XmlNode item in node.ChildNodes)
                    {
                        if (item.Name == ElementName.CompatItem)
                        {
                            string option = ConvertString(item.Attributes[AttributeName.Option]);
                            string dlgId = ConvertString(item.Attributes[AttributeName.DlgId]);
                            string msg = GetCaption(item.Attributes[AttributeName.Msg], ContainerType.None);
                            CompatStyle style = ConvertCompatStyle(item.Attributes[AttributeName.Style]);
                            // Args are converted according to the style, so the style has to be
                            // parsed before them.
                            object args = ConvertArgs(style, item.Attributes[AttributeName.Args]);

                            CompatItem itemNew = new CompatItem(option, dlgId, msg, style, args);
                            compatItems.Add(itemNew);
                        }
                    }

                    widget.CompatItems = compatItems;
                }
            }
        }

        /// <summary>
        /// Panels currently receive only the widget attributes.
        /// </summary>
        protected void SetPanelAttrs(Talretec.Controls.Panels.Panel panel, XmlNode node)
        {
            SetWidgetAttrs(panel, node);
        }

        /// <summary>
        /// Attaches a help tooltip only in toolbox and toolbar containers. It prefers the widget's
        /// own CommandRef when that command has a description, and otherwise uses the command
        /// passed in if that one has a description. When neither has a description, toolbars and
        /// horizontal small toolboxes still get a tooltip from whichever command exists, with the
        /// widget's own tried first. Other toolbox kinds get no tooltip.
        /// </summary>
        protected void SetHelpToolTip(Widget widget, ContainerType containerType, Command command = null)
        {
            if (containerType != ContainerType.ToolBox && containerType != ContainerType.ToolBoxSmall && containerType != ContainerType.ToolBoxHorizSmall && containerType != ContainerType.ToolBar)
            {
                return;
            }

            // Because && binds tighter than ||, galleries are skipped in every container, while
            // Check widgets are skipped only on a toolbar.
            if (widget is ToolBoxGallery || widget is Check && containerType == ContainerType.ToolBar)
            {
                return;
            }



            Command cmd = null;
            if (widget.CommandRef != null && string.IsNullOrEmpty(widget.CommandRef.Desc) == false)
            {
                cmd = widget.CommandRef;
            }
            else if (command != null && string.IsNullOrEmpty(command.Desc) == false)
            {
                cmd = command;
            }

            if (cmd == null)
            {
                if (containerType == ContainerType.ToolBar || containerType == ContainerType.ToolBoxHorizSmall)
                {
                    cmd = widget.CommandRef != null ? widget.CommandRef : command;
                    if (cmd == null)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }


            // In the fallback path cmd.Desc may be null or empty, so the description below can end
            // up empty.
            string defaultDesc = cmd.Desc;
            HelpToolTip helpToolTip = new HelpToolTip(FrameEngine.ControlEngine);
            // The tooltip's data context and its Load target are both the widget's native
            // implementation, not the Widget wrapper.
            helpToolTip.DataContext = widget.GetNativeImpl();
            // The widget's own caption wins, and the command caption is used only when the widget
            // has none. The description follows the same rule, preferring widget.Desc.
            string caption = Controls.Views.Util.GetCaption(widget);
            if (caption != null)
            {
                helpToolTip.Caption = caption;
                
            }
            else
            {
                helpToolTip.Caption = cmd.Caption;
            }
            
            if (widget.Desc != null)
            {
                helpToolTip.Description = widget.Desc;
            }
            else
            {
                helpToolTip.Description = defaultDesc;
            }

            helpToolTip.HelpImage = GetHelpImage(cmd.HelpImage);
            helpToolTip.HelpUrl = cmd.HelpUrl;
            helpToolTip.HelpText = FrameEngine.ControlEngine.StringManager.HelpText;
            helpToolTip.Load(widget.GetNativeImpl(), containerType);
            
        }

        /// <summary>
        /// Maps the actor and popup flags to a style. An actor without a popup gives Normal, and a
        /// popup without an actor gives Combo. Both together give TwoPart, except for a button
        /// inside a Submenu, which gives Combo. Neither gives the initial Normal. For example,
        /// existsActor=true, hasPopup=true and ToolBar gives TwoPart, but the same flags with
        /// Submenu and isButton=true give Combo.
        /// </summary>
        protected static ButtonStyle GetButtonStyle(bool existsActor, bool hasPopup, ContainerType containerType = ContainerType.None, bool isButton = true)
        {
            ButtonStyle result = ButtonStyle.Normal;

            if (existsActor && !hasPopup)
            {
                result = ButtonStyle.Normal;
            }
            else if (!existsActor && hasPopup == true)
            {
                result = ButtonStyle.Combo;
            }
            else if (existsActor)
            {
                if (hasPopup)
                {
                    if (containerType == ContainerType.Submenu && isButton == true)
                    {
                        result = ButtonStyle.Combo;
                    }
                    else
                    {
                        result = ButtonStyle.TwoPart;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only if there is an element child other than CompatOptions. Text and
        /// comment nodes do not count. For example, a node whose only children are a CompatOptions
        /// element and some text returns false. ToolBox and ToolBar loading use this to decide
        /// whether to store the node for later.
        /// </summary>
        public static bool HasChildNodes(XmlNode node)
        {
            if (node.HasChildNodes == false)
            {
                return false;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == ElementName.CompatOptions)
                {
                    continue;
                }
                if (childNode.NodeType == XmlNodeType.Element)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This and the checks below return false for null. The panel, widget and compat checks
        /// delegate the actual test to UxXmlLoader, while the command, column and row checks
        /// compare element names directly.
        /// </summary>
        public static bool IsCommandItem(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            return node.Name == ElementName.CommandItem;
        }

        public bool IsPanel(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            return FrameEngine.UxXmlLoader.IsPanel(node);
        }

        public bool IsWidget(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            return FrameEngine.UxXmlLoader.IsWidget(node);
        }

        public bool IsCompatOptions(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }

            return FrameEngine.UxXmlLoader.IsCompatOptions(node);
        }

        protected static bool IsColDef(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }
            String name = node.Name;
            return name == ElementName.ColDef;
        }

        protected static bool IsRow(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }
            String name = node.Name;
            return name == ElementName.Row;
        }
    }

    /// <summary>
    /// Rebuilds an existing FrameWindow in place. args[0] must be that window and args[1] a bool
    /// that says whether the workspace content should be reloaded. Neither is checked: the bool
    /// cast throws if it is missing or of another type.
    /// </summary>
    internal sealed class FrameLoader : ViewLoader
    {
        public FrameLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            FrameWindow frame = args[0] as FrameWindow;
            bool containWorkspaceChildren = (bool)args[1];//元素是否需要加载

            //dispose
            if (frame.TitleBar != null)
            {
                // Each existing part is disposed and cleared before parsing. The child loop
                // assigns a part only when its element is present, so a part missing from the new
                // XML ends up null instead of keeping the old instance.
                frame.TitleBar.Dispose();
                frame.TitleBar = null;
            }

            if (frame.MenuBar != null)
            {
                frame.MenuBar.Dispose();
                frame.MenuBar = null;
            }

            if (frame.ToolBoxPanel != null)
            {
                frame.ToolBoxPanel.Dispose();
                frame.ToolBoxPanel = null;
            }

            if (frame.ToolBarPanel != null)
            {
                frame.ToolBarPanel.Dispose();
                frame.ToolBarPanel = null;
            }

            if (frame.StatusBarPanel != null)
            {
                frame.StatusBarPanel.Dispose();
                frame.StatusBarPanel = null;
            }

            if (frame.WorkspaceManager != null)
            {
                if (containWorkspaceChildren)
                {
                    // Workspace items are disposed only when they will be reloaded. With the flag
                    // false, both the current workspace and the Workspace element below are left
                    // untouched.
                    frame.WorkspaceManager.DisposeWorkspaceItems();
                }
            }

            if (frame.GetFloatingToolBars() != null)
            {
                frame.ClearFloatingToolBars();
            }

            //accep attributes
            int? width = ConvertInt(node.Attributes[AttributeName.Width]);
            // The frame reads its width and height with ConvertInt, unlike SetWidgetAttrs, which
            // uses ConvertSize.
            int? height = ConvertInt(node.Attributes[AttributeName.Height]);
            bool? hasMin = ConvertNullableBool(node.Attributes[AttributeName.HasMin]);
            bool? hasMax = ConvertNullableBool(node.Attributes[AttributeName.HasMax]);
            int? minWidth = ConvertInt(node.Attributes[AttributeName.MinWidth]);
            int? minHeight = ConvertInt(node.Attributes[AttributeName.MinHeight]);
            bool? isSubModalFrame = ConvertNullableBool(node.Attributes[AttributeName.IsSubModalFrame]);
            bool? hasToolContextMenu = ConvertNullableBool(node.Attributes[AttributeName.HasToolContextMenu]);
            bool? isResizable = ConvertNullableBool(node.Attributes[AttributeName.IsResizable]);

            // Id, Mnemonic and Guid are applied through the shared helper before the
            // frame-specific properties.
            SetViewAttrs(frame, node);

            if (width != null)
            {
                frame.Width = (int)width;
            }

            if (height != null)
            {
                frame.Height = (int)height;
            }
            //如果在XML中修改了窗口的宽和高，则不设置为默认最大化，否则会出现位置不确定的问题
            if ((width != null) && (height != null))
            {
                // Both dimensions must be given. A frame with only a width, for example, keeps its
                // default maximize setting.
                frame.IsDefaultMaximize = false;
            }
            if (hasMin != null)
            {
                frame.IsMinimizeButton = (bool)hasMin;
            }

            if (hasMax != null)
            {
                frame.IsMaximizeButton = (bool)hasMax;
            }

            if (minWidth != null)
            {
                frame.MinWidth = (int)minWidth;
            }

            if (minHeight != null)
            {
                frame.MinHeight = (int)minHeight;
            }

            if (isSubModalFrame != null)
            {
                frame.IsSubModalFrame = (bool)isSubModalFrame;
            }

            if (hasToolContextMenu != null)
            {
                frame.HasToolContextMenu = (bool)hasToolContextMenu;
            }

            if (isResizable != null)
            {
                frame.IsResizable = (bool)isResizable;
            }

            // Children are dispatched by element name, and unrecognised names are ignored. Most
            // parts are loaded with this frame in args so that their loaders can link back to it.
            // A repeated element of the same kind replaces the earlier assignment.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == ElementName.TitleBar)
                {
                    // TitleBarLoader returns null without a FrameWindow in args, so passing the
                    // frame here is required.
                    frame.TitleBar = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.TitleBar, frame) as TitleBar;
                }
                else if (childNode.Name == ElementName.MenuBar)
                {
                    frame.MenuBar = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.None, frame) as MenuBar;
                }
                else if (childNode.Name == ElementName.ToolBoxes)
                {
                    frame.ToolBoxPanel = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.None, frame) as ToolBoxPanel;
                }
                else if (childNode.Name == ElementName.ToolBars)
                {
                    frame.ToolBarPanel = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.None, frame) as ToolBarPanel;
                }
                else if (childNode.Name == ElementName.StatusBars)
                {
                    // Status bars are loaded without the frame argument.
                    frame.StatusBarPanel = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.None) as StatusBarPanel;
                }
                else if (childNode.Name == ElementName.Workspace && containWorkspaceChildren!=false)
                {
                    if (childNode.HasChildNodes)
                    {
                       // The workspace is not built now. Its XML is handed to the workspace
                       // manager as a string, and this happens only when the element has child
                       // nodes.
                       SetLazyViewInfo(frame.WorkspaceManager, childNode.OuterXml);
                    }
                }
                else if (childNode.Name == ElementName.FloatingToolBars)
                {
                    if (childNode.HasChildNodes)
                    {
                        foreach (XmlNode childChildNode in childNode.ChildNodes)
                        {
                            if (childChildNode.Name == ElementName.FloatingToolBar)
                            {
                                // Only FloatingToolBar children are loaded; other nodes inside the
                                // group are skipped.
                                frame.AddFloatingToolBar(FrameEngine.UxXmlLoader.LoadView(childChildNode) as FloatingToolBar);
                            }
                        }
                    }
                }
                else if (childNode.Name == ElementName.StartPage)
                {
                    // The start page is built in the Launcher container context and passed to the
                    // frame through CreateLauncher instead of a property.
                    frame.CreateLauncher(FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.Launcher) as Launcher);
                }
            }

            return frame;
        }
    }

    internal sealed class LauncherLoader : ViewLoader
    {
        public LauncherLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// With a Source attribute, the whole node is replaced by the file's node, so the
        /// attributes and children come from the file and not from the referencing element.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            Launcher launcher = new Launcher(FrameEngine.ControlEngine);
            SetViewAttrs(launcher, node);

            // The default command is looked up by the Command attribute's value; what a missing
            // attribute yields depends on GetCommand.
            Command defaultCmdRef = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
            launcher.DefaultCommandRef = defaultCmdRef;

            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Every child node is passed to LoadView and its Width is set without a null
                // check, so each child is expected to produce a Widget. Each widget is stretched
                // to fill the launcher's width.
                Widget widget = FrameEngine.UxXmlLoader.LoadView(childNode, containerType) as Widget;
                widget.Width = AttrType.s_Fill;
                launcher.AddWidget(widget);
            }

            return launcher;
        }
    }

    internal sealed class TitleBarLoader : ViewLoader
    {
        public TitleBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Requires a FrameWindow as args[0] and returns null if that argument is of another type.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            FrameWindow frame = args[0] as FrameWindow;
            if (frame == null)
            {
                return null;
            }

            TitleBar titleBar = new TitleBar(FrameEngine.ControlEngine, frame);
            SetViewAttrs(titleBar, node);

            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);
            AttrType.HorizAlign titleAlign = ConvertHorizAlign(node.Attributes[AttributeName.TitleAlign]);

            if (caption != null)
            {
                titleBar.Caption = caption;
            }
            if (titleAlign != AttrType.HorizAlign.None)
            {
                titleBar.TitleAlignment = titleAlign;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == ElementName.QuickMenu)
                {
                    // Quick-menu items are built in the ToolBar context, and frame-menu items
                    // below in the TitleBar context. The two checks are independent ifs, and
                    // children with other names are ignored.
                    foreach (XmlNode toolNode in childNode.ChildNodes)
                    {
                        titleBar.AddQuickMenu(FrameEngine.UxXmlLoader.LoadView(toolNode, ContainerType.ToolBar) as Widget);
                    }
                }
                if (childNode.Name == ElementName.FrameMenu)
                {
                    foreach (XmlNode toolNode in childNode.ChildNodes)
                    {
                        titleBar.AddFrameMenu(FrameEngine.UxXmlLoader.LoadView(toolNode, ContainerType.TitleBar) as Widget);
                    }
                }
            }

            return titleBar;
        }
    }

    internal sealed class MenuBarLoader : ViewLoader
    {
        public MenuBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// The frame is optional here. It is taken only when args holds exactly one FrameWindow, so
        /// callers such as those that pass no args get a menu bar with a null frame.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            FrameWindow frame = null;
            // The args are read before any Source replacement, so the frame still comes from the
            // caller.
            if (args != null && args.Length == 1 && args[0] is FrameWindow)
            {
                frame = args[0] as FrameWindow;
            }
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            MenuBar menuBar = new MenuBar(FrameEngine.ControlEngine, frame);
            SetViewAttrs(menuBar, node);

            bool? hasSearch = ConvertNullableBool(node.Attributes[AttributeName.HasSearch]);
            bool? hasFold = ConvertNullableBool(node.Attributes[AttributeName.HasFold]);
            bool? hasCloseDoc = ConvertNullableBool(node.Attributes[AttributeName.HasCloseDoc]);
            AttrType.Visibility visibility = ConvertVisibility(node.Attributes[AttributeName.Visibility]);

            if (hasSearch != null)
            {
                menuBar.SearchVisibility = (bool)hasSearch;
            }

            if (hasFold != null)
            {
                menuBar.FoldVisibility = (bool)hasFold;
            }

            if (hasCloseDoc != null)
            {
                menuBar.CloseDocVisibility = (bool)hasCloseDoc;
            }

            if (visibility != AttrType.Visibility.None)
            {
                menuBar.Visibility = visibility;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                Widget menuItem = FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.MenuBar) as Widget;

                // Any loaded child that is not a MainMenuItem is wrapped in a WidgetMenuItem, so
                // every item added to the bar is a MenuItemBase.
                if (!(menuItem is MainMenuItem))
                {
                    menuItem = new WidgetMenuItem(FrameEngine.ControlEngine, menuItem);
                }
                // Compat options are read only from the item's first child. SetCompatOptions
                // ignores that child unless it is a CompatOptions element.
                SetCompatOptions(menuItem, childNode.FirstChild);
                menuBar.Add(menuItem as MenuItemBase);
            }

            // A menu bar with no items is collapsed, whatever the Visibility attribute said.
            if (menuBar.Count == 0)
            {
                menuBar.Visibility = AttrType.Visibility.Collapse;
            }

            return menuBar;
        }
    }

    internal sealed class ToolBoxesLoader : ViewLoader
    {
        public ToolBoxesLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Builds the panel that holds the toolboxes. Only the caption is read, without
        /// SetViewAttrs, and each child is loaded in the ToolBox context.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            ToolBoxPanel toolBoxPanel = new ToolBoxPanel(FrameEngine.ControlEngine);

            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);
            if (caption != null)
            {
                toolBoxPanel.Caption = caption;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                toolBoxPanel.Add(FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.ToolBox) as ToolBox);
            }

            return toolBoxPanel;
        }
    }

    internal sealed class ToolBoxLoader : ViewLoader
    {
        public ToolBoxLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Works in two modes. When args holds exactly one existing ToolBox, the node's children
        /// are built into it and the same instance is returned. Otherwise a new, empty ToolBox is
        /// created.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (args.Length == 1 && args[0] is ToolBox)
            {
                // A None container defaults to ToolBoxSmall when filling the children.
                LoadChildren(args[0] as ToolBox, node, containerType == ContainerType.None ? ContainerType.ToolBoxSmall : containerType);
                return args[0] as View;
            }

            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            ToolBox toolBox = new ToolBox(FrameEngine.ControlEngine);
            SetViewAttrs(toolBox, node);

            if (HasChildNodes(node))
            {
                // The children are not built here. The XML is stored only when HasChildNodes finds
                // a real element child.
                SetLazyViewInfo(toolBox, node.OuterXml);
            }

            return toolBox;
        }

        /// <summary>
        /// In the ToolBox context, Linear and Grid children are loaded as ToolBoxSmall. The type is
        /// reset at the start of each pass so that this change does not carry over to the next
        /// child. For example, children Button, Grid, Button load as ToolBox, ToolBoxSmall,
        /// ToolBox.
        /// </summary>
        private void LoadChildren(ToolBox toolBox, XmlNode node, ContainerType type)
        {
            ContainerType orginType = type;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                type = orginType;
                if (type == ContainerType.ToolBox)
                {
                    if (ElementName.Linear == childNode.Name || ElementName.Grid == childNode.Name)
                    {
                        type = ContainerType.ToolBoxSmall;
                    }
                }
                toolBox.Add(FrameEngine.UxXmlLoader.LoadView(childNode, type) as Widget);
            }
        }
    }

    internal sealed class ToolBarsLoader : ViewLoader
    {
        public ToolBarsLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Builds the toolbar panel. Each child is loaded in the ToolBar context and cast to
        /// ToolBar, and the panel itself receives no attributes.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            ToolBarPanel toolBarPanel = new ToolBarPanel(FrameEngine.ControlEngine);

            foreach (XmlNode childNode in node.ChildNodes)
            {
                toolBarPanel.Add(FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.ToolBar) as ToolBar);
            }

            return toolBarPanel;
        }
    }

    internal sealed class ToolBarLoader : ViewLoader
    {
        public ToolBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Uses the same two modes as ToolBoxLoader. One existing ToolBar in args gets its children
        /// built in place, and otherwise a new toolbar is created whose children are stored as XML
        /// for later.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (args.Length == 1 && args[0] is ToolBar)
            {
                LoadChildren(args[0] as ToolBar, node);
                return args[0] as View;
            }

            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            ToolBar toolBar = new ToolBar(FrameEngine.ControlEngine);

            // The caption uses the incoming container type, and it is applied after the shared
            // View attributes.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);
            SetViewAttrs(toolBar, node);

            if (caption != null)
            {
                toolBar.Caption = caption;
            }

            if (HasChildNodes(node))
            {
                SetLazyViewInfo(toolBar, node.OuterXml);
            }

            return toolBar;
        }

        /// <summary>
        /// Unlike ToolBoxLoader, every child is loaded in the ToolBar context with no per-element
        /// remapping.
        /// </summary>
        private void LoadChildren(ToolBar toolBar, XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                toolBar.Add(FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.ToolBar) as Widget);
            }
        }
    }

    internal sealed class StatusBarsLoader : ViewLoader
    {
        public StatusBarsLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Builds the status bar panel. Each child is loaded in the StatusBar context and cast to
        /// StatusBar, and the panel receives no attributes.
        /// </summary>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node.Attributes[AttributeName.Source] != null)
            {
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            StatusBarPanel statusBarPanel = new StatusBarPanel(FrameEngine.ControlEngine);

            foreach (XmlNode childNode in node.ChildNodes)
            {
                statusBarPanel.Add(FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.StatusBar) as StatusBar);
            }

            return statusBarPanel;
        }
    }
}
