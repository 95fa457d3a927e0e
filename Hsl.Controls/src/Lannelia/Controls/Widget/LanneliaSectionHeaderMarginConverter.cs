/*
 * Computes a bottom margin for a section header from five bound values. It stays zero unless the
 * expanded flag in values[2] is a bool false, the item in values[3] has a section and IsMove set,
 * values[4] is a zoom model, and the section's Guid equals values[1] as text. In that case the
 * margin is the zoomed thumbnail height plus the vertical margins and padding read from the skin
 * dictionary.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Hsl.Controls.ViewModel;

namespace Lannelia.Controls.Widget
{
    public class LanneliaSectionHeaderMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A wrong number of values throws instead of returning a default margin.
            if (values.Length != 5)
            {
                throw new NotImplementedException();
            }

            Thickness nRet = new Thickness(0, 0, 0, 0);

            // Unset values occur while bindings are still resolving; the header then gets no
            // margin, and values[0] is checked only here.
            if (values[0] == DependencyProperty.UnsetValue ||
                values[1] == DependencyProperty.UnsetValue ||
                values[2] == DependencyProperty.UnsetValue ||
                values[3] == DependencyProperty.UnsetValue ||
                values[4] == DependencyProperty.UnsetValue)
            {
                return nRet;
            }

            // Expander IsExpand
            if (!(values[2] is bool) || (bool)values[2])
            {
                return nRet;
            }

            LanneliaThumbnailViewCtrlItem pItem = values[3] as LanneliaThumbnailViewCtrlItem;
            if (pItem == null || pItem.Section == null)
            {
                return nRet;
            }

            if (!pItem.IsMove)
            {
                return nRet;
            }

            LanneliaThumbnailViewZoomModel pZoomModel = values[4] as LanneliaThumbnailViewZoomModel;

            if (pZoomModel == null)
            {
                return nRet;
            }

            if (pItem.Section.Guid == values[1].ToString())
            {
                Thickness listItem = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.ListItem.Margin"];
                Thickness listBoxItem = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.ListBoxItem.Margin"];
                Thickness content = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["SectionExpander.Content.Padding"];
                // Example: zoom 0.5 and base height 200 give f2 = 100; skin margins 4 + 4 and 2 +
                // 2 with padding 6 + 6 give f1 = 24, so the bottom margin is 124. A negative total
                // leaves it at 0.
                double f1 = listItem.Top + listItem.Bottom + listBoxItem.Top + listBoxItem.Bottom + content.Top + content.Bottom;
                double f2 = pZoomModel.Zoom * pZoomModel.BaseSize.Height;

                if (f2 + f1 >= 0)
                {
                    nRet.Bottom = f2 + f1;
                }
            }

            return nRet;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
