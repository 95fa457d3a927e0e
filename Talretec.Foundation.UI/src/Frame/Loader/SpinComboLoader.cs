/*
 * Builds a SpinCombo from a layout XML node. Its item list comes from the DataSource registered
 * under the node's DataSource id or, when none is found, from the node's child elements. After the
 * shared widget attributes and compatibility options are applied, the loader resolves the command,
 * caption and numeric, unit and flag attributes, and copies each one that is present onto the
 * control.
 */
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// SpinComboLoader for FrameEngine
    /// </summary>
    internal sealed class SpinComboLoader : ViewLoader
    {
        public SpinComboLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            DataSource data = this.FrameEngine.DataSourceManager.GetAt(ConvertId(node.Attributes[AttributeName.DataSource]));

            // Inline items are built only when the id resolved to nothing and the node has
            // children; with neither, data stays null and the SpinCombo is constructed with that
            // null source.
            if (data == null
                && HasChildNodes(node))
            {
                data = new DataSource(this.FrameEngine.ControlEngine);

                foreach (XmlNode child in node.ChildNodes)
                {
                    //兼容模式缓存的控件不创建
                    if (child.Name == ElementName.CompatOptions)
                        continue;

                    // Each remaining child adds one Data entry, in document order, made from its
                    // Caption attribute (resolved with the container type) and its Image
                    // attribute.
                    bool first = false;
                    data.Add(new Data(
                        this.GetCaption(child.Attributes[AttributeName.Caption], containerType),
                        this.GetImage(child.Attributes[AttributeName.Image], ref first)));
                }
            }

            SpinCombo spincombo = new SpinCombo(this.FrameEngine.ControlEngine, data);

            string command = ConvertString(node.Attributes[AttributeName.Command]);

            Command commandref = this.FrameEngine.CommandManager.GetCommand(command);

            // Shared attributes are applied first, then compatibility options are read from the
            // node's first child; children named CompatOptions are already excluded from the item
            // list above.
            this.SetWidgetAttrs(spincombo, node);

            ////////兼容模式
            this.SetCompatOptions(spincombo, node.FirstChild);

            spincombo.CommandRef = commandref;
            // The help tooltip uses the containerType argument, because the control's own
            // ContainerType property is only assigned further down.
            this.SetHelpToolTip(spincombo, containerType);

            string caption = this.GetCaption(node.Attributes[AttributeName.Caption], containerType, commandref);

            double? min = ConvertDouble(node.Attributes[AttributeName.Min]);
            double? max = ConvertDouble(node.Attributes[AttributeName.Max]);
            double? step = ConvertDouble(node.Attributes[AttributeName.Increase]);
            int? precision = ConvertInt(node.Attributes[AttributeName.Precision]);
            double? baseunit = ConvertDouble(node.Attributes[AttributeName.BaseUnit]);

            UnitType? unit = ConvertUnitType(node.Attributes[AttributeName.Unit]);
            ComboItemStyle? style = ConvertComboItemStyle(node.Attributes[AttributeName.Style]);

            double? cur = ConvertDouble(node.Attributes[AttributeName.Cur]);

            int? ratio = ConvertInt(node.Attributes[AttributeName.Ratio]);

            bool? unitch = ConvertNullableBool(node.Attributes[AttributeName.HasUnitCh]);
            bool? unitpercent = ConvertNullableBool(node.Attributes[AttributeName.HasUnitPercent]);
            bool? fixedunit = ConvertNullableBool(node.Attributes[AttributeName.IsFixedUnit]);
            bool? popup = ConvertNullableBool(node.Attributes[AttributeName.IsPopupUnitPoint]);

            bool? autocrease = ConvertNullableBool(node.Attributes[AttributeName.IsAutoIncrease]);

            int? listHeight = ConvertSize(node.Attributes[AttributeName.ListHeight]);
            bool first1 = false;
            Image image = this.GetImage(node.Attributes[AttributeName.Image], ref first1);
            // This repeats the DataSource lookup made at the start. When the id resolves,
            // ItemsSource receives that source. When inline items were built instead, this lookup
            // yields null again, so ItemsSource is not assigned here.
            DataSource source = this.FrameEngine.DataSourceManager.GetAt(ConvertId(node.Attributes[AttributeName.DataSource]));
            bool? edit = ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);

            spincombo.ContainerType = containerType;
            // Each property below is assigned only when its attribute produced a value, so missing
            // attributes keep the SpinCombo's defaults; if only min has a value, Min is set and
            // Max stays as it was.
            if (caption != null)
                spincombo.Caption = caption;
            if (min.HasValue)
                spincombo.Min = min.Value;
            if (max.HasValue)
                spincombo.Max = max.Value;
            if (step.HasValue)
                spincombo.Increase = step.Value;
            if (unit.HasValue)
                spincombo.Unit = unit.Value;
            if (precision.HasValue)
                spincombo.Precision = precision.Value;
            if (baseunit.HasValue)
                spincombo.BaseUnit = baseunit.Value;
            // Cur is applied after Min, Max, Increase, Unit, Precision and BaseUnit, so those are
            // already in place when the current value is set.
            if (cur.HasValue)
                spincombo.Cur = cur.Value;
            if (image != null)
                spincombo.Image = image;
            if (source != null)
                spincombo.ItemsSource = source;
            if (ratio.HasValue)
                spincombo.Ratio = ratio.Value;
            if (unitch.HasValue)
                spincombo.HasUnitCh = unitch.Value;
            if (unitpercent.HasValue)
                spincombo.HasUnitPercent = unitpercent.Value;
            if (fixedunit.HasValue)
                spincombo.IsFixedUnit = fixedunit.Value;
            if (popup.HasValue)
                spincombo.IsPopupUnitPoint = popup.Value;
            if (autocrease.HasValue)
                spincombo.AutoCrease = autocrease.Value;
            if (style.HasValue)
                spincombo.Style = style.Value;
            if (listHeight.HasValue)
                spincombo.ListHeight = listHeight.Value;
            if (edit.HasValue)
                spincombo.IsEditable = edit.Value;

            return spincombo;
        }
    }
}
