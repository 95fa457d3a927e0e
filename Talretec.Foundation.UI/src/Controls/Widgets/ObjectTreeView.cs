/*
 * Shows a tree whose caption, selection mode, selected nodes and checked state live on a native
 * ObjectTreeViewImpl. CreateImpl builds that native tree with the widget passed in, and the
 * properties forward to it through GetObjectImpl. Only SelectionMode also keeps a copy of its
 * value in a field.
 */
using System.Collections;
using System.Windows.Controls;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A tree of the document's objects in which several nodes can be selected and checked.
    /// </summary>
    public class ObjectTreeView : TreeView
    {
        /// <summary>
        /// The getter returns this field, so the native mode is never mapped back to the enum. It
        /// holds Single until SelectionMode is assigned.
        /// </summary>
        private ListSelectionMode selectionMode = ListSelectionMode.Single;

        public ObjectTreeView(Engine engine)
            : base(engine)
        {
        }

        public string Caption
        {
            get { return GetObjectImpl().Caption; }
            set { GetObjectImpl().Caption = value; }
        }

        public ListSelectionMode SelectionMode
        {
            get { return this.selectionMode; }
            set
            {
                this.selectionMode = value;
                // Multiple and Extended map to the WPF values of the same name. Any other value
                // becomes Single, while the field keeps the value as given.
                GetObjectImpl().SelectionMode = value == ListSelectionMode.Multiple ? System.Windows.Controls.SelectionMode.Multiple
                    : value == ListSelectionMode.Extended ? System.Windows.Controls.SelectionMode.Extended
                    : System.Windows.Controls.SelectionMode.Single;
            }
        }

        /// <summary>
        /// The selected nodes (ObjectTreeViewItem).
        /// </summary>
        public IList SelectedItems
        {
            get { return GetObjectImpl().SelectedItems; }
            set { GetObjectImpl().SelectedItems = value; }
        }

        /// <summary>
        /// A null value is passed on as well, so the native tree can be given a third, unset state.
        /// </summary>
        public bool? IsChecked
        {
            get { return GetObjectImpl().IsChecked; }
            set { GetObjectImpl().IsChecked = value; }
        }



        protected override TreeViewImpl CreateImpl()
        {
            // The widget itself is handed to the native tree when it is constructed.
            return new ObjectTreeViewImpl(this);
        }

        private ObjectTreeViewImpl GetObjectImpl()
        {
            // The cast holds while CreateImpl returns an ObjectTreeViewImpl. A subclass returning
            // another TreeViewImpl would make these property accessors throw InvalidCastException.
            return (ObjectTreeViewImpl)GetImpl();
        }
    }
}
