/*
 * Builds individual UI widgets from XML layout elements, with one sealed ViewLoader subclass per
 * widget kind. Each Load method creates the control on the frame engine's ControlEngine and reads
 * attributes through the Loader converters. It applies the shared attributes with SetWidgetAttrs,
 * then the kind-specific values, and resolves the command name through the CommandManager. Nested
 * elements go back through UxXmlLoader.LoadView, which dispatches to the loader for each child
 * element. Expander and Zone can also store their markup as lazy-view info while collapsed; a
 * later call that passes an ILazyView as the only argument fills that object's Children.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
	/// <summary>
	/// Turns a symbol element into a Symbol widget, mapping grid, drop, mouse-over, layout, zoom,
	/// border and empty-text attributes onto it.
	/// </summary>
	internal sealed class SymbolLoader : ViewLoader
	{
		public SymbolLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		/// <summary>
		/// Every optional attribute is read as a nullable and assigned only when it has a value, so
		/// an absent attribute leaves the widget's constructor default in place. The shared
		/// attributes go through SetWidgetAttrs before the symbol-specific ones, so a value set
		/// here is the last write to its property.
		/// </summary>
		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var widget = new Symbol( this.FrameEngine.ControlEngine );
			var command = this.FrameEngine.CommandManager.GetCommand( Loader.ConvertString( node.Attributes[ AttributeName.Command ] ) );
			var grid = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsGrid ] );
			var enableDrop = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsEnableDrop ] );
			var enableMouseOver = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsEnableMouseOver ] );
			var rowCount = Loader.ConvertInt( node.Attributes[ AttributeName.RowCount ] );
			var colCount = Loader.ConvertInt( node.Attributes[ AttributeName.ColCount ] );
			var itemWidth = Loader.ConvertDouble( node.Attributes[ AttributeName.ItemWidth ] );
			var itemHeight = Loader.ConvertDouble( node.Attributes[ AttributeName.ItemHeight ] );
			var fixedColCount = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsFixedColCount ] );
			var enableZoom = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsEnableZoom ] );
			var border = Loader.ConvertNullableBool( node.Attributes[ AttributeName.HasBorder ] );
			var zoomRatio = Loader.ConvertDouble( node.Attributes[ AttributeName.ZoomRatio ] );
			// The empty text is resolved like a caption, using the container type, rather than
			// read as a raw string.
			string emptyText = GetCaption( node.Attributes[ AttributeName.EmptyText ], containerType, null );

			SetWidgetAttrs( widget, node );

			widget.CommandRef = command;
			widget.ContainerType = containerType;

			if ( grid.HasValue ) widget.IsGrid = grid.Value;
			if ( enableDrop.HasValue ) widget.IsEnableDrop = enableDrop.Value;
			if ( enableMouseOver.HasValue ) widget.IsEnableMouseOver = enableMouseOver.Value;
			if ( rowCount.HasValue ) widget.RowCount = rowCount.Value;
			if ( colCount.HasValue ) widget.ColCount = colCount.Value;
			if ( itemWidth.HasValue ) widget.ItemWidth = itemWidth.Value;
			if ( itemHeight.HasValue ) widget.ItemHeight = itemHeight.Value;
			// The fixed-column attribute lands on IsFixColCount, and HasBorder below lands on
			// BorderVisibility; the attribute and property names differ.
			if ( fixedColCount.HasValue ) widget.IsFixColCount = fixedColCount.Value;
			if ( enableZoom.HasValue ) widget.IsEnableZoom = enableZoom.Value;
			if ( zoomRatio.HasValue ) widget.ZoomRatio = zoomRatio.Value;
			// The empty-text check rejects both null and empty: an attribute that resolves to ""
			// leaves EmptyText untouched. Captions in the other loaders are only checked for null.
			if ( ! string.IsNullOrEmpty( emptyText ) ) widget.EmptyText = emptyText;
			if ( border.HasValue ) widget.BorderVisibility = border.Value;

			return widget;
		}
	}

	/// <summary>
	/// Turns an attribute-grid element into an AttributeGrid with optional grouping, sorting and
	/// default size.
	/// </summary>
	internal sealed class AttributeGridLoader : ViewLoader
	{
		public AttributeGridLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var widget = new AttributeGrid( this.FrameEngine.ControlEngine );
			var command = this.FrameEngine.CommandManager.GetCommand( Loader.ConvertString( node.Attributes[ AttributeName.Command ] ) );
			var group = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsGroup ] );
			var sort = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsSort ] );
			var defaultWidth = Loader.ConvertDouble( node.Attributes[ AttributeName.DefaultWidth ] );
			var defaultHeight = Loader.ConvertDouble( node.Attributes[ AttributeName.DefaultHeight ] );

			SetWidgetAttrs( widget, node );

			widget.CommandRef = command;
			widget.ContainerType = containerType;

			// DefaultWidth and DefaultHeight take the nullable itself rather than .Value. The
			// HasValue guard therefore only stops a null from replacing an existing value.
			if ( defaultWidth.HasValue ) widget.DefaultWidth = defaultWidth;
			if ( defaultHeight.HasValue ) widget.DefaultHeight = defaultHeight;
			if ( group.HasValue ) widget.IsGroup = group.Value;
			if ( sort.HasValue ) widget.Sort = sort.Value;

			return widget;
		}
	}

	/// <summary>
	/// Turns a data-grid element into a DataGrid with a command and optional default size.
	/// </summary>
	internal sealed class DataGridLoader : ViewLoader
	{
		public DataGridLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		/// <summary>
		/// Unlike most loaders here, this one runs SetWidgetAttrs before reading the command and
		/// sizes, and it never assigns ContainerType.
		/// </summary>
		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var widget = new DataGrid( this.FrameEngine.ControlEngine );

			SetWidgetAttrs( widget, node );

			var command = this.FrameEngine.CommandManager.GetCommand( Loader.ConvertString( node.Attributes[ AttributeName.Command ] ) );
			var defaultWidth = Loader.ConvertDouble( node.Attributes[ AttributeName.DefaultWidth ] );
			var defaultHeight = Loader.ConvertDouble( node.Attributes[ AttributeName.DefaultHeight ] );

			widget.CommandRef = command;

			if ( defaultWidth.HasValue ) widget.DefaultWidth = defaultWidth;
			if ( defaultHeight.HasValue ) widget.DefaultHeight = defaultHeight;

			return widget;
		}
	}

	/// <summary>
	/// Turns a date-picker element into a DatePicker that carries only the common attributes and a
	/// command.
	/// </summary>
	internal sealed class DatePickerLoader : ViewLoader
	{
		public DatePickerLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var widget = new DatePicker( this.FrameEngine.ControlEngine );
			var command = this.FrameEngine.CommandManager.GetCommand( Loader.ConvertString( node.Attributes[ AttributeName.Command ] ) );

			SetWidgetAttrs( widget, node );

			widget.CommandRef = command;

			return widget;
		}
	}

	/// <summary>
	/// Turns an expander element into an Expander whose single child view is built right away when
	/// expanded, or deferred as lazy-view info when collapsed.
	/// </summary>
	internal sealed class ExpanderLoader : ViewLoader
	{
		public ExpanderLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		/// <summary>
		/// The method has two modes. A call whose only extra argument is an ILazyView fills that
		/// object and returns it. Any other call builds a new Expander from the attributes.
		/// </summary>
		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			#region Lazy
			// Lazy mode needs exactly one argument that is an ILazyView. Two arguments, or one of
			// another type, fall through to the normal path.
			if ( args.Length == 1 && args[ 0 ] is ILazyView )
			{
				var widget = args[ 0 ] as ILazyView;

				// Only an element with exactly one child node is handled. The child is loaded only
				// when it is a command item, a panel or a widget. With zero or several children,
				// the lazy object is returned without new children.
				if ( HasChildNodes( node ) && node.ChildNodes.Count == 1 )
				{
					var child = node.ChildNodes[ 0 ];
					if ( IsCommandItem( child ) || IsPanel( child ) || IsWidget( child ) )
						widget.Children.Add( this.FrameEngine.UxXmlLoader.LoadView( child, containerType, new object[] { } ) );
				}

				// The ILazyView is handed back cast to View; the as cast yields null if the object
				// isn't also a View.
				return widget as View;
			}
			#endregion			
			var expander = new Expander( this.FrameEngine.ControlEngine );
			var caption = GetCaption( node.Attributes[ AttributeName.Caption ], containerType, null );
			var isExpand = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsExpand ] );
			var isChecked = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsChecked ] );
			var isSupportAni = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsSupportAni ] );
			var isForcedUpdate = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsForcedUpdate ] );
			var command = this.FrameEngine.CommandManager.GetCommand( Loader.ConvertString( node.Attributes[ AttributeName.Command ] ) );

			SetWidgetAttrs( expander, node );

			expander.ContainerType = containerType;
			expander.CommandRef = command;

			if ( caption != null ) expander.Caption = caption;
			if ( isExpand.HasValue ) expander.IsExpand = isExpand.Value;
			if ( isChecked.HasValue ) expander.IsChecked = isChecked.Value;
			if ( isSupportAni.HasValue ) expander.IsSupportAni = isSupportAni.Value;
			if ( isForcedUpdate.HasValue ) expander.IsForcedUpdate = isForcedUpdate.Value;

            // Content follows the same one-child rule as the lazy branch. An element with two or
            // more children gets neither a child view nor lazy info.
            if (HasChildNodes(node) && node.ChildNodes.Count == 1)
            {
                // The test reads expander.IsExpand after the attribute was applied. When the
                // attribute is missing, the Expander's own default decides whether the child is
                // built now.
                if(expander.IsExpand)
                {
                    var child = node.ChildNodes[0];
                    if (IsCommandItem(child) || IsPanel(child) || IsWidget(child))
                        expander.Child = this.FrameEngine.UxXmlLoader.LoadView(child, containerType, new object[] { });
                }
                else
                {
                    // Lazy를 처리할수 있도록 추가.
                    SetLazyViewInfo(expander, node.OuterXml);
                }
            }

			return expander;
		}
	}

	/// <summary>
	/// Turns a zone element into a Zone with an optional header view and a body that is built at
	/// once or deferred as lazy-view info.
	/// </summary>
	internal sealed class ZoneLoader : ViewLoader
	{
		public ZoneLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			#region Lazy
			// Lazy mode: the zone's markup is scanned for a Body element with exactly one child.
			// The first such child that is a command item, panel or widget is loaded into the lazy
			// object, and the loop then stops.
			if ( args.Length == 1 && args[ 0 ] is ILazyView )
			{
				var widget = args[ 0 ] as ILazyView;

				if ( HasChildNodes( node ) )
				{
					foreach ( System.Xml.XmlNode sub in node.ChildNodes )
					{
						if ( sub.Name == ElementName.Body && sub.HasChildNodes && sub.ChildNodes.Count == 1 )
						{
							var child = sub.ChildNodes[ 0 ];
							if ( IsCommandItem( child ) || IsPanel( child ) || IsWidget( child ) )
							{
								widget.Children.Add( this.FrameEngine.UxXmlLoader.LoadView( child, containerType, new object[] { } ) );

								break;
							}
						}
					}
				}

				return widget as View;
			}
			#endregion
			var zone = new Zone( this.FrameEngine.ControlEngine );
			var caption = GetCaption( node.Attributes[ AttributeName.Caption ], containerType, null );
			var isExpand = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsExpand ] );
			var headerStyle = Loader.ConvertHeaderStyle( node.Attributes[ AttributeName.HeaderStyle ] );
			var updater = Loader.ConvertString( node.Attributes[ AttributeName.Updater ] );

			SetWidgetAttrs( zone, node );

			zone.ContainerType = containerType;

			if ( caption != null ) zone.Caption = caption;
			if ( isExpand.HasValue ) zone.IsExpanded = isExpand.Value;
			if ( headerStyle.HasValue ) zone.HeaderStyle = headerStyle.Value;
			// An updater name that is present and non-empty is looked up by name in the control
			// engine's UpdaterManager. An absent or empty name leaves Updater unassigned.
			if ( ! string.IsNullOrEmpty( updater ) ) zone.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt( updater );

			// Child elements are matched by name. Header and Body are handled, and every other
			// name is skipped. If an element name repeats, the later element overwrites what the
			// earlier one set.
			if ( HasChildNodes( node ) )
			{
				foreach ( System.Xml.XmlNode sub in node.ChildNodes )
				{
					if ( sub.Name == ElementName.Header )
					{
						// Only the header's first child node is considered, and it is skipped when
						// IsIgnoringNode accepts it.
						if ( sub.HasChildNodes && ! IsIgnoringNode( sub.ChildNodes[ 0 ] )) zone.Header = this.FrameEngine.UxXmlLoader.LoadView( sub.ChildNodes[ 0 ], containerType );
					}
					else if ( sub.Name == ElementName.Body && sub.HasChildNodes && sub.ChildNodes.Count == 1 )
					{
                        // IsExpanded already reflects the IsExpand attribute applied above, or the
                        // Zone default when that attribute is absent.
                        if (zone.IsExpanded)
                        {
                            var child = sub.ChildNodes[0];
                            if (IsCommandItem(child) || IsPanel(child) || IsWidget(child))
                                zone.Body = this.FrameEngine.UxXmlLoader.LoadView(child, containerType);
                        }
                        else
                        {
                            // The whole zone element's markup is stored, not just the body's. That
                            // matches the lazy branch, which searches the zone element for its
                            // Body.
                            SetLazyViewInfo(zone, node.OuterXml); 
                        }
					}
				}
			}

			return zone;
		}
	}

	/// <summary>
	/// Turns a gallery element into a ToolBoxGallery and loads each child element as a gallery
	/// item.
	/// </summary>
	internal sealed class ToolBoxGalleryLoader : ViewLoader
	{
		public ToolBoxGalleryLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var gallery = new ToolBoxGallery( this.FrameEngine.ControlEngine );
			var colCount = Loader.ConvertInt( node.Attributes[ AttributeName.ColCount ] );
			var rowCount = Loader.ConvertInt( node.Attributes[ AttributeName.RowCount ] );
			var itemStyle = Loader.ConvertListItemStyle( node.Attributes[ AttributeName.Style ] );
			var sizeStyle = Loader.ConvertItemSizeStyle( node.Attributes[ AttributeName.ItemSizeStyle ] );
			var itemWidth = Loader.ConvertDouble( node.Attributes[ AttributeName.ItemWidth ] );
			var itemHeight = Loader.ConvertDouble( node.Attributes[ AttributeName.ItemHeight ] );
			var itemAlign = Loader.ConvertItemsAlign( node.Attributes[ AttributeName.ItemsAlign ] );

			SetWidgetAttrs( gallery, node );
			// This is the only loader here that applies a help tooltip.
			SetHelpToolTip( gallery, containerType, null );

			if ( colCount.HasValue ) gallery.ColCount = colCount.Value;
			if ( rowCount.HasValue ) gallery.RowCount = rowCount.Value;

			// Style and ItemSizeStyle are assigned without a presence check, so whatever the
			// converter returns for a missing attribute becomes the gallery's value.
			gallery.Style = itemStyle;
			gallery.ItemSizeStyle = sizeStyle;
			// ItemSize is replaced when either dimension is given, and a missing one becomes 0.
			// For example, an item width of 48 with no item height gives a Size of 48 by 0.
			if ( itemWidth.HasValue || itemHeight.HasValue )
            {
                gallery.ItemSize = new System.Windows.Size()
                {
                    Width = itemWidth.HasValue ? itemWidth.Value : 0.0,
                    Height = itemHeight.HasValue ? itemHeight.Value : 0.0,
                };
            }
			if ( itemAlign.HasValue ) gallery.ItemsAlign = itemAlign.Value;

			if ( HasChildNodes( node ) )
			{
				foreach ( System.Xml.XmlNode sub in node.ChildNodes )
				{
					// Every child is loaded with ContainerType.Submenu, whatever container type
					// this gallery itself was loaded with.
					var item = this.FrameEngine.UxXmlLoader.LoadView( sub, ContainerType.Submenu ) as Widget;
                    
					gallery.Add( item );
				}

				// Reset runs once, after all items are added, and only when the element had child
				// nodes.
				gallery.Reset();
			}

			return gallery;
		}
	}

	/// <summary>
	/// Turns a recent-file-list element into a RecentFileList with a caption and a command.
	/// </summary>
	internal sealed class RecentFileListLoader : ViewLoader
	{
		public RecentFileListLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			// The container type goes to the constructor here and is also assigned to the property
			// further down.
			var listBox = new RecentFileList( this.FrameEngine.ControlEngine, containerType );
			var caption = GetCaption( node.Attributes[ AttributeName.Caption ], containerType, null );
			var commandName = Loader.ConvertString( node.Attributes[ AttributeName.Command ] );
			var command = this.FrameEngine.CommandManager.GetCommand( commandName );

			SetWidgetAttrs( listBox, node );

			listBox.CommandRef = command;

			if ( caption != null ) listBox.Caption = caption;

			listBox.ContainerType = containerType;

			return listBox;
		}
	}

	/// <summary>
	/// Builds a VisibilityList whose entries come from the current frame's toolbox and toolbar
	/// panels.
	/// </summary>
	internal sealed class ToolBarListLoader : ViewLoader
	{
		public ToolBarListLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var list = new VisibilityList( this.FrameEngine.ControlEngine );
			var commandName = Loader.ConvertString( node.Attributes[ AttributeName.Command ] );

			SetWidgetAttrs( list, node );

			list.CommandRef = this.FrameEngine.CommandManager.GetCommand( commandName );

			// The entries are read once, while this element loads. Without a current frame the
			// list stays empty. With one, toolbox entries are added before toolbar entries, and a
			// missing panel adds nothing.
			if ( this.FrameEngine.FrameManager.CurrentFrame != null )
			{
				if ( this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel != null ) list.AddVisibilityLists( this.FrameEngine.FrameManager.CurrentFrame.ToolBoxPanel.GetIVisibilityObjects() );
				if ( this.FrameEngine.FrameManager.CurrentFrame.ToolBarPanel != null ) list.AddVisibilityLists( this.FrameEngine.FrameManager.CurrentFrame.ToolBarPanel.GetIVisibilityObjects() );
			}

			return list;
		}
	}

	/// <summary>
	/// Builds a VisibilityList whose entries come from the current frame's workspace manager.
	/// </summary>
	internal sealed class WorkspaceListLoader : ViewLoader
	{
		public WorkspaceListLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var list = new VisibilityList( this.FrameEngine.ControlEngine );
			var commandName = Loader.ConvertString( node.Attributes[ AttributeName.Command ] );

			SetWidgetAttrs( list, node );

			list.CommandRef = this.FrameEngine.CommandManager.GetCommand( commandName );

			// Without a current frame the list is returned empty. With one, WorkspaceManager is
			// dereferenced without a null check.
			if ( this.FrameEngine.FrameManager.CurrentFrame != null )
			{
				list.AddVisibilityLists( this.FrameEngine.FrameManager.CurrentFrame.WorkspaceManager.GetIVisibilityObjects( false ) );
			}

			return list;
		}
	}

	/// <summary>
	/// Turns a window-list element into a WindowList that carries only the common attributes and a
	/// command.
	/// </summary>
	internal sealed class WindowListLoader : ViewLoader
	{
		public WindowListLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var list = new WindowList( this.FrameEngine.ControlEngine );
			var commandName = Loader.ConvertString( node.Attributes[ AttributeName.Command ] );

			SetWidgetAttrs( list, node );

			list.CommandRef = this.FrameEngine.CommandManager.GetCommand( commandName );

			return list;
		}
	}

	/// <summary>
	/// Turns a group-box element into a GroupBox and adds every child element to it as a widget.
	/// </summary>
	internal sealed class GroupBoxLoader : ViewLoader
	{
		public GroupBoxLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var groupBox = new GroupBox( this.FrameEngine.ControlEngine );
			var isVert = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsVert ] );
			var hasSeparator = Loader.ConvertNullableBool( node.Attributes[ AttributeName.HasSeparator ] );
			var small = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsSmall ] );
			var caption = GetCaption( node.Attributes[ AttributeName.Caption ], containerType, null );
			var updater = Loader.ConvertString( node.Attributes[ AttributeName.Updater ] );
			var isRadioOwner = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsRadioOwner ] );

			SetWidgetAttrs( groupBox, node );

			groupBox.ContainerType = containerType;

			if ( isVert.HasValue ) groupBox.Vert = isVert.Value;
			if ( hasSeparator.HasValue ) groupBox.HasSeparator = hasSeparator.Value;
			if ( small.HasValue ) groupBox.Small = small.Value;
			// A caption that resolves to an empty string is still assigned; only null leaves
			// Caption alone.
			if ( caption != null ) groupBox.Caption = caption;
			if ( ! string.IsNullOrEmpty( updater ) ) groupBox.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt( updater );
			if ( isRadioOwner.HasValue ) groupBox.IsRadioOwner = isRadioOwner.Value;

			// Children are loaded with this group box's own container type. The explicit cast
			// means any child that doesn't load as a Widget throws InvalidCastException and stops
			// the load.
			foreach ( System.Xml.XmlNode sub in node.ChildNodes )
			{
				groupBox.Add( (Widget)(object)this.FrameEngine.UxXmlLoader.LoadView( sub, containerType ) );
			}

			return groupBox;
		}
	}

    /// <summary>
    /// Turns a tree-view element into a TreeView, with an optional TreeAgent and a set of top-level
    /// TreeViewItems.
    /// </summary>
    internal sealed class TreeViewLoader : ViewLoader
    {
        public TreeViewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            var treeView = new TreeView(this.FrameEngine.ControlEngine);
            var command = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            var defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            var defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);

            SetWidgetAttrs(treeView, node);

            treeView.CommandRef = command;
            treeView.ContainerType = containerType;

            if (defaultWidth.HasValue) treeView.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue) treeView.DefaultHeight = defaultHeight;

            // The agent starts as null and is assigned to TreeView.TreeAgent after the loop in
            // every case. A tree without a TreeAgent element therefore ends up with a null agent.
            TreeAgent agent = null;
            if (HasChildNodes(node))
            {
                foreach (System.Xml.XmlNode child in node.ChildNodes)
                {
                    // Each TreeAgent element creates a new agent bound to this tree, with its own
                    // attributes and command; if several appear, only the last one is kept.
                    if (child.Name == ElementName.TreeAgent)
                    {
                        agent = new TreeAgent(this.FrameEngine.ControlEngine, treeView);
                        var agentCommand = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(child.Attributes[AttributeName.Command]));

                        SetWidgetAttrs(agent, child);

                        agent.CommandRef = agentCommand;
                    }

                    // Only TreeViewItem children become items. Each is loaded with
                    // ContainerType.None and added through an as cast. Elements with other names
                    // are ignored.
                    if (child.Name == ElementName.TreeViewItem)
                    {
                        treeView.AddItem(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.None) as TreeViewItem);
                    }
                }
            }

            treeView.TreeAgent = agent;

            return treeView;
        }
    }

    /// <summary>
    /// Turns an object-tree-view element into an ObjectTreeView with a caption, a selection mode
    /// and top-level TreeViewItems.
    /// </summary>
    internal sealed class ObjectTreeViewLoader : ViewLoader
    {
        public ObjectTreeViewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            var treeView = new ObjectTreeView(this.FrameEngine.ControlEngine);
            var command = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            var defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            var defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            var caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, null);
            var mode = Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);

            SetWidgetAttrs(treeView, node);

            treeView.CommandRef = command;
            treeView.ContainerType = containerType;

            if (caption != null) treeView.Caption = caption;

            if (defaultWidth.HasValue) treeView.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue) treeView.DefaultHeight = defaultHeight;

            // SelectionMode is assigned without a presence check, so the converter's result for an
            // absent attribute is used as-is.
            treeView.SelectionMode = mode;

            if (HasChildNodes(node))
            {
                foreach (System.Xml.XmlNode child in node.ChildNodes)
                {
                    // As with TreeView, only TreeViewItem children are loaded, each with
                    // ContainerType.None.
                    if (child.Name == ElementName.TreeViewItem)
                    {
                        treeView.AddItem(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.None) as TreeViewItem);
                    }
                }
            }

            return treeView;
        }
    }

    /// <summary>
    /// Turns a tree-item element into a TreeViewItem with caption, images and check state, and
    /// loads every child element as a nested item.
    /// </summary>
    internal sealed class TreeViewItemLoader : ViewLoader
    {
        public TreeViewItemLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            var item = new TreeViewItem(this.FrameEngine.ControlEngine);
            var caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, null);
            // The same flag is passed by reference to both image lookups, so the second call
            // starts from whatever the first one left in it.
            var isAttach = false;
            var image = GetImage(node.Attributes[AttributeName.Image], ref isAttach, null, null);
            var selectedImage = GetImage(node.Attributes[AttributeName.SelectedImage], ref isAttach, null, null);
            var isChecked = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsChecked]);

            SetWidgetAttrs(item, node);

            if (caption != null) item.Caption = caption;
            if (image != null) item.Image = image;
            if (selectedImage != null) item.SelectedImage = selectedImage;
            if (isChecked.HasValue) item.IsChecked = isChecked.Value;

            // Each child node is loaded with ContainerType.None, cast with as to TreeViewItem and
            // added with all three flags false. Child element names are not filtered here, unlike
            // in the tree-view loaders.
            if (HasChildNodes(node))
            {
                foreach (System.Xml.XmlNode child in node.ChildNodes)
                {
                    item.AddItem(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.None) as TreeViewItem, false, false, false);
                }
            }

            return item;
        }
    }
    
    /// <summary>
    /// Turns a scroll-bar element into a ScrollBar; the IsVert attribute, when present, sets its
    /// orientation through Vert.
    /// </summary>
    internal sealed class ScrollBarLoader : ViewLoader
	{
		public ScrollBarLoader( FrameEngine frameEngine )
			: base( frameEngine )
		{
		}

		public override View Load( System.Xml.XmlNode node, ContainerType containerType = ContainerType.None, params object[] args )
		{
			var widget = new ScrollBar( this.FrameEngine.ControlEngine );
			var isVert = Loader.ConvertNullableBool( node.Attributes[ AttributeName.IsVert ] );

			SetWidgetAttrs( widget, node );

			if ( isVert.HasValue ) widget.Vert = isVert.Value;

			return widget;
		}
	}
}
