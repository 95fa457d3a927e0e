/*
 * Collects objects in _clean_up_list and disposes them when Dispose is called, walking the list
 * from front to back. Elements that do not implement IDisposable are skipped. The class has no
 * finalizer, so nothing is released unless Dispose is called.
 */
using System;
using System.Collections.Generic;

namespace msclr.interop
{
    /// <summary>
    /// marshal_context is an implementation of the context model
    /// suitable for most common cases.
    /// </summary>
    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context() { }

        private void Cleanup()
        {
            // An empty list disposes nothing. Disposed items stay in the list, so a second Dispose
            // call disposes them again.
            LinkedListNode<object> curNode = _clean_up_list.First;
            IDisposable cur;
            if (curNode != null)
            {
                do
                {
                    cur = curNode.Value as IDisposable;
                    if (cur != null)
                        cur.Dispose();
                    curNode = curNode.Next;

                } while (curNode != null);
            }
        }

        /// <summary>
        /// With disposing false nothing is done, so the list is never walked on that path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
