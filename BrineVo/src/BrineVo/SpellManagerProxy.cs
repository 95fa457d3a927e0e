/*
 * Holds a native spelling manager that is built lazily: the constructor stores null, and GetNative
 * allocates and constructs a 52-byte object on first use through SetCurrentItem. DeleteNative
 * destructs and frees the object and clears the field, so the next SetCurrentItem builds a fresh
 * one. GetInstance hands out one shared proxy, created on the first request.
 * MakeDispalyHelpMessage does not touch native state.
 */
using System;

namespace BrineVo
{
    public class SpellManagerProxy : IDisposable
    {
        private static SpellManagerProxy s_Instance;
        private unsafe TalretecOfficeUtil.SpellManager* m_Native;

        public unsafe SpellManagerProxy()
        {
            m_Native = null;
        }

        ~SpellManagerProxy()
        {
            Dispose(false);
        }

        public unsafe void DeleteNative()
        {
            TalretecOfficeUtil.SpellManager* manager = m_Native;
            if (manager != null)
            {
                NativeMethods.SpellManager_Destruct(manager);
                NativeMethods.delete(manager, 52u);
                m_Native = null;
            }
        }

        public unsafe bool SetCurrentItem(int helpNum)
        {
            TalretecOfficeUtil.SpellManager* manager = GetNative();
            // Returns false when the object could not be created; otherwise it returns true only
            // for a nonzero native result.
            return manager != null && NativeMethods.SpellManager_SetCurrentItem(manager, helpNum) != 0;
        }

        /// <summary>
        /// The spelling guide text as a document for the guide pane, one paragraph a line; null
        /// when there is no text.
        /// </summary>
        public System.Windows.Documents.FlowDocument MakeDispalyHelpMessage(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }
            System.Windows.Documents.FlowDocument document = new System.Windows.Documents.FlowDocument();
            // StringSplitOptions.None keeps empty lines, so "a\r\n\r\nb" gives three paragraphs:
            // "a", an empty one and "b". A lone "\r" is not treated as a break.
            foreach (string line in source.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(line)));
            }
            return document;
        }

        public static SpellManagerProxy GetInstance()
        {
            // The shared proxy is made on the first call and is still returned after Dispose,
            // since DeleteNative only clears its native pointer.
            if (s_Instance == null)
            {
                s_Instance = new SpellManagerProxy();
            }
            return s_Instance;
        }

        private unsafe TalretecOfficeUtil.SpellManager* GetNative()
        {
            if (m_Native == null)
            {
                TalretecOfficeUtil.SpellManager* memory = (TalretecOfficeUtil.SpellManager*)NativeMethods.@new(52u);
                TalretecOfficeUtil.SpellManager* created = null;
                bool constructed = false;
                try
                {
                    if (memory != null)
                    {
                        created = NativeMethods.SpellManager_Construct(memory);
                    }
                    constructed = true;
                }
                finally
                {
                    // Only a throw from SpellManager_Construct leaves constructed false; the raw
                    // block is then freed and m_Native stays null.
                    if (!constructed)
                    {
                        NativeMethods.delete(memory, 52u);
                    }
                }
                m_Native = created;
            }
            return m_Native;
        }

        protected virtual void Dispose(bool disposing)
        {
            DeleteNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
