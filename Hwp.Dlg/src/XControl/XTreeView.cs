/*
 * A TreeView of XTreeViewItem objects with integer ids from CreateTreeItem, offering lookup by id,
 * sibling and child navigation, recursive deletion and a plain-text copy to the clipboard.
 * Searches walk the native ItemsControl from GetNativeImpl, recursing through each item's Items.
 * OnAgentCommand is hooked by XTreeViewLoader to a TreeAgent's Commanding event.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Threading;
using System.Windows;

namespace Hwp.XControl
{
	public sealed class XTreeView : Talretec.Controls.Widgets.TreeView
	{
		#region 생성 및 소멸

		/// <summary>
		/// Last id issued; reset to 0 in Init, so the first item created gets id 1.
		/// </summary>
		private int m_LastItemID;

		private XTreeView(Talretec.Controls.Engine engine)
			:base(engine)
		{
		}

		public static XTreeView Create(Talretec.Controls.Engine engine)
		{
			var l = new XTreeView(engine);
			l.Init();
			return l;
		}

		protected override void Init()
		{
			base.Init();

			m_LastItemID = 0;
		}

		private bool disposed = false;         

		protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				if (DataSource != null)
				{
					int itemCount = DataSource.Count;
					for (int index = 0; index < itemCount; ++index)
					{
						// Images are detached from every item first; DataSource is then disposed
						// and nulled, so a later access sees null.
						Data item = DataSource.GetAt(index);

						Talretec.Controls.Image thumbnail = item.Image;
						if (thumbnail != null)
						{
							item.Image = null;
						}
					}

					DataSource.Dispose();
					DataSource = null;
				}
			}

			base.Dispose(disposing);

			disposed = true;
		}
		#endregion

		public DataSource DataSource { get; set; }

		public global::XControl.XControlDialogImpl XControlImpl { get; set; }

		public XTreeViewItem CreateTreeItem()
		{
			var item = new XTreeViewItem();
			// Ids are unique only among items made here: Id has a public setter and the counter
			// only ever increases.
			item.Id = ++m_LastItemID;
			return item;
		}

		public XTreeViewItem FindItem(int id, bool parent = false)
		{
			XTreeViewItem res = null;
            // Every item in the tree is expected to be an XTreeViewItem, since the recursive
            // search casts each one in its foreach.
            FindItem((GetNativeImpl() as System.Windows.Controls.ItemsControl).Items, id, parent, ref res);
			return res;
		}

		public bool DeleteItem(XTreeViewItem deleteItem)
		{
			return DeleteItem(deleteItem, deleteItem.Parent != null);
		}

		public XTreeViewItem GetXRootItem()
		{
			if (!(GetNativeImpl() as System.Windows.Controls.ItemsControl).HasItems)
			{
				return null;
			}

			return (GetNativeImpl() as System.Windows.Controls.ItemsControl).Items.GetItemAt(0) as XTreeViewItem;
		}

		public XTreeViewItem FindChildItem(int id)
		{
			XTreeViewItem item = FindItem(id);
			if ((item == null) || !item.HasItems)
			{
				return null;
			}

			return item.Items.GetItemAt(0) as XTreeViewItem;
		}

		public XTreeViewItem FindPrevItem(int id)
		{
			XTreeViewItem item= FindItem(id);
			if (item == null)
			{
				return null;
			}

			// Because the item was found, a null parent here means it sits at top level, so its
			// siblings are the tree's own Items.
			XTreeViewItem parent = FindItem(id, true);
			ItemCollection items = null;
			if (parent == null)
			{
				items = (GetNativeImpl() as System.Windows.Controls.ItemsControl).Items;
			}
			else
			{
				items = parent.Items;
			}

			for (int k = 0; k < items.Count; k++)
			{
				if (item == items.GetItemAt(k))
				{
					if (k != 0)
					{
						return items.GetItemAt(k - 1) as XTreeViewItem;
					}
					return null;
				}
			}
			return null;
		}

		public XTreeViewItem FindNextItem(int id)
		{
			XTreeViewItem item = FindItem(id);
			if (item == null)
			{
				return null;
			}

			XTreeViewItem parent = FindItem(id, true);
			ItemCollection items = null;
			if (parent == null)
			{
				items = (GetNativeImpl() as System.Windows.Controls.ItemsControl).Items;
			}
			else
			{
				items = parent.Items;
			}

			for (int k = 0; k < items.Count; k++)
			{
				if (item == items.GetItemAt(k))
				{
					if (k < items.Count - 1)
					{
						return items.GetItemAt(k + 1) as XTreeViewItem;
					}
					return null;
				}
			}
			return null;
		}

        /// <summary>
        /// Returns true once id is found. With parent false, i is the match; with parent true, the
        /// match sets i to null and the level just above fills in its own item, which upper levels
        /// keep. E.g. id 5 under item 2 under root 1 gives item 2; a top-level match gives null.
        /// </summary>
        private bool FindItem(ItemCollection items, int id, bool parent, ref XTreeViewItem i, int depth = 0)
        {
            foreach (XTreeViewItem item in items)
            {
                if (item.Id == id)
                {
                    i = parent ? null : item;
                    return true;
                }
                if (FindItem(item.Items, id, parent, ref i, depth + 1))
                {
                    if (parent)
                    {
                        i = i != null ? i : item;
                    }
                }

                if (i != null)
                {
                    return true;
                }
            }
            return false;
        }

        private bool DeleteItem(XTreeViewItem item, bool parent)
		{
			if (item == null)
			{
				return false;
			}

			if ((item.Items != null) && (item.Items.Count > 0))
			{
				// Children are visited from the end so each removal does not shift indexes still
				// to be visited; the recursive call removes each child from this item and it is
				// then disposed here.
				for (int i = item.Items.Count - 1; i >= 0; i--)
				{
                    XTreeViewItem childItem = item.Items.GetItemAt(i) as XTreeViewItem;
					DeleteItem(childItem, true);
					childItem.Dispose();
				}
			}

			if (parent)
			{
                XTreeViewItem parentItem = item.Parent as XTreeViewItem;
				if (parentItem.Items.Contains(item))
				{
					parentItem.Items.Remove(item);
				}
			}
			else
			{
				if (GetImpl().Items.Contains(item))
				{
					GetImpl().Items.Remove(item);
				}
				item.Dispose();
			}

			return true;
		}

		private void MakeTextList(XTreeViewItem item, int depth, ref string text)
		{
			for (int i = 0; i < depth; i++)
			{
				text += " ";
			}
			// Each caption is indented one space per level and ends with CRLF; children appear
			// only under expanded items, e.g. expanded root A with child B gives A, CRLF, space,
			// B, CRLF.
			text += item.Caption + "\r\n";
			if (item.IsExpanded && (item.Items.Count > 0))
			{
                foreach (XTreeViewItem childItem in item.Items)
                {
					MakeTextList(childItem, depth + 1, ref text);
				}
			}
		}

		public void OnAgentCommand(object sender, EventArgs e)
		{
			XTreeViewItem item = GetXRootItem();

			if (item == null)
				return;

			string strList = "";

			MakeTextList(item, 0, ref strList);

			try
			{
				// Clipboard.SetText raises ExternalException when the clipboard cannot be opened
				// and ThreadStateException off an STA thread; the latter is swallowed without a
				// message.
				System.Windows.Forms.Clipboard.SetText(strList);
				Engine.Framework.WarningMessageUsingKey("IDS_TREECTRL_LIST_COPIED_TO_THE_CLIPBOARD");
			}
			catch (ExternalException)
			{
				Engine.Framework.WarningMessageUsingKey("IDS_TREECTRL_LIST_COPIED_TO_THE_CLIPBOARD_ERR1");
			}
			catch (ThreadStateException)
			{
			}
			catch (ArgumentNullException)
			{
				Engine.Framework.WarningMessageUsingKey("IDS_TREECTRL_LIST_COPIED_TO_THE_CLIPBOARD_ERR2");
			}
		}
	}
}
