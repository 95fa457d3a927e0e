using System;

namespace BrineVo
{
    /// <summary>
    /// The office clipboard: the items the engine collected from copy and cut, shared by the
    /// process.
    /// </summary>
    public class ClipboardManagerProxy
    {
        private ClipboardManagerProxy()
        {
        }

        /// <summary>
        /// Lazy singleton with no locking, like the other manager proxies.
        /// </summary>
        public static ClipboardManagerProxy GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new ClipboardManagerProxy();
            }
            return s_Instance;
        }

        public unsafe int GetItemCount()
        {
            return Module1.ClipboardManagerGetItemCount();
        }

        /// <summary>
        /// Makes the item at index the one the next paste uses. Returns false for an index out of
        /// range.
        /// </summary>
        public unsafe bool OpenItem(int index)
        {
            return Module1.ClipboardManagerOpenItem(index);
        }

        public unsafe void DeleteAllItems()
        {
            Module1.ClipboardManagerDeleteAllItems();
        }

        private static ClipboardManagerProxy s_Instance;
    }
}
