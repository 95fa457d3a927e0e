/*
 * Builds a Spin numeric input from a markup node. All attributes are converted first and then
 * applied in a fixed order: range and step values, then the unit-conversion flags, then the unit.
 * The unit may be swapped for the spin's default unit, which can reset the precision. Unit
 * options, edit box visibility and integer mode follow. When the edit box is hidden, the width is
 * narrowed to values taken from the skin dictionary.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using AttributeName = Talretec.Frame.UxXml.AttributeName;

namespace Talretec.Frame.Loader
{
	internal sealed class SpinLoader : ViewLoader
	{
		public SpinLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			Spin spin = new Spin(FrameEngine.ControlEngine);

			Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
			String caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, command);
			Boolean hasCheckMark = false;
			// The label image id goes through its own converter before the lookup, unlike images
			// read straight from an attribute.
			Image labelImage = GetImage(ConvertImageId(node.Attributes[AttributeName.LabelImage]), ref hasCheckMark);
			Double? min = ConvertDouble(node.Attributes[AttributeName.Min]);
			Double? max = ConvertDouble(node.Attributes[AttributeName.Max]);
			Double? cur = ConvertDouble(node.Attributes[AttributeName.Cur]);
			Double? increase = ConvertDouble(node.Attributes[AttributeName.Increase]);
			Int32? precision = ConvertInt(node.Attributes[AttributeName.Precision]);
			Double? baseUnit = ConvertDouble(node.Attributes[AttributeName.BaseUnit]);
			UnitType? unit = ConvertUnitType(node.Attributes[AttributeName.Unit]);
			Boolean? hasEdit = ConvertNullableBool(node.Attributes[AttributeName.hasEdit]);
			Int32? ratio = ConvertInt(node.Attributes[AttributeName.Ratio]);
			Boolean? hasUnitCh = ConvertNullableBool(node.Attributes[AttributeName.HasUnitCh]);
			Boolean? hasUnitTwip = ConvertNullableBool(node.Attributes[AttributeName.HasUnitTwip]);
			Boolean? hasUnitLine = ConvertNullableBool(node.Attributes[AttributeName.HasUnitLine]);
			Boolean? isFixedUnit = ConvertNullableBool(node.Attributes[AttributeName.IsFixedUnit]);
			Boolean? isInt = ConvertNullableBool(node.Attributes[AttributeName.IsInt]);
			Boolean? isConvertDefaultUnit = ConvertNullableBool(node.Attributes[AttributeName.IsConvertDefaultUnit]);
			Boolean? isShapePrecision = ConvertNullableBool(node.Attributes[AttributeName.IsShapePrecision]);

			SetWidgetAttrs(spin, node);
			SetCompatOptions(spin, node.FirstChild);

			spin.CommandRef = command;
			SetHelpToolTip(spin, containerType);

			if (caption != null)
			{
				spin.Caption = caption;
			}

			if (labelImage != null)
			{
				spin.LabelImage = labelImage;
			}

            spin.ContainerType = containerType;

            // Min and max are set before cur, so the current value is applied once the new range
            // is in place.
            if (min.HasValue)
			{
				spin.Min = min.Value;
			}
			if (max.HasValue)
			{
				spin.Max = max.Value;
			}
			if (cur.HasValue)
			{
				spin.Cur = cur.Value;
			}
			if (increase.HasValue)
			{
				spin.Increase = increase.Value;
			}
			if (precision.HasValue)
			{
				spin.Precision = precision.Value;
			}
			if (baseUnit.HasValue)
			{
				spin.BaseUnit = baseUnit.Value;
			}

			// Both flags must be set before the unit. The unit branch below reads
			// ConvertDefaultUnit and passes IsShapePrecision to the precision default, so moving
			// these later would use the control's earlier values.
			if (isConvertDefaultUnit.HasValue)
			{
				spin.ConvertDefaultUnit = isConvertDefaultUnit.Value;
			}
			if (isShapePrecision.HasValue)
			{
				spin.IsShapePrecision = isShapePrecision.Value;
			}

			// With default-unit conversion on, the requested unit is mapped through DefaultUnit.
			// Only when that yields a different unit is the precision replaced by that unit's
			// default, overriding any precision attribute set above. With conversion off, the
			// requested unit is used as is.
			if (unit.HasValue)
			{
				if (spin.ConvertDefaultUnit)
				{
					spin.Unit = spin.DefaultUnit(unit.Value);
					if (spin.Unit != unit.Value)
					{
						spin.Precision = DefaultPrecision.GetDefaultPrecision(spin.Unit, spin.IsShapePrecision);
					}
				}
				else
				{
					spin.Unit = unit.Value;
				}
			}

			if (ratio.HasValue)
			{
				spin.Ratio = ratio.Value;
			}
			if (hasUnitCh.HasValue)
			{
				spin.HasUnitCh = hasUnitCh.Value;
			}
			if (hasUnitTwip.HasValue)
			{
				spin.HasUnitTwip = hasUnitTwip.Value;
			}
			if (hasUnitLine.HasValue)
			{
				spin.HasUnitLine = hasUnitLine.Value;
			}
			if (hasEdit.HasValue)
			{
				spin.EditVisibility = hasEdit.Value;
				// With the edit box hidden, the minimum width becomes the skin's repeat button
				// width plus the left and right control margins, and the width is pinned to that
				// minimum.
				if (!hasEdit.Value)
				{
					spin.MinWidth = (Double)FrameEngine.ControlEngine.SkinManager.Dic["_Spin.RepeatButton.Width"]
						+ ((System.Windows.Thickness)FrameEngine.ControlEngine.SkinManager.Dic["_Control.Margin"]).Left
						+ ((System.Windows.Thickness)FrameEngine.ControlEngine.SkinManager.Dic["_Control.Margin"]).Right;
					spin.Width = spin.MinWidth;
				}
			}
			if (isFixedUnit.HasValue)
			{
				spin.IsFixedUnit = isFixedUnit.Value;
			}
			if (isInt.HasValue)
			{
				spin.OnlyInteger = isInt.Value;
			}

			return spin;
		}
	}
}
