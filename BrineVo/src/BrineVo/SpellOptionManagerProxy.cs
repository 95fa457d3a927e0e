/*
 * Owns a 1088-byte native spelling option manager that the constructor builds eagerly and that
 * Dispose or the finalizer releases. Options arrive as a list, and each item's position is the
 * option index passed to the native setter. GetInstance shares one proxy across callers; after
 * that proxy is disposed, its methods see a null pointer and return their fallbacks.
 */
using System;
using System.Collections.Generic;

namespace BrineVo
{
    public class SpellOptionManagerProxy : IDisposable
    {
        private static SpellOptionManagerProxy s_Instance;
        private unsafe TalretecOfficeUtil.SpellOptionManager* m_Native;

        public unsafe SpellOptionManagerProxy()
        {
            TalretecOfficeUtil.SpellOptionManager* memory = (TalretecOfficeUtil.SpellOptionManager*)NativeMethods.@new(1088u);
            TalretecOfficeUtil.SpellOptionManager* created = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    created = NativeMethods.SpellOptionManager_Construct(memory);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    // Freed only when SpellOptionManager_Construct threw, using the same size that
                    // was allocated.
                    NativeMethods.delete(memory, 1088u);
                }
            }
            m_Native = created;
        }

        ~SpellOptionManagerProxy()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            TalretecOfficeUtil.SpellOptionManager* manager = m_Native;
            if (manager != null)
            {
                NativeMethods.SpellOptionManager_Destruct(manager);
                NativeMethods.delete(manager, 1088u);
                m_Native = null;
            }
        }

        public unsafe bool SetOption(List<int> options)
        {
            if (m_Native != null && options != null)
            {
                // Options are set in list order, and the loop stops at the first zero result. With
                // [5, 7, 9] and index 1 failing, option 0 keeps 5, index 2 is never set, and false
                // is returned. An empty list returns true.
                for (int index = 0; index < options.Count; index++)
                {
                    if (NativeMethods.SpellOptionManager_SetOption(m_Native, index, options[index]) == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public unsafe bool SetPnuOption(List<int> options)
        {
            if (m_Native != null && options != null)
            {
                for (int index = 0; index < options.Count; index++)
                {
                    // Unlike SetOption, results are ignored here, so true only means that the
                    // proxy and the list were present.
                    NativeMethods.SpellOptionManager_SetOption(m_Native, index, options[index]);
                }
                return true;
            }
            return false;
        }

        public unsafe int GetWarnStringCount(int index)
        {
            TalretecOfficeUtil.SpellOptionManager* manager = m_Native;
            if (manager != null)
            {
                return NativeMethods.SpellOptionManager_GetWarnStringCount(manager, index);
            }
            // -1 marks a missing native object.
            return -1;
        }

        public static SpellOptionManagerProxy GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new SpellOptionManagerProxy();
            }
            return s_Instance;
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
