/*
 * Plain holder of a printer name and three integers, with no defaults beyond null and zero.
 */
using Talretec.Util;

namespace Talretec.Controls.Manager
{
	public sealed class VirtualPrinterInfo
	{
		public string Name { get; set; }
		public int VirtualLink { get; set; }
		public int DefaultSourceVirtual { get; set; }
		public int DefaultSourceOriginal { get; set; }
	}
}
