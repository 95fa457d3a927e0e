using System;
using System.Collections;
using System.Collections.Generic;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// The views of one container that take access keys. When expandPanels is set (dialogs and
    /// popups), a panel added stands for the widgets in it; otherwise a panel is one item that
    /// opens its own items. UpdateMnemonics gives every item without a key of its own a free one.
    /// </summary>
    public sealed class MnemonicItems : IEnumerable<View>, IDisposable
    {
        private const string AutoKeys = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private readonly List<View> items = new List<View>();
        private readonly bool expandPanels;

        public MnemonicItems(bool expandPanels)
        {
            this.expandPanels = expandPanels;
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public void Add(View view)
        {
            if (view == null)
                return;

            if (this.expandPanels && view is Panel)
            {
                AddRange(((Panel)view).Children);
                return;
            }

            if (!this.items.Contains(view))
                this.items.Add(view);
        }

        public void AddRange(IEnumerable views)
        {
            if (views == null)
                return;

            foreach (object view in views)
                Add(view as View);
        }

        public void Remove(View view)
        {
            if (view == null)
                return;

            if (this.expandPanels && view is Panel)
            {
                RemoveRange(((Panel)view).Children);
                return;
            }
            this.items.Remove(view);
        }

        public void RemoveRange(IEnumerable views)
        {
            if (views == null)
                return;

            foreach (object view in views)
                Remove(view as View);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        /// <summary>
        /// Keys set in the UX XML are kept. Keys this method gave (IsSettedAutoMnemonic) are given
        /// again with reset, or when another item of the container has the same key; items
        /// without a key get the next free one.
        /// </summary>
        public void UpdateMnemonics(bool reset)
        {
            HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (View view in this.items)
            {
                if (view.IsSupportMnemonic && !view.IsSettedAutoMnemonic && !string.IsNullOrEmpty(view.Mnemonic))
                    used.Add(view.Mnemonic);
            }

            foreach (View view in this.items)
            {
                if (!view.IsSupportMnemonic || !view.IsSettedAutoMnemonic)
                    continue;
                if (reset || string.IsNullOrEmpty(view.Mnemonic) || used.Contains(view.Mnemonic))
                {
                    view.Mnemonic = null;
                    view.IsSettedAutoMnemonic = false;
                }
                else
                {
                    used.Add(view.Mnemonic);
                }
            }

            int next = 0;
            foreach (View view in this.items)
            {
                if (!view.IsSupportMnemonic || !string.IsNullOrEmpty(view.Mnemonic))
                    continue;

                while (next < AutoKeys.Length && used.Contains(AutoKeys[next].ToString()))
                    next++;
                if (next >= AutoKeys.Length)
                    break;

                view.Mnemonic = AutoKeys[next].ToString();
                view.IsSettedAutoMnemonic = true;
                used.Add(view.Mnemonic);
            }
        }

        /// <summary>
        /// The items whose key is the given one, in order.
        /// </summary>
        public List<View> Find(string mnemonic)
        {
            List<View> found = new List<View>();
            foreach (View view in this.items)
            {
                if (view.IsSupportMnemonic && string.Equals(view.Mnemonic, mnemonic, StringComparison.OrdinalIgnoreCase))
                    found.Add(view);
            }
            return found;
        }

        public IEnumerator<View> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            this.items.Clear();
        }
    }
}
