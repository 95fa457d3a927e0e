/*
 * A tree item with an integer Id whose Dispose disposes every child once before the base class, a
 * flag making repeat calls return at once.
 */
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hwp.XControl
{
	public class XTreeViewItem : TreeViewItemImpl
	{
		private bool disposed = false;

		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
                int itemCount = this.Items.Count;
                for (int index = 0; index < itemCount; ++index)
                {
                    // Children are disposed but left in Items; each must be an XTreeViewItem.
                    XTreeViewItem item = this.Items.GetItemAt(index) as XTreeViewItem;
                    item.Dispose();
				}
			}

			base.Dispose(disposing);

			disposed = true;
		}

		/// <summary>
		/// Data Item Id
		/// </summary>
		public int Id { get; set; }
	}
}
