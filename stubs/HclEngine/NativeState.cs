// Stand-in for the memory of the native spreadsheet engine (HclEngine): each engine object is a
// small native block whose first int is the index of its plain managed state in a process-wide
// table, as a native object holds its members.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HclEngine
{
    public static unsafe class NativeState
    {
        static readonly List<object> s_Objects = new List<object> { null };
        /// <summary>Marks an int as a state index, so a block that holds other data is not taken for one.</summary>
        const int Tag = 0x40000000;

        /// <summary>Allocates a zeroed block of the given size whose first int indexes state.</summary>
        public static void* New(int size, object state)
        {
            byte* p = (byte*)TalretecOfficeUtil.Natives.@new((uint)Math.Max(size, 4));
            Attach(p, state);
            return p;
        }

        public static T* New<T>(object state) where T : unmanaged => (T*)New(sizeof(T), state);

        /// <summary>Puts state into a block the caller allocated.</summary>
        public static void Attach(void* p, object state)
        {
            lock (s_Objects)
            {
                s_Objects.Add(state);
                *(int*)p = Tag + s_Objects.Count - 1;
            }
        }

        /// <summary>The state a block's first field (a tagged index) points at.</summary>
        public static S ByIndex<S>(int tagged) where S : class
        {
            lock (s_Objects)
            {
                int index = tagged - Tag;
                return index > 0 && index < s_Objects.Count ? s_Objects[index] as S : null;
            }
        }

        public static S Of<S>(void* p) where S : class
        {
            if (p == null) return null;
            lock (s_Objects)
            {
                int index = *(int*)p - Tag;
                return index > 0 && index < s_Objects.Count ? s_Objects[index] as S : null;
            }
        }

        /// <summary>Drops the state of a block; the block itself stays with its owner.</summary>
        public static void Detach(void* p)
        {
            if (p == null) return;
            lock (s_Objects)
            {
                int index = *(int*)p - Tag;
                if (index > 0 && index < s_Objects.Count)
                {
                    s_Objects[index] = null;
                    *(int*)p = 0;
                }
            }
        }

        static readonly Dictionary<string, IntPtr> s_Strings = new Dictionary<string, IntPtr>();

        /// <summary>A wide string the engine owns (the wrapper copies and never frees it); equal texts share one copy.</summary>
        public static IntPtr Keep(string text)
        {
            if (text == null) return IntPtr.Zero;
            lock (s_Strings)
            {
                if (!s_Strings.TryGetValue(text, out IntPtr p)) s_Strings[text] = p = Marshal.StringToHGlobalUni(text);
                return p;
            }
        }

        public static void Free(void* p)
        {
            if (p == null) return;
            Detach(p);
            TalretecOfficeUtil.Natives.delete(p, 0);
        }
    }

    /// <summary>Named values an engine object keeps (indexes, counts, flags it was told).</summary>
    public class Values
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public T Get<T>(string key, T fallback) => m_Values.TryGetValue(key, out object v) && v is T t ? t : fallback;
        public void Set(string key, object value) { m_Values[key] = value; }
        public void Remove(string key) { m_Values.Remove(key); }
    }
}
