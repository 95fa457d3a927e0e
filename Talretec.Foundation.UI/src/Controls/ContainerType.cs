namespace Talretec.Controls
{
    /// <summary>
    /// The kind of container a widget is loaded into; loaders and string lookups choose their
    /// look and wording by it.
    /// </summary>
    public enum ContainerType
    {
        None,
        MenuBar,
        Submenu,
        SubmenuPanel,
        ToolBar,
        ToolBox,
        ToolBoxSmall,
        ToolBoxHorizSmall,
        StatusBar,
        TitleBar,
        Dialog,
        DialogButton,
        MessageBox,
        HelpToolTip,
        SmartTag,
        Launcher,
        Workspace,
        Button,
        Label,
        Panel,
        Box,
        Vertical,
        Drop,
        MenuText,
        ButtonMenu,
        ButtonMenu2,
        TriggerSubmenuButton,
        CommandExplorer,
        NaviBar,
        Content,
        Document,
        Text,
        Table,
        TablePart,
        TableSample,
        NoCell,
        UI,
        Widgets,
        TOOLWND,
        Word,
        HCell,
        ResBundle,
    }
}
