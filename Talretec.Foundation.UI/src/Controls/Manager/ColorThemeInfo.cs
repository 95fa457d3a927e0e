/*
 * Mutable pair of an integer index and a WPF color, starting at index 0 and black.
 */
using System;
using System.Windows.Media;

namespace Talretec.Controls.Manager
{
	public sealed class ColorThemeInfo
	{
		public ColorThemeInfo()
		{
			this.Index = 0;
			this.Color = Colors.Black;
		}

		public int Index { get; set; }
		public Color Color { get; set; }
	}
}
