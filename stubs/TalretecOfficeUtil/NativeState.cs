// Stand-in for the memory of the native engines (the office utility engine and the app engines
// built on it: HslEngine, HwordEngine, HwpEngine, HclEngine): each engine object, and each gcroot
// cell through which an engine calls a managed site, is a small native block whose first int is the
// index of its plain managed state in one process-wide table, as a native object holds its members.
using System;
using System.Collections.Generic;

namespace TalretecOfficeUtil
{
    public static unsafe class NativeState
    {
        static readonly List<object> s_Objects = new List<object> { null };
        /// <summary>Marks an int as a state index, so a block that holds other data is not taken for one.</summary>
        const int Tag = 0x40000000;

        /// <summary>Allocates a zeroed block of the given size whose first int indexes state.</summary>
        public static void* New(int size, object state)
        {
            byte* p = (byte*)Natives.@new((uint)Math.Max(size, 4));
            Attach(p, state);
            return p;
        }

        public static T* New<T>(object state) where T : unmanaged => (T*)New(sizeof(T), state);

        /// <summary>An object another owns, created with its state on first use and kept in the owner's slot.</summary>
        public static T* Owned<T>(ref IntPtr slot, Func<object> state) where T : unmanaged
        {
            if (slot == IntPtr.Zero) slot = (IntPtr)New<T>(state());
            return (T*)slot;
        }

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

        public static S Of<S>(void* p) where S : class => p == null ? null : ByIndex<S>(*(int*)p);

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

        /// <summary>Drops the state of a block and frees the block.</summary>
        public static void Free(void* p)
        {
            if (p == null) return;
            Detach(p);
            Natives.delete(p, 0);
        }
    }
}
