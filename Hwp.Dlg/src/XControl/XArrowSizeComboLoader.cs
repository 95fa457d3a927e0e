/*
 * Builds an XArrowSizeCombo from an XML element of the same name and rejects any other node with
 * null. Load reads optional attributes into nullable values and resolves the command named by the
 * Command attribute. It then applies the generic widget attributes and compatibility options, and
 * copies over only the settings that carry a value, so everything else keeps the combo's own
 * defaults. The combo's items are not filled here; that needs XControlImpl to be assigned and
 * SetEndStyle to be called later.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hwp.XControl
{
    public class XArrowSizeComboLoader : ViewLoader
    {
        public XArrowSizeComboLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // A null or differently named node returns null rather than throwing, which signals
            // that this loader does not handle it.
            if (node == null || "XArrowSizeCombo" != node.Name)
                return null;
            XArrowSizeCombo view = XArrowSizeCombo.Create(FrameEngine.ControlEngine);
            // Each value is nullable, and only those holding a value are applied further down.
            Nullable<bool> isMenuStyle = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.IsMenuStyle]);
            Nullable<int> selectedIndex = Talretec.Frame.Loader.Loader.ConvertInt(node.Attributes[AttributeName.SelectedIndex]);
            Nullable<ComboItemStyle> style = Talretec.Frame.Loader.Loader.ConvertComboItemStyle(node.Attributes[AttributeName.Style]);
            Nullable<bool> isNumeric = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.IsNumeric]);
            Nullable<bool> isFixedPopupWidth = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.IsFixedPopupWidth]);

            // The command is looked up first because both caption and image resolution receive it.
            Command command = FrameEngine.CommandManager.GetCommand(Talretec.Frame.Loader.Loader.ConvertString(node.Attributes[AttributeName.Command]));
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, command);
            bool hasMask = false;
            Image image = GetImage(node.Attributes[AttributeName.Image], ref hasMask, command);
            Nullable<bool> isEditable = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);

            // Generic widget attributes and compatibility options from the first child are applied
            // before the specific settings, so the explicit values below are assigned last.
            SetWidgetAttrs(view, node);
            SetCompatOptions(view, node.FirstChild);
            view.CommandRef = command;
            SetHelpToolTip(view, containerType);
            view.ContainerType = containerType;

            if (null != caption)
                view.Caption = caption;
            if (null != image)
                view.Image = image;
            if (isEditable.HasValue)
                view.IsEditable = isEditable.Value;
            if (selectedIndex.HasValue)
                view.SelectedIndex = selectedIndex.Value;
            if (style.HasValue)
                view.Style = style.Value;
            if (isMenuStyle.HasValue)
                view.IsMenuStyle = isMenuStyle.Value;
            if (isNumeric.HasValue)
                view.IsNumeric = isNumeric.Value;
            // The XML flag IsFixedPopupWidth maps onto the FixedPopupWidth property.
            if (isFixedPopupWidth.HasValue)
                view.FixedPopupWidth = isFixedPopupWidth.Value;

            return view;
        }
    }
}
