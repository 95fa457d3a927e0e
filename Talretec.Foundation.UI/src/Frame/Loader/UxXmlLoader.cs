/*
 * Reads UxXml documents from disk or from embedded resources and turns them into commands, data
 * sources, context menus, smart tags, shortcut maps, frames and dialogs. Most collection loaders
 * gather up to four layered documents: default common, default app, and then common and app when a
 * non-default UxXml name is active. They walk these from last to first, so a name found in a later
 * layer shadows the same name in an earlier one. View building goes through LoadView, which picks
 * a ViewLoader from a table keyed by element name and passes most results to FrameManager for an
 * event-handler check. Helper loaders, the view table and the panel and widget name lists are
 * built on first access from the FrameEngine given to the constructor, and Register extends both
 * the table and the name lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    public sealed class UxXmlLoader : IUxXmlLoaderSite, IDisposable
    {
        #region Members.
        /// <summary>
        /// Tells Register which classification list a new element name joins; nothing else in this
        /// class reads it.
        /// </summary>
        public enum NodeType
        {
            Panel,
            Widget,
        }

        /// <summary>
        /// Cache for ExecutingAssembly; empty until the first read and cleared again by Dispose.
        /// </summary>
        Assembly executingAssembly;
        /// <summary>
        /// Resolves to the assembly that contains UxXmlLoader itself. GetXmlDocFromAssembly
        /// searches it for embedded resources when no assembly is passed. The reflection lookup
        /// runs once and is then served from the field.
        /// </summary>
        Assembly ExecutingAssembly
        {
            get
            {
                if (executingAssembly == null)
                {
                    executingAssembly = Assembly.GetExecutingAssembly();
                }
                return executingAssembly;
            }
        }
        /// <summary>
        /// Set once by the constructor. Every lazily created helper below captures this engine when
        /// it is first built, so it must already be assigned by then.
        /// </summary>
        FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// Built eagerly in the constructor with the same engine. Dispose sets it to null, and
        /// unlike the lazily built members nothing recreates it afterwards.
        /// </summary>
        public LazyViewLoader     LazyViewLoader     { get; private set; }

        #region DataSource
        DataSourceLoader dataSourceLoader = null;
        /// <summary>
        /// Built on first use and shared by LoadDataSources, LoadDelayDataSources and
        /// LoadDataSourceChildren, so all three work through one instance.
        /// </summary>
        DataSourceLoader DataSourceLoader
        {
            get
            {
                if (dataSourceLoader == null)
                {
                    dataSourceLoader = new DataSourceLoader(FrameEngine);
                }
                return dataSourceLoader;
            }
        }
        #endregion DataSource

        #region Command
        CommandLoader commandLoader = null;
        /// <summary>
        /// One instance serves LoadDelayCommands, LoadCommands and LoadCommandAttr. The two data
        /// source loaders also call its LoadName to read each entry's name.
        /// </summary>
        CommandLoader CommandLoader
        {
            get
            {
                if (commandLoader == null)
                {
                    commandLoader = new CommandLoader(FrameEngine);
                }
                return commandLoader;
            }
        }
        #endregion Command

        #region CommandGroup
        CommandGroupLoader commandGroupLoader = null;
        /// <summary>
        /// Read only by LoadCommandGroups; it is created the first time groups are loaded.
        /// </summary>
        CommandGroupLoader CommandGroupLoader
        {
            get
            {
                if (commandGroupLoader == null)
                {
                    commandGroupLoader = new CommandGroupLoader(FrameEngine);
                }
                return commandGroupLoader;
            }
        }
        #endregion CommandGroup

        #region CommandProperty
        CommandPropertyLoader commandPropertyLoader = null;
        /// <summary>
        /// Shared by LoadCommandProperty and LoadCommandPropertyAttr, so bulk loading and
        /// single-command updates use the same loader.
        /// </summary>
        CommandPropertyLoader CommandPropertyLoader
        {
            get
            {
                if (commandPropertyLoader == null)
                {
                    commandPropertyLoader = new CommandPropertyLoader(FrameEngine);
                }
                return commandPropertyLoader;
            }
        }
        #endregion CommandProperty
        
        #region ShortCut.
        ShortCutLoader shortCutLoader = null;
        /// <summary>
        /// Backs LoadShortCut, which forwards to it unchanged.
        /// </summary>
        ShortCutLoader ShortCutLoader
        {
            get
            {
                if (shortCutLoader == null)
                {
                    shortCutLoader = new ShortCutLoader(FrameEngine);
                }
                return shortCutLoader;
            }
        }
        #endregion ShortCut.

        #region ShortCutMap.
        ShortCutMapLoader shortCutMapLoader = null;
        /// <summary>
        /// Backs LoadShortCutMaps, which gives it each non-comment child of the shortcut document's
        /// root.
        /// </summary>
        ShortCutMapLoader ShortCutMapLoader
        {
            get
            {
                if (shortCutMapLoader == null)
                {
                    shortCutMapLoader = new ShortCutMapLoader(FrameEngine);
                }
                return shortCutMapLoader;
            }
        }
        #endregion ShortCutMap.

        #region ViewLoaders
        /// <summary>
        /// Null until ViewLoaders is first read, and null again after Dispose.
        /// </summary>
        Dictionary<string, ViewLoader> viewLoaders = null;
        /// <summary>
        /// Maps an XML element name to the ViewLoader that builds that element. LoadView dispatches
        /// only on node.Name through this table, so an element whose name is absent produces null.
        /// The table is filled once on first access. Dictionary.Add throws on a repeated key, so
        /// every ElementName constant used here must hold a distinct string.
        /// </summary>
        Dictionary<string, ViewLoader> ViewLoaders
        {
            get
            {
                if (viewLoaders == null)
                {
                    viewLoaders = new Dictionary<string, ViewLoader>();
                    // Window-level parts come first: frame chrome, workspace, dialogs, context
                    // menus and smart tags. LoadFrame, LoadDialog, LoadContextMenus and
                    // LoadSmartTags reach these loaders through LoadView.
                    viewLoaders.Add(ElementName.Frame, new FrameLoader(FrameEngine));
                    viewLoaders.Add(ElementName.MenuBar, new MenuBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.TitleBar, new TitleBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBoxes, new ToolBoxesLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBox, new ToolBoxLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBars, new ToolBarsLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBar, new ToolBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.StatusBars, new StatusBarsLoader(FrameEngine));
                    viewLoaders.Add(ElementName.StatusBar, new StatusBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Workspace, new WorkspaceLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WorkspaceItem, new WorkspaceItemLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Dialog, new DialogLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ContextMenu, new ContextMenuLoader(FrameEngine));
                    viewLoaders.Add(ElementName.SmartTag, new SmartTagLoader(FrameEngine));
                    viewLoaders.Add(ElementName.FloatingToolBar, new FloatingToolBarLoader(FrameEngine));
                    // The StartPage element is served by LauncherLoader, so the loader's class
                    // name does not follow the element name.
                    viewLoaders.Add(ElementName.StartPage, new LauncherLoader(FrameEngine));
                    
                    #region Panel
                    // Panel loaders. IsPanel does not use these keys; it classifies nodes by the
                    // separate PanelNames list.
                    viewLoaders.Add(ElementName.Linear, new LinearLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Grid, new GridLoader(FrameEngine));
                    {
                        // The scroll loader is built inside its own block and is registered under
                        // VertScroll only.
                        ViewLoader vertScrollLoader = new ScrollLoader(FrameEngine);
                        viewLoaders.Add(ElementName.VertScroll, vertScrollLoader);
                    }
                    viewLoaders.Add(ElementName.TabPanel, new TabPanelLoader(FrameEngine));
                    #endregion Panel

                    #region Widget
                    // Widget loaders. CommandItem is registered here, but LoadView skips the
                    // event-handler check for views built from it.
                    viewLoaders.Add(ElementName.AttrGrid, new AttributeGridLoader(FrameEngine));
                    viewLoaders.Add(ElementName.CommandItem, new CommandItemLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Border, new BorderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Button, new ButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RepeatButton, new RepeatButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ColorButton, new ColorButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RightCaptionButton, new RightCaptionButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.DialogButton, new DialogButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Check, new CheckLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Combo, new ComboLoader(FrameEngine));
                    viewLoaders.Add(ElementName.DataGrid, new DataGridLoader(FrameEngine));
                    viewLoaders.Add(ElementName.DatePicker, new DatePickerLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Separator, new SeparatorLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Spin, new SpinLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Progress, new ProgressLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Radio, new RadioLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RichEdit, new RichEditLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Script, new ScriptLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RowCol, new RowColLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Tab, new TabLoader(FrameEngine));
                    viewLoaders.Add(ElementName.TabItem, new TabItemLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Slider, new SliderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.GradationSlider, new GradationSliderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.GridSplitter, new GridSplitterLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ColorPicker, new ColorPickerLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Edit, new EditLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Label, new LabelLoader(FrameEngine));
                    // List, VertList and HorizList each receive a separate ListLoader instance, so
                    // one loader type serves three element names without sharing an object.
                    viewLoaders.Add(ElementName.List, new ListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.VertList, new ListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.HorizList, new ListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Hyperlink, new HyperlinkLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ListView, new ListViewLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Symbol, new SymbolLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Expander, new ExpanderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Zone, new ZoneLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBarList, new ToolBarListLoader(FrameEngine));
                    // A few widget names map to loaders named differently: Gallery uses
                    // ToolBoxGalleryLoader, ObjectView uses ObjectTreeViewLoader and Dic uses
                    // TextLabelsLoader.
                    viewLoaders.Add(ElementName.Gallery, new ToolBoxGalleryLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WorkspaceList, new WorkspaceListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RecentFileList, new RecentFileListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.GroupBox, new GroupBoxLoader(FrameEngine));
                    viewLoaders.Add(ElementName.TreeView, new TreeViewLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ObjectView, new ObjectTreeViewLoader(FrameEngine));
                    viewLoaders.Add(ElementName.TreeViewItem, new TreeViewItemLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WindowList, new WindowListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.SpinCombo, new SpinComboLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ScrollBar, new ScrollBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.UndoRedo, new UndoRedoLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Bookmark, new BookmarkLoader(FrameEngine));
                    viewLoaders.Add(ElementName.HorizSymbol, new HorizSymbolLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Dic, new TextLabelsLoader(FrameEngine));
                    viewLoaders.Add(ElementName.HwndWidget, new HwndHostWidgetLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WebBrowser, new WebBrowserCtrlLoader(FrameEngine));
                    #endregion Widget
                }
                return viewLoaders;
            }
        }
        #endregion ViewLoaders

        #region PanelNames
        List<string> panelNames = null;
        /// <summary>
        /// Element names that IsPanel treats as panels; Register appends custom panel names here.
        /// The list is kept apart from ViewLoaders, so listing a name here does not register a
        /// loader for it, and the reverse also holds.
        /// </summary>
        List<string> PanelNames
        {
            get
            {
                if (panelNames == null)
                {
                    panelNames = new List<string>();
                    panelNames.Add(ElementName.Linear);
                    panelNames.Add(ElementName.Grid);
                    panelNames.Add(ElementName.Row);
                    panelNames.Add(ElementName.VertScroll);
                    panelNames.Add(ElementName.TabPanel);
                }
                return panelNames;
            }
        }
        #endregion PanelNames

        #region WidgetNames
        List<string> widgetNames = null;
        /// <summary>
        /// Element names that IsWidget treats as widgets; Register appends custom widget names
        /// here. Lookups are linear List.Contains checks with the default string comparer, which is
        /// ordinal and case-sensitive. CommandItem has a loader but is not listed, so IsWidget
        /// returns false for it.
        /// </summary>
        List<string> WidgetNames
        {
            get
            {
                if (widgetNames == null)
                {
                    widgetNames = new List<string>();
                    widgetNames.Add(ElementName.AttrGrid);
                    widgetNames.Add(ElementName.Border);
                    widgetNames.Add(ElementName.Button);
                    widgetNames.Add(ElementName.RepeatButton);
                    widgetNames.Add(ElementName.DialogButton);
                    widgetNames.Add(ElementName.ColorButton);
                    widgetNames.Add(ElementName.RightCaptionButton);
                    widgetNames.Add(ElementName.Check);
                    widgetNames.Add(ElementName.DataGrid);
                    widgetNames.Add(ElementName.DatePicker);
                    widgetNames.Add(ElementName.Radio);
                    widgetNames.Add(ElementName.Label);
                    widgetNames.Add(ElementName.Separator);
                    widgetNames.Add(ElementName.Progress);
                    widgetNames.Add(ElementName.Slider);
                    widgetNames.Add(ElementName.Spin);
                    widgetNames.Add(ElementName.Edit);
                    widgetNames.Add(ElementName.RowCol);
                    widgetNames.Add(ElementName.GradationSlider);
                    widgetNames.Add(ElementName.GridSplitter);
                    widgetNames.Add(ElementName.Tab);
                    widgetNames.Add(ElementName.TabItem);
                    widgetNames.Add(ElementName.GroupBox);
                    widgetNames.Add(ElementName.Expander);
                    widgetNames.Add(ElementName.Zone);
                    widgetNames.Add(ElementName.ColorPicker);
                    widgetNames.Add(ElementName.Combo);
                    widgetNames.Add(ElementName.List);
                    widgetNames.Add(ElementName.VertList);
                    widgetNames.Add(ElementName.HorizList);
                    widgetNames.Add(ElementName.Hyperlink);
                    widgetNames.Add(ElementName.RecentFileList);
                    widgetNames.Add(ElementName.RichEdit);
                    widgetNames.Add(ElementName.Script);
                    widgetNames.Add(ElementName.TreeView);
                    widgetNames.Add(ElementName.ObjectView);
                    widgetNames.Add(ElementName.TreeViewItem);
                    widgetNames.Add(ElementName.ListView);
                    widgetNames.Add(ElementName.SpinCombo);
                    widgetNames.Add(ElementName.ScrollBar);
                    widgetNames.Add(ElementName.Gallery);
                    widgetNames.Add(ElementName.ToolBarList);
                    widgetNames.Add(ElementName.UndoRedo);
                    widgetNames.Add(ElementName.WorkspaceList);
                    widgetNames.Add(ElementName.WindowList);
                    widgetNames.Add(ElementName.Bookmark);
                    widgetNames.Add(ElementName.HorizSymbol);
                    widgetNames.Add(ElementName.Dic);
                    widgetNames.Add(ElementName.HwndWidget);
                    widgetNames.Add(ElementName.WebBrowser);
                    widgetNames.Add(ElementName.Symbol);
                }
                return widgetNames;
            }
        }
        #endregion WidgetNames

        /// <summary>
        /// Read through FrameEngine on every access rather than cached, so it reflects whatever
        /// manager the engine holds at call time.
        /// </summary>
        FrameManager FrameManager
        {
            get
            {
                return FrameEngine.FrameManager;
            }
        }

        /// <summary>
        /// Every file path and resource name that the Load methods use comes from this PathManager.
        /// It is also fetched fresh from the engine on each access.
        /// </summary>
        PathManager PathManager
        {
            get
            {
                return FrameEngine.ControlEngine.PathManager;
            }
        }
        #endregion Members.

        /// <summary>
        /// Standard WPF converters, created once in the constructor and exposed publicly. Callers
        /// can use them to parse attribute strings such as "1,2,3,4" into a Thickness, or a key
        /// name into a Key.
        /// </summary>
        public ThicknessConverter ThicknessConverter { get; private set; }
        public KeyConverter KeyConverter { get; private set; }

        #region DlgFileMap
        DlgFileMap dlgFileMap = null;
        /// <summary>
        /// Built on first read from the engine's PathManager and owned by this loader; Dispose
        /// disposes it. LoadDialog resolves dialog file names through it. The setter is private.
        /// </summary>
        internal DlgFileMap DlgFileMap
        {
            get
            {
                if (dlgFileMap == null)
                {
                    dlgFileMap = new DlgFileMap(FrameEngine.ControlEngine.PathManager);
                }
                return dlgFileMap;
            }
            private set
            {
                dlgFileMap = value;
            }

        }
        #endregion DlgFileMap

        #region ReaderSettings
        /// <summary>
        /// XmlDocument로 불러올때 옵션.
        /// </summary>
        XmlReaderSettings settings = null;
        /// <summary>
        /// Shared by GetXmlDoc and GetXmlDocFromAssembly. Comments and whitespace-only text are
        /// dropped at parse time, so the root.ChildNodes loops below do not meet indentation text
        /// nodes or comment nodes from the source. Turning CheckCharacters off stops the reader
        /// from rejecting characters outside the XML character ranges.
        /// </summary>
        XmlReaderSettings ReaderSettings
        {
            get
            {
                if (settings == null)
                {
                    settings = new XmlReaderSettings();
                    settings.CheckCharacters = false;
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = true;
                }
                return settings;
            }
        }
        #endregion ReaderSettings


        #region Dispose
        /// <summary>
        /// Forwards to the private overload with true. There is no finalizer, so cleanup happens
        /// only when a caller invokes this method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        bool disposed = false;
        /// <summary>
        /// A second call returns at once because of the disposed flag. Only dlgFileMap is actually
        /// disposed; the other members are released by dropping their references. The lazy getters
        /// do not check disposed, so reading one of them afterwards builds a fresh instance.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                widgetNames = null;
                panelNames = null;
                viewLoaders = null;
                shortCutMapLoader = null;
                shortCutLoader = null;
                dataSourceLoader = null;
                commandPropertyLoader = null;
                commandGroupLoader = null;
                LazyViewLoader = null;
                ThicknessConverter = null;
                KeyConverter = null;
                executingAssembly = null;
                settings = null;

                if (dlgFileMap != null)
                {
                    dlgFileMap.Dispose();
                    dlgFileMap = null;
                }
            }
            disposed = true;
        }
        #endregion Dispose

        /// <summary>
        /// Stores the engine, then builds the lazy-view loader and both converters. Everything else
        /// is created on first use, so construction reads no files or resources.
        /// </summary>
        public UxXmlLoader(FrameEngine frameEngine)
        {
            this.FrameEngine = frameEngine;
            this.LazyViewLoader = new LazyViewLoader(this.FrameEngine);
            this.ThicknessConverter = new ThicknessConverter();
            this.KeyConverter = new KeyConverter();
        }

        #region GetXmlDoc
        /// <summary>
        /// Parses a file on disk into an XmlDocument with ReaderSettings. Callers check File.Exists
        /// before calling. A file that cannot be opened or contains malformed XML surfaces as an
        /// exception from XmlReader.Create or Load, not as a null result.
        /// </summary>
        XmlDocument GetXmlDoc(string filePath)
        {
            XmlReader reader = XmlReader.Create(filePath, ReaderSettings);
            if (reader != null)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                // Load has already read the whole tree into memory, so closing here releases the
                // file while the document stays usable.
                reader.Close();

                return doc;
            }

            return null;
        }
        #endregion GetXmlDoc

        #region GetXmlDocFromAssembly
        /// <summary>
        /// Returns null when the embedded resource is not found. A parse error throws before the
        /// stream is closed. The resource is read from this assembly unless another is given.
        /// </summary>
        internal XmlDocument GetXmlDocFromAssembly(string resourceName, Assembly assembly = null)
        {
            // With no assembly argument the lookup falls back to the cached ExecutingAssembly.
            // GetManifestResourceStream yields null for an unknown resource name, which leads to
            // the null return at the end.
            Stream manifestStream = (assembly ?? ExecutingAssembly).GetManifestResourceStream(resourceName);
            if (manifestStream != null)
            {
                XmlReader reader = XmlReader.Create(manifestStream, ReaderSettings);
                if (reader != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(reader);
                    // Both the stream and the reader are closed once the in-memory document
                    // exists; the document does not depend on either afterwards.
                    manifestStream.Close();
                    reader.Close();

                    return doc;
                }

                manifestStream.Close();
            }

            return null;
        }
        #endregion GetXmlDocFromAssembly

        #region LoadDelayCommands
        /// <summary>
        /// Builds the delay-command table from up to four layers, keyed by command name. Each
        /// source slot contributes one list entry, which may be null when neither the file nor the
        /// resource exists. The result is an empty dictionary, never null, when no layer yields
        /// anything.
        /// </summary>
        public Dictionary<string, Command> LoadDelayCommands()
        {
            Dictionary<string, Command> delayCommands = new Dictionary<string, Command>();

            List<XmlDocument> documentList = new List<XmlDocument>();

            // Each layer prefers a file on disk and otherwise falls back to the embedded resource
            // of the same kind. A missing resource adds null, which the loop below skips.
            if (File.Exists(PathManager.DefaultCommonDelayCommandFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultCommonDelayCommandFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonDelayCommandResourceName));
            }

            if (File.Exists(PathManager.DefaultAppDelayCommandFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultAppDelayCommandFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultAppDelayCommandResourceName));
            }

            // The second pair of layers is read only when the active UxXml name differs from the
            // default one. With the default name, exactly two slots are filled.
            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                if (File.Exists(PathManager.CommonDelayCommandFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.CommonDelayCommandFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.CommonDelayCommandResourceName));
                }

                if (File.Exists(PathManager.AppDelayCommandFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.AppDelayCommandFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.AppDelayCommandResourceName));
                }
            }

            int count = documentList.Count;
            // Walks the list from the last entry to the first, and skips a name that is already in
            // the table, so the latest layer wins. For example, if "Save" is defined in both the
            // default common document and the app document, the app entry is read first and the
            // common one is ignored.
            for (int i = count; 0 < i; i--)
            {
                XmlDocument doc = documentList[i - 1];
                if (doc != null)
                {
                    XmlNode root = doc.DocumentElement;

                    string name = null;
                    Command temp = null;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // A null from LoadName marks a child that is not a named entry; such
                        // children are skipped without calling Load.
                        name = CommandLoader.LoadName(node);
                        if (name != null && delayCommands.ContainsKey(name) == false)
                        {
                            temp = CommandLoader.Load(node, name);
                            // If Load returns null, the name is not reserved, so an earlier layer
                            // can still supply a command under that name.
                            if (temp != null) delayCommands.Add(temp.Name, temp);
                        }
                    }
                }
            }

            return delayCommands;
        }
        #endregion LoadDelayCommands

        #region LoadCommands
        /// <summary>
        /// Same layering and last-layer-wins rule as LoadDelayCommands, applied to the regular
        /// command files and resources. It returns an empty dictionary when nothing is found.
        /// </summary>
        public Dictionary<string, Command> LoadCommands()
        {
            Dictionary<string, Command> commands = new Dictionary<string, Command>();

            List<XmlDocument> documentList = new List<XmlDocument>();

            if (File.Exists(PathManager.DefaultCommonCommandFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultCommonCommandFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonCommandResourceName));
            }

            if (File.Exists(PathManager.DefaultAppCommandFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultAppCommandFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultAppCommandResourceName));
            }

            // As in the delay variant, these two extra layers exist only for a non-default UxXml
            // name, and they take precedence over the two default layers.
            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                if (File.Exists(PathManager.CommonCommandFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.CommonCommandFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.CommonCommandResourceName));
                }

                if (File.Exists(PathManager.AppCommandFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.AppCommandFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.AppCommandResourceName));
                }
            }

            int count = documentList.Count;
            // Reverse walk: with four layers, index 3 (app) is read first and index 0 (default
            // common) last, so the most specific layer defines each name.
            for (int i = count; 0 < i; i--)
            {
                XmlDocument doc = documentList[i - 1];
                if (doc != null)
                {
                    XmlNode root = doc.DocumentElement;

                    string name = null;
                    Command temp = null;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        name = CommandLoader.LoadName(node);
                        if (name != null && commands.ContainsKey(name) == false)
                        {
                            temp = CommandLoader.Load(node, name);
                            if (temp != null) commands.Add(temp.Name, temp);
                        }
                    }
                }
            }

            return commands;
        }
        #endregion LoadCommands

        #region LoadCommandGroups
        /// <summary>
        /// Reads only the default app command-property document, from file first and then from the
        /// embedded resource, without the layering the command loaders use. It returns null, not an
        /// empty table, when neither source exists, so callers must handle null.
        /// </summary>
        public Dictionary<string, CommandGroup> LoadCommandGroups(string uxXmlName = null)
        {
            Dictionary<string, CommandGroup> commandGroups = new Dictionary<string, CommandGroup>();
            XmlDocument doc = null;
            if (File.Exists(PathManager.DefaultAppCommandPropertyFilePath))
            {
                doc = GetXmlDoc(PathManager.DefaultAppCommandPropertyFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.DefaultAppCommandPropertyResourceName);
            }

            if (doc == null)
            {
                return null;
            }

            XmlNode root = doc.DocumentElement;

            CommandGroup temp = null;
            foreach (XmlNode node in root.ChildNodes)
            {
                temp = CommandGroupLoader.Load(node);
                // Dictionary.Add throws on a repeated group name, so group names must be unique
                // within the document. Entries for which Load returns null are dropped.
                if (temp != null) commandGroups.Add(temp.Name, temp);
            }

            return commandGroups;
        }
        #endregion LoadCommandGroups

        #region LoadCommandProperty
        /// <summary>
        /// Reads the same document as LoadCommandGroups and applies what it finds to the supplied
        /// commands dictionary. The commands must already be loaded when this runs. The method
        /// returns silently when no document exists.
        /// </summary>
        public void LoadCommandProperty(Dictionary<string, Command> commands, string uxXmlName = null)
        {
            XmlDocument doc = null;
            if (File.Exists(PathManager.DefaultAppCommandPropertyFilePath))
            {
                doc = GetXmlDoc(PathManager.DefaultAppCommandPropertyFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.DefaultAppCommandPropertyResourceName);
            }

            if (doc == null)
            {
                return;
            }

            XmlNode root = doc.DocumentElement;

            // Properties sit two levels down. The same root children that LoadCommandGroups turns
            // into groups are walked here, and each of their children is passed along with the
            // whole commands dictionary.
            foreach (XmlNode child in root.ChildNodes)
            {
                if (child.ChildNodes != null)
                {
                    foreach (XmlNode node in child.ChildNodes)
                    {
                        CommandPropertyLoader.Load(commands, node);
                    }
                }
            }
        }
        #endregion LoadCommandProperty

        #region LoadDataSources
        /// <summary>
        /// Uses the four-layer scheme of the command loaders, with the last layer winning. Entry
        /// names are read with CommandLoader.LoadName and objects are built by DataSourceLoader. It
        /// returns an empty dictionary when no document is found.
        /// </summary>
        public IDictionary<string, DataSource> LoadDataSources()
        {
            IDictionary<string, DataSource> dataSources = new Dictionary<string, DataSource>();

            List<XmlDocument> documentList = new List<XmlDocument>();

            if (File.Exists(PathManager.DefaultCommonDataSourceFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultCommonDataSourceFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonDataSourceResourceName));
            }

            if (File.Exists(PathManager.DefaultAppDataSourceFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultAppDataSourceFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultAppDataSourceResourceName));
            }

            // The extra common and app layers apply only under a non-default UxXml name; they
            // override the default layers for any shared name.
            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                if (File.Exists(PathManager.CommonDataSourceFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.CommonDataSourceFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.CommonDataSourceResourceName));
                }

                if (File.Exists(PathManager.AppDataSourceFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.AppDataSourceFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.AppDataSourceResourceName));
                }
            }

            int count = documentList.Count;
            for (int i = count; 0 < i; i--)
            {
                if (documentList[i - 1] != null)
                {
                    XmlNode root = documentList[i - 1].DocumentElement;

                    string name = null;
                    DataSource temp = null;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        // Names are read through CommandLoader.LoadName even though the objects
                        // are data sources, so both kinds of entry share its name-reading rules.
                        name = CommandLoader.LoadName(node);
                        if (name != null && dataSources.ContainsKey(name) == false)
                        {
                            temp = DataSourceLoader.Load(node, name);
                            if (temp != null) dataSources.Add(temp.Name, temp);
                        }
                    }
                }
            }

            return dataSources;
        }
        #endregion LoadDataSources

        #region LoadDelayDataSources
        /// <summary>
        /// Same as LoadDataSources, but reads the delay data source files and resources. Its four
        /// slots, its precedence and its empty-result behaviour are identical.
        /// </summary>
        public IDictionary<string, DataSource> LoadDelayDataSources()
        {
            IDictionary<string, DataSource> dataSources = new Dictionary<string, DataSource>();

            List<XmlDocument> documentList = new List<XmlDocument>();
            if (File.Exists(PathManager.DefaultCommonDelayDataSourceFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultCommonDelayDataSourceFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonDelayDataSourceResourceName));
            }

            if (File.Exists(PathManager.DefaultAppDelayDataSourceFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultAppDelayDataSourceFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultAppDelayDataSourceResourceName));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                if (File.Exists(PathManager.CommonDelayDataSourceFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.CommonDelayDataSourceFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.CommonDelayDataSourceResourceName));
                }

                if (File.Exists(PathManager.AppDelayDataSourceFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.AppDelayDataSourceFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.AppDelayDataSourceResourceName));
                }
            }

            int count = documentList.Count;
            // Later layers are read first; a name that is already present stops earlier layers
            // from replacing it.
            for (int i = count; 0 < i; i--)
            {
                if (documentList[i - 1] != null)
                {
                    XmlNode root = documentList[i - 1].DocumentElement;

                    string name = null;
                    DataSource temp = null;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        name = CommandLoader.LoadName(node);
                        if (name != null && dataSources.ContainsKey(name) == false)
                        {
                            temp = DataSourceLoader.Load(node, name);
                            if (temp != null) dataSources.Add(temp.Name, temp);
                        }
                    }
                }
            }

            return dataSources;
        }
        #endregion LoadDelayDataSources

        #region LoadContextMenus
        /// <summary>
        /// Layered like the command loaders, but keyed by the id that ContextMenuLoader.LoadId
        /// reads. Each entry is built through LoadView with ContainerType.None, so it goes through
        /// the same element-name dispatch and event-handler check as any other view.
        /// </summary>
        public IDictionary<string, ContextMenu> LoadContextMenus()
        {
            Dictionary<string, ContextMenu> contextMenus = new Dictionary<string, ContextMenu>();

            List<XmlDocument> documentList = new List<XmlDocument>();

            if (File.Exists(PathManager.DefaultCommonContextMenuFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultCommonContextMenuFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonContextMenuResourceName));
            }

            if (File.Exists(PathManager.DefaultAppContextMenuFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultAppContextMenuFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultAppContextMenuResourceName));
            }

            // A non-default UxXml name adds its own common and app menu layers, which take
            // precedence over the default ones.
            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                if (File.Exists(PathManager.CommonContextMenuFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.CommonContextMenuFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.CommonContextMenuResourceName));
                }

                if (File.Exists(PathManager.AppContextMenuFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.AppContextMenuFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.AppContextMenuResourceName));
                }
            }


            int count = documentList.Count;
            for (int i = count; 0 < i; i--)
            {
                if (documentList[i - 1] != null)
                {
                    XmlNode root = documentList[i - 1].DocumentElement;

                    string id = null;
                    ContextMenu temp = null;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        id = ContextMenuLoader.LoadId(node);
                        if (id != null && contextMenus.ContainsKey(id) == false)
                        {
                            // LoadView returns null for element names missing from ViewLoaders,
                            // and the as-cast turns any other view type into null. Either way the
                            // entry is dropped and its id stays free for earlier layers.
                            temp = LoadView(node, ContainerType.None) as ContextMenu;
                            if (temp != null) contextMenus.Add(temp.Id, temp);
                        }
                    }
                }
            }

            return contextMenus;
        }
        #endregion LoadContextMenus

        #region LoadSmartTags
        /// <summary>
        /// Mirrors LoadContextMenus with SmartTagLoader.LoadId and ContainerType.SmartTag. The
        /// container type is forwarded to the chosen loader through LoadView.
        /// </summary>
        public IDictionary<string, SmartTag> LoadSmartTags()
        {
            Dictionary<string, SmartTag> smartTags = new Dictionary<string, SmartTag>();

            List<XmlDocument> documentList = new List<XmlDocument>();

            if (File.Exists(PathManager.DefaultCommonSmartTagFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultCommonSmartTagFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonSmartTagResourceName));
            }

            if (File.Exists(PathManager.DefaultAppSmartTagFilePath))
            {
                documentList.Add(GetXmlDoc(PathManager.DefaultAppSmartTagFilePath));
            }
            else
            {
                documentList.Add(GetXmlDocFromAssembly(PathManager.DefaultAppSmartTagResourceName));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                if (File.Exists(PathManager.CommonSmartTagFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.CommonSmartTagFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.CommonSmartTagResourceName));
                }

                if (File.Exists(PathManager.AppSmartTagFilePath))
                {
                    documentList.Add(GetXmlDoc(PathManager.AppSmartTagFilePath));
                }
                else
                {
                    documentList.Add(GetXmlDocFromAssembly(PathManager.AppSmartTagResourceName));
                }
            }

            int count = documentList.Count;
            // The reverse walk gives the app layer of a custom UxXml name priority over every
            // default layer.
            for (int i = count; 0 < i; i--)
            {
                if (documentList[i - 1] != null)
                {
                    XmlNode root = documentList[i - 1].DocumentElement;

                    string id = null;
                    SmartTag temp = null;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        id = SmartTagLoader.LoadId(node);
                        if (id != null && smartTags.ContainsKey(id) == false)
                        {
                            // An entry that does not build a SmartTag is dropped without reserving
                            // its id.
                            temp = LoadView(node, ContainerType.SmartTag) as SmartTag;
                            if (temp != null) smartTags.Add(temp.Id, temp);
                        }
                    }
                }
            }

            return smartTags;
        }
        #endregion LoadSmartTags

        #region LoadShortCut
        /// <summary>
        /// Exposes the shared ShortCutLoader to callers that already hold a single shortcut node
        /// and a mode.
        /// </summary>
        public ShortCut LoadShortCut(ShortCutMode mode, XmlNode node)
        {
            return ShortCutLoader.Load(mode, node);
        }
        #endregion LoadShortCut

        #region LoadShortCutMaps
        /// <summary>
        /// Source chain: the shortcut file on disk, then the resource named for the current UxXml,
        /// then the default shortcut resource. It returns null when all three are missing. The
        /// result is a list in document order, not a dictionary, so repeated maps are all kept.
        /// </summary>
        public IList<ShortCutMap> LoadShortCutMaps()
        {
            XmlDocument doc = null;
            if (File.Exists(PathManager.ShortcutUxXmlFilePath))
            {
                doc = GetXmlDoc(PathManager.ShortcutUxXmlFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.ShortcutUxXmlResourceName);
                if (doc == null)
                {
                    doc = GetXmlDocFromAssembly(PathManager.DefaultShortcutUxXmlResourceName);
                }
            }

            if (doc == null)
            {
                return null;
            }

            // The per-user customization path is derived from the current UxXml name. It is merged
            // only when that file exists.
            var shortcutUxXmlName = PathManager.GetUserShortcutUxXmlPath(PathManager.UxXmlName);
            if (File.Exists(shortcutUxXmlName))
            {
                var tool = new ShortCutUxXmlHandler(FrameEngine);
                // The handler is given the already-parsed document instance. Any changes
                // ApplyCustomShortCut makes through it are therefore visible to the loop below,
                // which reads the same doc.
                tool.Doc = doc;

                var custom = new ShortCutUxXmlHandler(FrameEngine);
                custom.Load(shortcutUxXmlName);

                tool.ApplyCustomShortCut(custom);
            }

            XmlNode root = doc.DocumentElement;
            List<ShortCutMap> shortCutMaps = new List<ShortCutMap>();
            ShortCutMap temp = null;
            foreach (XmlNode node in root.ChildNodes)
            {
                // Guards against comment nodes among the root's children so they never reach
                // ShortCutMapLoader.
                if (node.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }
                temp = ShortCutMapLoader.Load(node);
                if (temp != null) shortCutMaps.Add(temp);
            }

            return shortCutMaps;
        }
        #endregion LoadShortCutMaps

        #region LoadCommandAttr.
        /// <summary>
        /// Hands the outer XML of a command element to the shared CommandLoader, which fills
        /// attributes on an existing Command.
        /// </summary>
        public void LoadCommandAttr(string outerXml, Command command)
        {
            CommandLoader.LoadAttr(outerXml, command);
        }
        #endregion LoadCommandAttr.

        #region LoadCommandPropertyAttr.
        /// <summary>
        /// Same pattern for command properties, through the shared CommandPropertyLoader.
        /// </summary>
        public void LoadCommandPropertyAttr(string outerXml, Command command)
        {
            CommandPropertyLoader.LoadAttr(outerXml, command);
        }
        #endregion LoadCommandPropertyAttr.

        #region LoadDataSourceChildren.
        /// <summary>
        /// Forwards a data source's child XML to DataSourceLoader to populate an existing
        /// DataSource.
        /// </summary>
        public void LoadDataSourceChildren(string xml, DataSource dataSource)
        {
            DataSourceLoader.LoadChildren(xml, dataSource);
        }
        #endregion LoadDataSourceChildren.

        #region LoadView
        /// <summary>
        /// The central view factory. It chooses the loader by node.Name, forwards containerType and
        /// args unchanged, and returns null for a null node or an unregistered name. A successful
        /// build is usually followed by a FrameManager event-handler check.
        /// </summary>
        public View LoadView(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null) return null;

            ViewLoader loader = null;
            if (ViewLoaders.TryGetValue(node.Name, out loader))
            {
                View view = loader.Load(node, containerType, args);
                // Views built from CommandItem elements are returned without the event-handler
                // check.
                if (view != null && ElementName.CommandItem != node.Name)
                {
                    ILazyView lazyView = view as ILazyView;
                    // && binds tighter than ||, so the check runs for every non-lazy view. A lazy
                    // view is checked only when the caller passed that same view as args[0]. For
                    // example, LoadView(node, type, lazy) checks lazy, while LoadView(node, type)
                    // with no extra arguments does not.
                    if (lazyView == null || args.Length > 0 && args[0] == lazyView)
                    {
                        FrameManager.CheckViewEventHandler(view);
                    }
                }
                return view;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the node through a fresh Loader from a file name, then delegates to the node
        /// overload without extra args. It returns null when no node could be created.
        /// </summary>
        public View LoadView(string fileName, ContainerType containerType)
        {
            Loader loader = new Loader(FrameEngine);
            var node = loader.CreateXmlNodeByFileName(fileName);
            if (node != null)
            {
                return LoadView(node, containerType);
            }
            return null;
        }
        #endregion LoadView

        #region LoadFrame.
        /// <summary>
        /// Source priority: the per-user frame file for the current UxXml name, then the shared
        /// frame file on disk, then the embedded frame resource. The method returns silently when
        /// none of these exists.
        /// </summary>
        public void LoadFrame(FrameWindow frame, bool reloadWorkspace = true)
        {
            XmlDocument doc = null;
            string userUxXmlpath = PathManager.GetUserFrameUxXmlPath(PathManager.UxXmlName);
            if (File.Exists(userUxXmlpath))
            {
                doc = this.GetXmlDoc(userUxXmlpath);
            }
            else if (File.Exists(PathManager.FrameUxXmlFilePath))
            {
                doc = GetXmlDoc(PathManager.FrameUxXmlFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.FrameUxXmlResourceName);
            }

            if (doc == null)
            {
                return;
            }

            XmlNode root = doc.DocumentElement;


            // frame and reloadWorkspace reach the loader as args[0] and args[1]. The root
            // element's own name decides which loader receives them.
            LoadView(root, ContainerType.None, frame, reloadWorkspace);
        }
        #endregion LoadFrame.

        #region LoadDialog
        /// <summary>
        /// 
        /// DlgFileMap때문에 특이하게 Xml을 UxXmlLoader에서 가져옴.
        /// </summary>
        /// <param name="dlgFileName"></param>
        /// <param name="dialog"></param>
        public void LoadDialog(string dlgFileName, Dialog dialog)
        {
            // Unknown dialog file names return without touching the dialog. The item says whether
            // its XML comes from a DLL stream or from a file path.
            DlgFileMap.Item item = FrameEngine.UxXmlLoader.DlgFileMap.GetItem(dlgFileName);
            if (item == null)
            {
                return;
            }

            XmlNode root = null;
            if (item.IsDll)
            {
                root = item.GetStream().CreateXmlNodeByStream();
            }
            else
            {
                root = item.GetFullPath().CreateXmlNodeByFilePath();
            }
            if (root == null)
            {
                return;
            }

            // The dialog is passed to its loader as args[0]. The Help attribute is copied only
            // after loading; when the attribute is absent, dialog.Help keeps its previous value.
            LoadView(root, ContainerType.Dialog, dialog);

            if (root.Attributes[AttributeName.Help] != null)
            {
                dialog.Help = root.Attributes[AttributeName.Help].Value;
            }
        }
        #endregion LoadDialog

        #region RegisterViewLoader
        /// <summary>
        /// The first registration wins: a name that is already present, built-in or custom, makes
        /// the call return without change, so built-in loaders cannot be replaced. Otherwise the
        /// name joins PanelNames or WidgetNames and then the loader table. For example,
        /// Register(NodeType.Widget, "Foo", x) makes IsWidget true for a Foo node and sends
        /// LoadView to x; a second call with "Foo" is ignored.
        /// </summary>
        public void Register(NodeType type, string nodeName, ViewLoader loader)
        {
            ViewLoader tempLoader = null;
            if (ViewLoaders == null || ViewLoaders.TryGetValue(nodeName, out tempLoader))
            {
                return;
            }
            switch (type)
            {
                case NodeType.Panel:
                    {
                        PanelNames.Add(nodeName);
                    }
                    break;
                case NodeType.Widget:
                    {
                        WidgetNames.Add(nodeName);
                    }
                    break;
            }
            ViewLoaders.Add(nodeName, loader);
        }
        #endregion RegisterViewLoader

        #region RegisterWorkspaceItemFactory
        /// <summary>
        /// 공간을 나눴을 때 어떤 인스턴스로 채울지 정한다.
        /// </summary>
        /// <param name="factory"></param>
        public void RegisterWorkspaceItemFactory(IWorkspaceItemFactory factory)
        {
            // The indexer throws KeyNotFoundException if the WorkspaceItem key is absent. The
            // factory is stored only when the registered loader is a WorkspaceItemLoader; any
            // other loader type leaves the call with no effect.
            ViewLoader viewLoader = ViewLoaders[ElementName.WorkspaceItem];
            if (viewLoader is WorkspaceItemLoader)
            {
                (viewLoader as WorkspaceItemLoader).Factory = factory;
            }
        }
        #endregion RegisterWorkspaceItemFactory

        #region IsPanel
        /// <summary>
        /// Matches node.Name ordinally and case-sensitively against PanelNames. The node must not
        /// be null.
        /// </summary>
        public bool IsPanel(XmlNode node)
        {
            return PanelNames.Contains(node.Name);
        }
        #endregion IsPanel

        #region IsWidget
        /// <summary>
        /// Matches node.Name ordinally and case-sensitively against WidgetNames, including names
        /// added through Register. The node must not be null.
        /// </summary>
        public bool IsWidget(XmlNode node)
        {
            return WidgetNames.Contains(node.Name);
        }
        #endregion IsWidget

        #region IsCompatOptions
        /// <summary>
        /// An exact string comparison of the node's name with the CompatOptions element name; it
        /// does not consult either name list or the loader table.
        /// </summary>
        public bool IsCompatOptions(XmlNode node)
        {
            return (node.Name == ElementName.CompatOptions);
        }
        #endregion IsCompatOptions
    }
}
