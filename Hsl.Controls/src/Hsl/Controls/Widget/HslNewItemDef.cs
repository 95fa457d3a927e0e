/*
 * Shared, writable numeric settings: an origin width of 116, an origin length of 21 and a margin
 * of 1.
 */
using System.Windows;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    public static class HslNewItemDef
    {
        public static double OriginWidth = 116;
        public static double OriginLength = 21;

        public static double Margin = 1;
    }

}
