/*
 * Describes one design template entry with HslDesignListData, a set of paths, a name, a keyword
 * list and two flags that compare by value through Equals. HslDesignList is a thin managed wrapper
 * over a native CHslDesignList pointer. Each of its accessors fetches that pointer through
 * GetNative and forwards the call. When there is no pointer, a getter returns a fallback value and
 * a setter does nothing. The constructor, Destroy, ReleaseNative and both Dispose branches only
 * set m_Impl to null.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// A design template entry; m_Keywords is never initialised here, so it must be set before
    /// Equals runs.
    /// </summary>
    public class HslDesignListData : IDisposable
    {
        /// <summary>
        /// Equals compares these three strings with the != operator, which is ordinal and
        /// case-sensitive, so paths that differ only in letter case make two entries unequal.
        /// </summary>
        public string m_ImagePath;
        public string m_FilePath;
        public string m_FileName;
        public List<string> m_Keywords;
        public bool m_IsUser;
        public bool m_IsEncode;
        /// <summary>
        /// Both flags start false, and the three strings and m_Keywords stay null until a caller
        /// assigns them.
        /// </summary>
        public HslDesignListData()
        {
            m_IsUser = false;
            m_IsEncode = false;
        }

        /// <summary>
        /// Empty because the entry holds only managed fields, so neither dispose branch has
        /// anything to release.
        /// </summary>
        private void Destroy() { }

        private void ReleaseNative() { }

        /// <summary>
        /// Compares all fields and then the keywords pairwise in order, so the same keywords in a
        /// different order are not equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(
         HslDesignListData other)
        {
            // A null argument is unequal rather than an error.
            if (other == null)
            {
                return false;
            }
            if (this.m_IsUser != other.m_IsUser)
            {
                return false;
            }
            if (this.m_IsEncode != other.m_IsEncode)
            {
                return false;
            }
            if (this.m_ImagePath != other.m_ImagePath)
            {
                return false;
            }
            if (this.m_FilePath != other.m_FilePath)
            {
                return false;
            }
            if (this.m_FileName != other.m_FileName)
            {
                return false;
            }
            // Comparing counts first lets the loop index both lists with the same index, so lists
            // of 2 and 3 keywords return false here without entering the loop.
            if (this.m_Keywords.Count != other.m_Keywords.Count)
            {
                return false;
            }
            int index = 0;
            // Without this guard, the do-while body would read element 0 of an empty list, so two
            // empty keyword lists reach the final true only through this check.
            if (0 < this.m_Keywords.Count)
            {
                do
                {
                    // string.Compare is culture-aware and case-sensitive; two entries equal under
                    // it count as the same keyword.
                    if (string.Compare(this.m_Keywords[index], other.m_Keywords[index]) != 0)
                    {
                        return false;
                    }
                    index = index + 1;
                }
                while (index < this.m_Keywords.Count);
            }
            return true;
        }

        /// <summary>
        /// The public Dispose passes true, so calls from it take the Destroy branch; both branches
        /// here are empty.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
            else
            {
                this.ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Stops the runtime from queuing a finalizer for an object that has already been
            // disposed.
            GC.SuppressFinalize(this);
        }
    }

    public partial class HslDesignList : IDisposable
    {
        /// <summary>
        /// The pointer starts null, so every accessor returns its fallback or does nothing until a
        /// native list is attached.
        /// </summary>
        public unsafe HslDesignList()
        {
            m_Impl = null;
        }
        
        private unsafe void Destroy()
        {
            m_Impl = null;
        }

        private unsafe void ReleaseNative()
        {
            m_Impl = null;
        }

        /// <summary>
        /// Returns -1 as a "no list" value when no native list is attached; the index getter
        /// follows the same rule.
        /// </summary>
        public unsafe int GetCategoryType()
        {
            CHslDesignList *impl = this.GetNative();
            if (impl == null)
            {
                return -1;
            }
            return impl->GetCategoryType();
        }

        /// <summary>
        /// A call made while no native list is attached is silently lost, and the next
        /// GetCategoryType then returns -1.
        /// </summary>
        public unsafe void SetCategoryType(int type)
        {
            CHslDesignList *impl = this.GetNative();
            if (impl != null)
            {
                impl->SetCategoryType(type);
            }
        }

        public unsafe int GetSelectedIndex()
        {
            CHslDesignList *impl = this.GetNative();
            if (impl == null)
            {
                return -1;
            }
            return impl->GetSelectedIndex();
        }

        /// <summary>
        /// The index is passed on unchecked, so any range rule belongs to the native list.
        /// </summary>
        public unsafe void SetSelectedIndex(int index)
        {
            CHslDesignList *impl = this.GetNative();
            if (impl != null)
            {
                impl->SetSelectedIndex(index);
            }
        }
        /// <summary>
        /// Without a native list this reports false, the same answer as an unchanged category.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCategoryChanged() 
        {
            CHslDesignList *impl = this.GetNative();
            if (impl == null)
            {
                return false;
            }
            return impl->IsCategoryChanged();
        }

        public unsafe void SetCategoryChanged([MarshalAs(UnmanagedType.U1)] bool isChanged) 
        {
            CHslDesignList *impl = this.GetNative();
            if (impl != null)
            {
                impl->SetCategoryChanged(isChanged);
            }
        }
        /// <summary>
        /// Like IsCategoryChanged, this answers false when no native list is attached.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUpdateUserCategory() 
        {
            CHslDesignList *impl = this.GetNative();
            if (impl == null)
            {
                return false;
            }
            return impl->IsUpdateUserCategory();
        }

        /// <summary>
        /// Does nothing without a native list, so IsUpdateUserCategory keeps returning false in
        /// that case.
        /// </summary>
        public unsafe void ResetUpdateUserCategory() 
        {
            CHslDesignList *impl = this.GetNative();
            if (impl != null)
            {
                impl->ResetUpdateUserCategory();
            }
        }

        /// <summary>
        /// The native list is not owned here; both dispose paths only forget the pointer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.m_Impl = null;
            }
            else
            {
                this.m_Impl = null;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The native design list this wrapper forwards to, and null whenever none is attached.
        /// </summary>
        private unsafe CHslDesignList *m_Impl;
    }
}
