/*
 * Fills a Dialog that the caller supplies as args[0]; it does not create one. Every attribute is
 * read first, then the shared view attributes are applied. After that, each optional setting
 * overwrites the dialog's property only when the converter produced a value, so a missing
 * attribute keeps the dialog's current value. Next, the quick menu and dialog button lists are
 * emptied and rebuilt from the child elements, each loaded through the frame engine's UxXmlLoader.
 * The returned view is the same Dialog object that was passed in.
 */
using System.Xml;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls;
using static Talretec.Foundation.Interface.AttrType;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Talretec.Frame.UxXml;
using System.Xml.Serialization;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// Dialogローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class DialogLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public DialogLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            // Precondition: args must contain at least one element, or indexing throws
            // IndexOutOfRangeException. An argument that is not a Dialog makes the as-cast yield
            // null.
            Dialog dialog = args[0] as Dialog;

            // The caption is resolved with ContainerType.Dialog rather than the containerType
            // argument, so the caller's container never affects it.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], ContainerType.Dialog);
            // Each converter returns a nullable value. The if blocks below copy a setting only
            // when it HasValue, so a null result leaves the matching dialog property untouched.
            bool? IsBottomLayout = ConvertNullableBool(node.Attributes[AttributeName.IsBottomLayout]);
            int? minWidth = ConvertInt(node.Attributes[AttributeName.MinWidth]);
            int? minHeight = ConvertInt(node.Attributes[AttributeName.MinHeight]);
            int? maxWidth = ConvertInt(node.Attributes[AttributeName.MaxWidth]);
            double? defaultWidth = ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            bool? hasContextHelp = ConvertNullableBool(node.Attributes[AttributeName.HasContextHelp]);
            bool? isSheet = ConvertNullableBool(node.Attributes[AttributeName.IsSheet]);
            bool? isResizable = ConvertNullableBool(node.Attributes[AttributeName.IsResizable]);
            
            DialogSerializeStyle? dialogSerializeStyle = ConvertDialogSerializeStyle(node.Attributes[AttributeName.DialogSerializeStyle]);
            bool? isCacheable = ConvertNullableBool(node.Attributes[AttributeName.IsCacheable]);

            string defaultTabStop = ConvertString(node.Attributes[AttributeName.DefaultTabStop]);
            bool? isSupportOpacity = ConvertNullableBool(node.Attributes[AttributeName.IsSupportOpacity]);
            // The element's Background attribute is read as a nullable Color and later written to
            // dialog.Background only when a color was parsed.
            Color? opacityBackground = ConvertColor(node.Attributes[AttributeName.Background]);

            SetViewAttrs(dialog, node);

            if (caption != null)
            {
                dialog.Caption = caption;
            }

            if (IsBottomLayout.HasValue)
            {
                dialog.IsBottomLayout = IsBottomLayout.Value;
            }

            if (minWidth.HasValue)
            {
                dialog.MinWidth = minWidth.Value;
            }

            if (minHeight.HasValue)
            {
                dialog.MinHeight = minHeight.Value;
            }

            if (maxWidth.HasValue)
            {
                dialog.MaxWidth = maxWidth.Value;
            }

            if (defaultWidth.HasValue)
            {
                dialog.DefaultWidth = defaultWidth.Value;
            }

            if (defaultHeight.HasValue)
            {
                dialog.DefaultHeight = defaultHeight.Value;
            }

            if (hasContextHelp.HasValue)
            {
                dialog.HasContextHelp = hasContextHelp.Value;
            }

            if (isSheet.HasValue)
            {
                dialog.IsSheet = isSheet.Value;
            }

            if (isResizable.HasValue)
            {
                dialog.IsResizable = isResizable.Value;
            }

            if (dialogSerializeStyle.HasValue)
            {
                dialog.DialogSerializeStyle = dialogSerializeStyle.Value;
            }

            if (isCacheable.HasValue)
            {
                dialog.IsCacheable = isCacheable.Value;
            }

            // Unlike the surrounding settings, this one is assigned unconditionally. A missing
            // DefaultTabStop attribute therefore replaces any earlier value with whatever
            // ConvertString returns for a null attribute.
            dialog.DefaultTabStop = defaultTabStop;

            if (isSupportOpacity.HasValue)
            {
                dialog.IsSupportOpacity = isSupportOpacity.Value;
            }

            if (opacityBackground.HasValue)
            {
                dialog.Background = opacityBackground.Value;
            }

            // Both lists are cleared before the loop because the Dialog comes from the caller and
            // may already hold entries. Without this, loading into the same Dialog twice would add
            // every button and quick menu item a second time.
            dialog.ClearQuickMenu();
            dialog.ClearDialogButton();

            // クイックメニューの取得。
            foreach (XmlNode child in node.ChildNodes)
            {
                // A QuickMenu element only wraps its items: its own children become quick menu
                // entries, and the wrapper itself is never passed to LoadView.
                if (child.Name == ElementName.QuickMenu && child.ChildNodes != null)
                {
                    foreach (XmlNode child2 in child.ChildNodes)
                    {
                        // Quick menu items are loaded with ContainerType.ToolBar, not Dialog, and
                        // a null result is skipped rather than added.
                        View quickView = this.FrameEngine.UxXmlLoader.LoadView(child2, ContainerType.ToolBar);
                        if (quickView != null)
                        {
                            dialog.AddQuickMenu(quickView as Widget);
                        }
                    }

                    // This skips the generic handling below, so a QuickMenu element is not loaded
                    // a second time as an ordinary child.
                    continue;
                }

                // Every other child is loaded with ContainerType.Dialog and then sorted by the
                // runtime type of the returned view.
                View view = this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.Dialog);

                // Buttons and separators share the dialog's button list in document order. A view
                // of any other type that is not a Panel, and a null result, are discarded.
                if (view is DialogButton)
                {
                    dialog.AddDialogButton(view as DialogButton);
                }
                else if (view is Separator)
                {
                    dialog.AddDialogButton(view as Separator);
                }
                else if (view is Talretec.Controls.Panels.Panel)
                {
                    // Only one main panel is kept. With several Panel children, each replaces the
                    // previous one, so the last in document order wins.
                    dialog.MainPanel = view as Talretec.Controls.Panels.Panel;
                }
            }

            return dialog;
        }
    }
}
