/*
 * Routed event arguments that carry a single settable isOK flag.
 */
using System.Windows;

namespace Hcl.Dialog
{
	public class LinkExternArgs: RoutedEventArgs
	{
		public bool isOK { get; set; }

		public LinkExternArgs()
		{
		}
	}
}
