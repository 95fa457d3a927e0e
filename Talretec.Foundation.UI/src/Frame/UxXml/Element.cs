/*
 * Supplies the fixed strings for reading and writing XML user interface definitions, in three
 * static classes: ElementName for tag names, AttributeName for attribute names, and AttributeValue
 * for the literal texts those attributes may hold. A tag from the first class carries attributes
 * named by the second, and an attribute's text may be one of the third. The classes have no
 * methods and no mutable state, and every member is a string. The same word often appears in more
 * than one class with different casing, so taking a field from the wrong class gives a string that
 * an ordinal comparison will not match.
 */
using System;
using System.Collections.Generic;
namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// Names of the elements used in the XML user interface definitions. Each value equals its
    /// field name, so the field name is also the literal tag text; renaming a value breaks every
    /// definition file that uses the old tag.
    /// </summary>
    public static class ElementName
    {
        /// <summary>
        /// Values are case-sensitive tag names in PascalCase, unlike the camelCase attribute names
        /// and values in the classes below.
        /// </summary>
        public static readonly string AttrGrid = "AttrGrid";
        public static readonly string Body = "Body";
        /// <summary>
        /// The tag Border is separate from the attribute AttributeName.HasBorder, "hasBorder". A
        /// tag and a flag that share a stem live in different classes and differ in both prefix and
        /// case.
        /// </summary>
        public static readonly string Border = "Border";
        public static readonly string Bookmark = "Bookmark";
        public static readonly string Button = "Button";
        public static readonly string Check = "Check";
        /// <summary>
        /// Col, ColDef, ColorButton and ColorPicker all begin with "Col", and Row is a prefix of
        /// RowCol. Tags therefore have to be matched as whole strings. A StartsWith test on "Col"
        /// would accept all four of those tags.
        /// </summary>
        public static readonly string Col = "Col";
        public static readonly string ColDef = "ColDef";
        public static readonly string ColorButton = "ColorButton";
        public static readonly string ColorPicker = "ColorPicker";
        public static readonly string Combo = "Combo";
        /// <summary>
        /// Command, CommandGroup, CommandItem and Commands are four separate tags. Commands differs
        /// from Command only by the trailing s, so a one-letter slip in XML names a different
        /// element instead of an unknown one.
        /// </summary>
        public static readonly string Command = "Command";
        public static readonly string CommandGroup = "CommandGroup";
        public static readonly string CommandItem = "CommandItem";
        public static readonly string Commands = "Commands";
        public static readonly string CommonPanel = "CommonPanel";
        /// <summary>
        /// CompatOptions and CompatItem share the "Compat" stem but use different endings. Neither
        /// follows the singular and plural pattern used by Command and Commands.
        /// </summary>
        public static readonly string CompatOptions = "CompatOptions";
        public static readonly string CompatItem = "CompatItem";
        public static readonly string ContextMenu = "ContextMenu";
        /// <summary>
        /// Data, DataSource and DataSources are distinct tags. AttributeName.DataSource is the
        /// camelCase "dataSource" and AttributeValue.Data is "data", so the same words occur in all
        /// three classes, told apart only by case.
        /// </summary>
        public static readonly string Data = "Data";
        public static readonly string DataSource = "DataSource";
        public static readonly string DataSources = "DataSources";
        public static readonly string DataGrid = "DataGrid";
        public static readonly string DatePicker = "DatePicker";
        public static readonly string Dialog = "Dialog";
        public static readonly string DialogButton = "DialogButton";
        public static readonly string Dic = "Dic";
        public static readonly string Edit = "Edit";
        public static readonly string Expander = "Expander";
        /// <summary>
        /// FloatingToolBar, StatusBar, ToolBar and ToolBox each have a plural partner that is a
        /// separate tag name. Code that deals with both forms has to compare against each field on
        /// its own.
        /// </summary>
        public static readonly string FloatingToolBar = "FloatingToolBar";
        public static readonly string FloatingToolBars = "FloatingToolBars";
        public static readonly string Frame = "Frame";
        public static readonly string FrameMenu = "FrameMenu";
        public static readonly string GradationSlider = "GradationSlider";
        public static readonly string Grid = "Grid";
        public static readonly string GridSplitter = "GridSplitter";
        public static readonly string GroupBox = "GroupBox";
        public static readonly string Header = "Header";
        /// <summary>
        /// HorizSymbol is a tag of its own next to Symbol. AttributeValue.Symbol and RecentSymbol
        /// are lowercase value texts, not tags, so "symbol" in an attribute never equals this tag.
        /// </summary>
        public static readonly string HorizSymbol = "HorizSymbol";
        public static readonly string Hyperlink = "Hyperlink";
        public static readonly string Label = "Label";
        /// <summary>
        /// Entries are not kept in alphabetical order, so search for an existing name before adding
        /// one to avoid a duplicate value.
        /// </summary>
        public static readonly string HwndWidget = "HwndWidget";
        public static readonly string Linear = "Linear";
        public static readonly string List = "List";
        /// <summary>
        /// VertList and HorizList are separate tags, not List with an orientation attribute, so
        /// parsing code has to match all three names.
        /// </summary>
        public static readonly string VertList = "VertList";
        public static readonly string HorizList = "HorizList";
        public static readonly string ListView = "ListView";
        public static readonly string MenuBar = "MenuBar";
        public static readonly string ObjectView = "ObjectView";
        public static readonly string QuickMenu = "QuickMenu";
        public static readonly string Progress = "Progress";
        public static readonly string Radio = "Radio";
        public static readonly string RecentFileList = "RecentFileList";
        public static readonly string RepeatButton = "RepeatButton";
        public static readonly string RightCaptionButton = "RightCaptionButton";
        public static readonly string RichEdit = "RichEdit";
        public static readonly string Row = "Row";
        public static readonly string RowCol = "RowCol";
        public static readonly string StartPage = "StartPage";
        public static readonly string Script = "Script";
        public static readonly string ScrollBar = "ScrollBar";
        /// <summary>
        /// VertScroll stands beside ScrollBar as a separate tag. Like VertList, the direction is
        /// built into the tag name instead of being given by an attribute.
        /// </summary>
        public static readonly string VertScroll = "VertScroll";
        public static readonly string Separator = "Separator";
        public static readonly string Shortcut = "Shortcut";
        public static readonly string ShortcutMap = "ShortcutMap";
        public static readonly string Slider = "Slider";
        public static readonly string SmartTag = "SmartTag";
        public static readonly string Snap = "Snap";
        public static readonly string Spin = "Spin";
        public static readonly string SpinCombo = "SpinCombo";
        public static readonly string StatusBar = "StatusBar";
        public static readonly string StatusBars = "StatusBars";
        public static readonly string Symbol = "Symbol";
        public static readonly string Tab = "Tab";
        public static readonly string TabItem = "TabItem";
        public static readonly string TabPanel = "TabPanel";
        public static readonly string TitleBar = "TitleBar";
        public static readonly string ToolBar = "ToolBar";
        /// <summary>
        /// ToolBars is const, while ToolBar above it is static readonly. A const string can be used
        /// as a switch case label or an attribute argument, and its text is copied at compile time
        /// into each assembly that reads it. Changing the value therefore needs those assemblies
        /// rebuilt. ToolBoxes and TreeAgent are the only other const members in these three
        /// classes.
        /// </summary>
        public const string ToolBars = "ToolBars";
        public static readonly string ToolBarList = "ToolBarList";
        public static readonly string ToolBox = "ToolBox";
        /// <summary>
        /// Because ToolBoxes is const and ToolBox is not, a switch over tag text can use ToolBoxes
        /// as a case label. ToolBox still needs an equality test.
        /// </summary>
        public const string ToolBoxes = "ToolBoxes";
        public static readonly string Gallery = "Gallery";
        /// <summary>
        /// TreeAgent is the third const. TreeView and TreeViewItem beside it are static readonly,
        /// so they cannot share a switch with it as case labels.
        /// </summary>
        public const string TreeAgent = "TreeAgent";
        public static readonly string TreeView = "TreeView";
        public static readonly string TreeViewItem = "TreeViewItem";
        /// <summary>
        /// The tag UndoRedo is "UndoRedo", while AttributeName.UndoRedo is "undoRedo". The two
        /// differ only in the first letter, so an ordinal comparison against the wrong one fails.
        /// </summary>
        public static readonly string UndoRedo = "UndoRedo";
        public static readonly string WebBrowser = "WebBrowser";
        public static readonly string Workspace = "Workspace";
        public static readonly string WorkspaceItem = "WorkspaceItem";
        public static readonly string WorkspaceList = "WorkspaceList";
        public static readonly string WindowList = "WindowList";
        public static readonly string Zone = "Zone";
        // Add-in manifest (TalretecAddinInfo) and add-in frame overrides.
        public static readonly string AddinMenus = "AddinMenus";
        public static readonly string AddonMenus = "AddonMenus";
        public static readonly string AppInfoList = "AppInfoList";
        public static readonly string Author = "Author";
        public static readonly string DefaultLocale = "DefaultLocale";
        /// <summary>
        /// Desc, Id, Name, Type and Version here are PascalCase tag texts. AttributeName has fields
        /// with the same names whose values start lowercase, for example "Version" against
        /// "version", so the class chosen decides which spelling is compared.
        /// </summary>
        public static readonly string Desc = "Desc";
        public static readonly string EntryAssembly = "EntryAssembly";
        public static readonly string FrameOverrides = "FrameOverrides";
        public static readonly string Host = "Host";
        public static readonly string Hosts = "Hosts";
        public static readonly string Icons = "Icons";
        public static readonly string Id = "Id";
        public static readonly string InterfaceVersion = "InterfaceVersion";
        public static readonly string Name = "Name";
        public static readonly string Override = "Override";
        public static readonly string Permissions = "Permissions";
        public static readonly string Resources = "Resources";
        public static readonly string Restart = "Restart";
        public static readonly string ServiceToolBox = "ServiceToolBox";
        public static readonly string ServiceToolBoxes = "ServiceToolBoxes";
        /// <summary>
        /// ElementName.String is the tag "String", while AttributeValue.String is the value text
        /// "string". Both fields are spelled the same in code, so the class qualifier is what tells
        /// them apart.
        /// </summary>
        public static readonly string String = "String";
        public static readonly string TalretecAddinInfo = "TalretecAddinInfo";
        public static readonly string TalretecAddonInfo = "TalretecAddonInfo";
        /// <summary>
        /// Within ElementName, the simple name Type refers to this string field, not to
        /// System.Type. Code added inside this class that needs the reflection type has to write
        /// System.Type in full.
        /// </summary>
        public static readonly string Type = "Type";
        public static readonly string Version = "Version";
    }

    /// <summary>
    /// Names of the attributes read from XML user interface elements. Values are camelCase, the
    /// field name with a lowercase first letter, with the exceptions noted below.
    /// </summary>
    public static class AttributeName
    {
        /// <summary>
        /// These are static readonly fields rather than const, so they cannot be used as case
        /// labels in a switch statement; compare with string equality instead.
        /// </summary>
        public static readonly string Actor = "actor";
        public static readonly string Args = "args";

        /// <summary>
        /// Flag attributes keep their is or has prefix in the literal. XML therefore writes
        /// isAutoIncrease, not autoIncrease, and each value repeats the prefix from its field name.
        /// </summary>
        public static readonly string IsAutoIncrease = "isAutoIncrease";
        public static readonly string IsAutoSubEnabled = "isAutoSubEnabled";
        public static readonly string IsAutoSubPanelEnabled = "isAutoSubPanelEnabled";

        public static readonly string IsSubModalFrame = "isSubModalFrame";

        public static readonly string Background = "background";
        public static readonly string BaseUnit = "baseUnit";
        public static readonly string BindingName = "bindingName";
        /// <summary>
        /// bottomText is both an attribute name here and the value of AttributeValue.BottomText,
        /// with identical text. The same string can therefore appear on either side of an
        /// attribute, and only its position tells which is meant.
        /// </summary>
        public static readonly string BottomText = "bottomText";

        /// <summary>
        /// The blank-line groups follow the first letter of an attribute's main word, not its is or
        /// has prefix. HasBorder sits with the B entries and IsEditable with the E entries, so
        /// search the whole class before adding a name.
        /// </summary>
        public static readonly string HasBorder = "hasBorder";
        public static readonly string ButtonStyle = "buttonStyle";

        public static readonly string Caption = "caption";
        public static readonly string CaptionHorizAlign = "captionHorizAlign";
        public static readonly string ChangeType = "changeType";
        public static readonly string HasCaption = "hasCaption";
        public static readonly string HasToolContextMenu = "hasToolContextMenu";
        public static readonly string IsSyncSelectAndFocus = "isSyncSelectAndFocus";
        public static readonly string IsChecked = "isChecked";
        public static readonly string HasCloseDoc = "hasCloseDoc";
        /// <summary>
        /// The column-related names use the short "col" form, matching the ElementName tags Col and
        /// ColDef. An attribute written as columnCount will not equal colCount.
        /// </summary>
        public static readonly string ColCount = "colCount";
        public static readonly string ColIndex = "colIndex";
        public static readonly string ContentMinWidth = "contentMinWidth";
        public static readonly string ContentMinHeight = "contentMinHeight";
        public static readonly string IsColorFill = "isColorFill";
        public static readonly string ColSpan = "colSpan";
        public static readonly string IsConvertDefaultUnit = "isConvertDefaultUnit";
        /// <summary>
        /// command is also the exact text of AttributeValue.Command. Whether the string is an
        /// attribute name or a value is known only from where it is read.
        /// </summary>
        public static readonly string Command = "command";
        public static readonly string Cur = "cur";
        public static readonly string IsCustom = "isCustom";

        public static readonly string DataSource = "dataSource";
        public static readonly string DefaultHeight = "defaultHeight";
        public static readonly string DefaultWidth = "defaultWidth";
        public static readonly string DefaultTabStop = "defaultTabStop";
        public static readonly string Desc = "desc";
        public static readonly string DialogSerializeStyle = "dialogSerializeStyle";
        public static readonly string Dock = "dock";
        public static readonly string DockingWorkspaceMinWidth = "dockingWorkspaceMinWidth";

        /// <summary>
        /// isEditable and hasEdit below are two different attributes with different prefixes and
        /// stems. Nothing in this class makes one an alias for the other.
        /// </summary>
        public static readonly string IsEditable = "isEditable";
        /// <summary>
        /// This field name starts with a lowercase letter, unlike its neighbours; code refers to it
        /// as AttributeName.hasEdit.
        /// </summary>
        public static readonly string hasEdit = "hasEdit";
        public static readonly string EmptyText = "emptyText";
        /// <summary>
        /// The value is spelled isElipsis, with a single l after the E. An attribute written as
        /// isEllipsis will not equal it.
        /// </summary>
        public static readonly string IsElipsis = "isElipsis";
        public static readonly string IsExpand = "isExpand";
        public static readonly string IsExpanderStyle = "isExpanderStyle";
        public static readonly string IsFixedColCount = "isFixedColCount";
        public static readonly string IsFixedPopupWidth = "isFixedPopupWidth";

        public static readonly string FontWeight = "fontWeight";
        public static readonly string Foreground = "foreground";

        public static readonly string GroupName = "groupName";

        public static readonly string IsCacheable = "isCacheable";
        public static readonly string IsDefault = "isDefault";
        public static readonly string IsFloatingPopup = "isFloatingPopup";
        public static readonly string IsKeyboardFocusInItem = "isKeyboardFocusInItem";
        public static readonly string IsPopupUnitPoint = "isPopupUnitPoint";
        public static readonly string IsResizable = "isResizable";
        public static readonly string IsSearchStyle = "isSearchStyle";
        public static readonly string IsSerializable = "isSerializable";
        public static readonly string IsShapePrecision = "isShapePrecision";
        public static readonly string IsSheet = "isSheet";
        public static readonly string IsStretchImage = "isStretchImage";
        public static readonly string IsSupportOpacity = "isSupportOpacity";
        public static readonly string IsEnableZoom = "isEnableZoom";

        public static readonly string FontSize = "fontSize";

        public static readonly string HasFold = "hasFold";
        public static readonly string HasGripper = "hasGripper";

        public static readonly string IsGroup = "isGroup";
        public static readonly string IsGroupStyle = "isGroupStyle";
        /// <summary>
        /// Within AttributeName, the simple name Guid refers to this string field. Code here that
        /// needs System.Guid has to name it with its namespace, because a call such as
        /// Guid.NewGuid() would resolve against the field.
        /// </summary>
        public static readonly string Guid = "guid";

        /// <summary>
        /// hasUnitCh, hasUnitLine, hasUnitTwip and hasUnitPercent are four independent attribute
        /// names. Each literal keeps its field's stem unchanged, including the short Ch.
        /// </summary>
        public static readonly string HasUnitCh = "hasUnitCh";
        public static readonly string HasUnitLine = "hasUnitLine";
        public static readonly string HasUnitTwip = "hasUnitTwip";
        public static readonly string HasUnitPercent = "hasUnitPercent";
        public static readonly string IsDelayRender = "isDelayRender";
        public static readonly string IsFixedUnit = "isFixedUnit";
        public static readonly string IsForcedUpdate = "isForcedUpdate";
        public static readonly string IsSupportAni = "isSupportAni";

        public static readonly string HasContextHelp = "hasContextHelp";
        public static readonly string HasPopupScroll = "hasPopupScroll";
        public static readonly string HasTooltip = "hasTooltip";

        public static readonly string HeaderStyle = "headerStyle";
        public static readonly string HasHeader = "hasHeader";
        public static readonly string Height = "height";
        public static readonly string Help = "help";
        public static readonly string HelpImage = "helpImage";
        public static readonly string HintText = "hintText";
        public static readonly string HorizAlign = "horizAlign";
        public static readonly string HorizScrollBarVisibility = "horizScrollBarVisibility";

        public static readonly string IconOnlyImageHorizAlign = "iconOnlyImageHorizAlign";
        public static readonly string Id = "id";
        public static readonly string Image = "image";
        public static readonly string ImageSource = "imageSource";
        public static readonly string Increase = "increase";

        public static readonly string IsCommandChangeable = "isCommandChangeable";
        public static readonly string IsDelayMeasure = "isDelayMeasure";
        public static readonly string IsEnabled = "isEnabled";
        public static readonly string IsEnableDrop = "isEnableDrop";
        public static readonly string IsEnableMouseOver = "isEnableMouseOver";
        public static readonly string IsGrid = "isGrid";
        public static readonly string IsMeasureVisible = "isMeasureVisible";

        public static readonly string HasMin = "hasMin";
        public static readonly string HasMax = "hasMax";
        public static readonly string HasWaitCursor = "hasWaitCursor";

        public static readonly string HasItemBorder = "hasItemBorder";
        public static readonly string ItemHeight = "itemHeight";
        public static readonly string ItemsAlign = "itemsAlign";
        public static readonly string ItemSizeStyle = "itemSizeStyle";
        public static readonly string ItemStyle = "itemStyle";
        public static readonly string ItemWidth = "itemWidth";

        public static readonly string IsAlphanumeric = "isAlphanumeric";
        public static readonly string IsNumeric = "isNumeric";
        /// <summary>
        /// key, nextKey and prevKey form a set with the original-prefixed forms below. In that set,
        /// originalModifiers and originalMode follow the plain camelCase rule, while the two
        /// original key names do not.
        /// </summary>
        public static readonly string Key = "key";

        public static readonly string LabelImage = "labelImage";
        public static readonly string LanguageStyle = "languageStyle";
        public static readonly string ImageStretch = "imageStretch";
        public static readonly string LargeImage = "largeImage";
        public static readonly string ListHeight = "listHeight";
        public static readonly string ListWidth = "listWidth";

        public static readonly string Margin = "margin";
        public static readonly string Msg = "msg";
        /// <summary>
        /// max, mid and min are short lowercase words. min and max also begin longer names such as
        /// minWidth, maxWidth and minColCount, which are separate attributes and have to be
        /// compared as whole names.
        /// </summary>
        public static readonly string Max = "max";
        public static readonly string MaxWidth = "maxWidth";
        public static readonly string MaxColCount = "maxColCount";
        public static readonly string MaxRowCount = "maxRowCount";
        public static readonly string MaxLength = "maxLength";
        public static readonly string IsMenuStyle = "isMenuStyle";
        public static readonly string Mid = "mid";
        public static readonly string Min = "min";
        public static readonly string MinColCount = "minColCount";
        public static readonly string MinHeight = "minHeight";
        public static readonly string MinRowCount = "minRowCount";
        public static readonly string MinWidth = "minWidth";
        public static readonly string Mnemonic = "mnemonic";
        public static readonly string Modifiers = "modifiers";
        public static readonly string IsMultiline = "isMultiline";

        public static readonly string Name = "name";
        public static readonly string NextKey = "nextKey";

        public static readonly string Option = "option";
        public static readonly string OriginalMode = "originalMode";
        public static readonly string OriginalModifiers = "originalModifiers";
        /// <summary>
        /// The value has a lowercase "prev", so it is not the camelCase of the field name; it
        /// differs from PrevKey's "prevKey" only by the prefix, and XML must spell it exactly like
        /// this.
        /// </summary>
        public static readonly string OriginalPrevKey = "originalprevKey";
        /// <summary>
        /// Same pattern as OriginalPrevKey: the value uses "originalnextKey" with a lowercase
        /// "next".
        /// </summary>
        public static readonly string OriginalNextKey = "originalnextKey";

        /// <summary>
        /// dlgId ends in a capital I. The plain attribute Id is all lowercase "id", and AddinId is
        /// "addinId", so the casing of "id" depends on the name it ends.
        /// </summary>
        public static readonly string DlgId = "dlgId";

        public static readonly string IsInt = "isInt";
        public static readonly string IsForcedVirtual = "isForcedVirtual";
        public static readonly string IsPassword = "isPassword";
        public static readonly string Position = "position";
        public static readonly string Precision = "precision";
        public static readonly string PrevKey = "prevKey";
        public static readonly string Priority = "priority";

        public static readonly string IsRadioOwner = "isRadioOwner";
        public static readonly string Ratio = "ratio";
        public static readonly string RowCount = "rowCount";
        public static readonly string RowSpan = "rowSpan";

        public static readonly string HasScrollSpace = "hasScrollSpace";
        public static readonly string HasSearch = "hasSearch";
        public static readonly string SelectedImage = "selectedImage";
        public static readonly string SelectedIndex = "selectedIndex";
        public static readonly string SelectionMode = "selectionMode";
        public static readonly string HasSeparator = "hasSeparator";
        public static readonly string ShortcutMode = "shortcutMode";
        /// <summary>
        /// style is the bare attribute. buttonStyle, headerStyle, itemStyle, sizeStyle and the
        /// isGroupStyle style of flags are separate names that only contain the word, so none of
        /// them equals "style".
        /// </summary>
        public static readonly string Style = "style";

        public static readonly string StretchWidth = "stretchWidth";
        public static readonly string StretchHeight = "stretchHeight";
        public static readonly string IsSmall = "isSmall";

        public static readonly string SizeStyle = "sizeStyle";
        public static readonly string SmallImage = "smallImage";
        public static readonly string Ticks = "ticks";
        public static readonly string IsSort = "isSort";
        public static readonly string Source = "source";
        public static readonly string IsSpace = "isSpace";

        public static readonly string IsAutoPopupClosed = "isAutoPopupClosed";
        public static readonly string TabIndex = "tabIndex";
        /// <summary>
        /// This is an attribute literally named "tag". It has nothing to do with the element tag
        /// texts held in ElementName.
        /// </summary>
        public static readonly string Tag = "tag";
        public static readonly string Target = "target";
        public static readonly string Text = "text";
        public static readonly string TextAlign = "textAlign";
        public static readonly string TitleAlign = "titleAlign";

        public static readonly string Type = "type";
        public static readonly string IsToggle = "isToggle";
        public static readonly string ToolBoxId = "toolBoxId";
        public static readonly string Tooltip = "tooltip";

        public static readonly string UndoRedo = "undoRedo";
        public static readonly string Unit = "unit";
        public static readonly string Updater = "updater";

        public static readonly string IsBottomLayout = "isBottomLayout";
        public static readonly string Value = "value";
        public static readonly string IsVert = "isVert";
        public static readonly string VertScrollBarVisibility = "vertScrollBarVisibility";
        public static readonly string VertAlign = "vertAlign";
        public static readonly string Visibility = "visibility";

        public static readonly string Widget = "widget";
        public static readonly string Width = "width";
        public static readonly string ZoomRatio = "zoomRatio";
        public static readonly string HasCategory = "hasCategory";
        /// <summary>
        /// isPreview shares its stem with AttributeValue.Preview, "preview". The attribute name
        /// carries the is prefix and the value does not.
        /// </summary>
        public static readonly string IsPreview = "isPreview";

        /// <summary>
        /// This value starts with an uppercase letter, so XML must use "HasRecent" and a camelCase
        /// "hasRecent" will not match.
        /// </summary>
        public static readonly string HasRecent = "HasRecent";
        public static readonly string IsAcceptsReturn = "isAcceptsReturn";
        public static readonly string IsStretch = "isStretch";

        public static readonly string IsAutoPosition = "isAutoPosition";
        public static readonly string IsAutoClosed = "isAutoClosed";
        public static readonly string AddinId = "addinId";
        public static readonly string Culture = "culture";
        /// <summary>
        /// mailto and url are plain lowercase attribute names. No value for either appears in
        /// AttributeValue, so their text is whatever the XML supplies.
        /// </summary>
        public static readonly string Mailto = "mailto";
        public static readonly string Size = "size";
        public static readonly string TitleVisibility = "titleVisibility";
        public static readonly string Url = "url";
        public static readonly string Version = "version";
    }

    /// <summary>
    /// Literal values an attribute may hold. Most are camelCase keywords; the unit values further
    /// down are short symbols instead.
    /// </summary>
    public static class AttributeValue
    {
        public static readonly string Angle = "angle";
        /// <summary>
        /// Values are compared as whole strings. Several differ only by a suffix, such as case and
        /// caseFixed, or disable and disabled, so a prefix test would confuse them.
        /// </summary>
        public static readonly string Auto = "auto";
        public static readonly string Bold = "bold";
        public static readonly string Bottom = "bottom";
        public static readonly string BottomText = "bottomText";
        public static readonly string Case = "case";
        public static readonly string CaseFixed = "caseFixed";
        /// <summary>
        /// canResize, canMinimize, noResize and onlyResize are four separate keywords. Nothing in
        /// this class ties them to one attribute or says which of them combine.
        /// </summary>
        public static readonly string CanResize = "canResize";
        public static readonly string CanMinimize = "canMinimize";
        public static readonly string Center = "center";
        /// <summary>
        /// Unit values are the usual abbreviations rather than the field names: "cm", "mm", "%",
        /// "px" and "pt". Inch, Pica, Twip, Char and Line use the word itself.
        /// </summary>
        public static readonly string Centimeter = "cm";
        /// <summary>
        /// Within AttributeValue, the simple names Char, Object and Single refer to string fields
        /// of this class. Code added here that needs System.Char, System.Object or System.Single
        /// has to qualify them, although the keywords char, object and float still work.
        /// </summary>
        public static readonly string Char = "char";
        public static readonly string Chart = "chart";
        public static readonly string CheckableTextOnly = "checkableTextOnly";
        public static readonly string Collapse = "collapse";
        public static readonly string Combo = "combo";
        public static readonly string Command = "command";
        public static readonly string Content = "content";
        public static readonly string Custom = "custom";
        public static readonly string Data = "data";
        public static readonly string Default = "default";
        /// <summary>
        /// Disabled ("disabled") and Disable ("disable", further down) are two different values.
        /// They differ only by the final d.
        /// </summary>
        public static readonly string Disabled = "disabled";
        public static readonly string Dontcare = "dontcare";
        public static readonly string Dynamic = "dynamic";
        public static readonly string Edit = "edit";
        /// <summary>
        /// The value is spelled "eqaution", not "equation"; XML and code comparisons must use this
        /// exact text or they will not match.
        /// </summary>
        public static readonly string Equation = "eqaution";
        public static readonly string Extended = "extended";
        /// <summary>
        /// True and False are lowercase strings; comparisons against them are ordinal, so "True" in
        /// XML will not match unless the reading code ignores case.
        /// </summary>
        public static readonly string False = "false";
        public static readonly string Fill = "fill";
        public static readonly string Fit = "fit";
        public static readonly string Flat = "flat";
        public static readonly string FrameworkElement = "frameworkElement";
        public static readonly string FreeIconText = "freeIconText";
        public static readonly string Geup = "geup";
        public static readonly string Hanja = "hanja";
        /// <summary>
        /// Two pairs with similar meanings coexist: hidden with visible, and hide with show. Each
        /// pair is a distinct set of strings, so a value from one pair never equals one from the
        /// other.
        /// </summary>
        public static readonly string Hidden = "hidden";
        public static readonly string Hide = "hide";
        /// <summary>
        /// iconOnly, iconText, iconTextUnderline, iconTextDesc, largeIconText, freeIconText,
        /// checkableIconText, textOnly and checkableTextOnly share stems. Each has to be compared
        /// in full; for example, iconText is a prefix of both iconTextUnderline and iconTextDesc.
        /// </summary>
        public static readonly string IconOnly = "iconOnly";
        public static readonly string IconText = "iconText";
        public static readonly string IconTextUnderline = "iconTextUnderline";
        public static readonly string CheckableIconText = "checkableIconText";
        public static readonly string IconTextDesc = "iconTextDesc";
        public static readonly string Inch = "inch";
        public static readonly string Indent = "indent";
        public static readonly string Last = "last";
        public static readonly string Large = "large";
        public static readonly string LargeIconText = "largeIconText";
        public static readonly string StartPageBottomText = "startPageBottomText";
        public static readonly string Left = "left";
        public static readonly string Line = "line";
        public static readonly string NoResize = "noResize";
        public static readonly string Media = "media";
        public static readonly string Middle = "middle";
        /// <summary>
        /// The field name is spelled Milimeter, but its value is the plain "mm".
        /// </summary>
        public static readonly string Milimeter = "mm";
        public static readonly string Multiple = "multiple";
        /// <summary>
        /// negativeInfinity and positiveInfinity are keywords, not numeric text. double.Parse does
        /// not accept them, so they have to be recognised by string comparison before any numeric
        /// parse.
        /// </summary>
        public static readonly string NegativeInfinity = "negativeInfinity";
        public static readonly string None = "none";
        public static readonly string NoneEdit = "noneEdit";
        public static readonly string Normal = "normal";
        public static readonly string Object = "object";
        /// <summary>
        /// objectLeft and objectRight begin with "object", which is itself a value. A prefix match
        /// on "object" would accept all three.
        /// </summary>
        public static readonly string ObjectLeft = "objectLeft";
        public static readonly string ObjectRight = "objectRight";
        public static readonly string Once = "once";
        public static readonly string OnlyResize = "onlyResize";
        public static readonly string Percentage = "%";
        public static readonly string Pica = "pica";
        public static readonly string Pixel = "px";
        public static readonly string Point = "pt";
        /// <summary>
        /// positionAndSize, positionOnly and sizeOnly are three separate keywords. Combining the
        /// two "only" values does not produce the third.
        /// </summary>
        public static readonly string PositionAndSize = "positionAndSize";
        public static readonly string PositionOnly = "positionOnly";
        public static readonly string PositiveInfinity = "positiveInfinity";
        public static readonly string Preview = "preview";
        public static readonly string Right = "right";
        public static readonly string Second = "second";
        public static readonly string SizeOnly = "sizeOnly";
        public static readonly string Shape = "shape";
        public static readonly string ShapeTFOffice = "shapeTFOffice";
        public static readonly string Show = "show";
        public static readonly string SlideShow = "slideShow";
        /// <summary>
        /// single and multiple are lowercase values. An enum name such as Single parsed without
        /// ignoring case will not match them.
        /// </summary>
        public static readonly string Single = "single";
        public static readonly string Small = "small";
        public static readonly string Symbol = "symbol";
        public static readonly string RecentSymbol = "recentSymbol";
        public static readonly string String = "string";
        public static readonly string Table = "table";
        public static readonly string TableCell = "tableCell";
        public static readonly string TableEdit = "tableEdit";
        public static readonly string TableTabMoveCell = "tableTabMoveCell";
        public static readonly string TextOnly = "textOnly";
        public static readonly string Title = "title";
        public static readonly string Top = "top";
        public static readonly string Translation = "translation";
        public static readonly string True = "true";
        public static readonly string Twip = "twip";
        public static readonly string TwoPart = "twoPart";
        public static readonly string User = "user";
        public static readonly string Uniform = "uniform";
        /// <summary>
        /// inTable is a separate keyword from table, tableCell, tableEdit and tableTabMoveCell. It
        /// contains "Table" with a capital T in the middle, so a case-sensitive search for "table"
        /// finds only the last four.
        /// </summary>
        public static readonly string InTable = "inTable";
        public static readonly string Field = "field";
        public static readonly string Time = "time";
        public static readonly string Visible = "visible";
        public static readonly string View = "view";
        public static readonly string Radio = "radio";
        public static readonly string Scroll = "scroll";
        public static readonly string Launcher = "launcher";

        /// <summary>
        /// The support markers come in pairs: unsupportedCheck with supportedCheck,
        /// unsupportedChild with supportedChild, unsupportedRange with supportedRange, and
        /// unsupportedChar with supportedChar. supportedColor and supportedCharCount have no
        /// unsupported partner here, and supportedChar is a prefix of supportedCharCount.
        /// </summary>
        public static readonly string Disable = "disable";
        public static readonly string Unsupported = "unsupported";
        public static readonly string UnsupportedCheck = "unsupportedCheck";
        public static readonly string SupportedCheck = "supportedCheck";
        public static readonly string UnsupportedChild = "unsupportedChild";
        public static readonly string SupportedChild = "supportedChild";
        public static readonly string UnsupportedRange = "unsupportedRange";
        public static readonly string SupportedRange = "supportedRange";
        public static readonly string SupportedColor = "supportedColor";
        public static readonly string UnsupportedChar = "unsupportedChar";
        public static readonly string SupportedChar = "supportedChar";
        public static readonly string SupportedCharCount = "supportedCharCount";
        public static readonly string MessageResult = "messageResult";
        /// <summary>
        /// readWrite is a single keyword, not read and write joined by a separator. A value has to
        /// equal it exactly to mean both, and web and webInstall likewise share a prefix but are
        /// separate values.
        /// </summary>
        public static readonly string Dll = "dll";
        public static readonly string Read = "read";
        public static readonly string ReadWrite = "readWrite";
        public static readonly string Web = "web";
        public static readonly string WebInstall = "webInstall";
        public static readonly string Write = "write";
    }
}
