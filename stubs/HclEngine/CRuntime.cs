// Stand-in for the C runtime and standard-library pieces that HclAppModule's start-up glue
// (msclr/Module1.RuntimeAndMarshaling.cs) and its inlined container code name: the module start-up state, the exit
// lists, the per-thread lock state, pointer encoding, and the vectors, trees and strings of the
// engine's containers, which keep their storage in native memory.
using System;
using System.Runtime.InteropServices;

// container and start-up records the glue walks by pointer
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct fd { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fe { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct ff { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fg { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct fi { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct fp { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct fq { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct fr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct fs { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct gv { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct gw { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct gx { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct gy { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct gz { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ha { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct it { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct iy { }
[StructLayout(LayoutKind.Sequential, Size = 104)] public struct iz { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ja { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jb { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct jc { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct StdStreamBuffer { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct StdNodeList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct NativeMemoryBlock { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct StdIterator { }
/// <summary>A translate item of the engine's map: its strings, each a wide buffer pointer.</summary>
[StructLayout(LayoutKind.Sequential, Size = 96)] public struct TranslateItem { }
/// <summary>The language-support record of the module start-up: its message cell first.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct LanguageSupport { }
internal enum Progress { NotStarted, Started, Finished }
public enum __scrt_native_startup_state { uninitialized, initializing, initialized }
/// <summary>The type whose module is the wrapper's module handle.</summary>
public sealed class ThisModule { }

namespace HclEngine
{
    public unsafe partial class HclNatives
    {
        // ---- module start-up state
        public static int __scrt_native_dllmain_reason = -1;
        public static __scrt_native_startup_state __scrt_current_native_startup_state;
        public static bool agn, agp, agt, agw, IsBusy;
        public static int agq, ExportStepCount, ImportStepCount, LockDepth;
        internal static Progress ModuleProgress, LoadProgress, ImportProgress, ExportProgress;
        public static void* ReservedPointer;
        public static delegate*<void>* ahg, ahk, __onexitbegin_app_domain, __onexitend_app_domain;
        public static uint ahh, __exit_list_size_app_domain;

        static readonly System.Collections.Generic.List<IntPtr> s_ExitList = new System.Collections.Generic.List<IntPtr>();
        [ThreadStatic] static object s_ThreadLock;

        /// <summary>The native DLL was attached to the process (the native start-up ran).</summary>
        public static bool blm() => __scrt_current_native_startup_state == __scrt_native_startup_state.initialized;
        public static bool bln() => __scrt_native_dllmain_reason >= 0;
        /// <summary>Marks the default domain's start-up as failed.</summary>
        public static void blq() { agn = false; }
        /// <summary>Runs the native initialisers of the module.</summary>
        public static void bme(LanguageSupport* self)
        {
            __scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
            agn = true;
        }
        /// <summary>Runs the native terminators once the last domain is gone.</summary>
        public static void bmh() { __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized; }
        public static int _atexit_m(delegate*<void> func)
        {
            if (func == null) return -1;
            lock (s_ExitList) s_ExitList.Add((IntPtr)func);
            return 0;
        }
        /// <summary>Runs the exit list, newest first.</summary>
        public static void _exit_callback()
        {
            IntPtr[] list;
            lock (s_ExitList) { list = s_ExitList.ToArray(); s_ExitList.Clear(); }
            for (int i = list.Length - 1; i >= 0; i--) ((delegate*<void>)list[i])();
        }
        public static void _app_exit_callback() { _exit_callback(); }
        public static void _cexit() { _exit_callback(); }
        /// <summary>The exit-list entry that releases the module's static containers.</summary>
        public static void bha() { }

        // ---- per-thread lock state
        public static void bms(object value) { s_ThreadLock = value; }
        public static object bmt() => s_ThreadLock;
        public static void bmu() { s_ThreadLock = null; }

        // ---- pointer encoding: the stand-in keeps pointers as they are
        public static void* EncodePointer(void* p) => p;
        public static void* DecodePointer(void* p) => p;

        // ---- memory
        public static void* AllocateBytes(uint count) => count == uint.MaxValue ? throw new OutOfMemoryException() : @new(count);
        public static void* memmove(void* dest, void* src, uint count)
        {
            Buffer.MemoryCopy(src, dest, count, count);
            return dest;
        }

        // ---- containers: a vector's first word is its storage; tree and list heads own their nodes
        static void FreeFirst(void* p) { if (p != null) { cmu(*(void**)p); *(void**)p = null; } }
        public static void beu(fd* vector) { FreeFirst(vector); ((int*)vector)[1] = 0; ((int*)vector)[2] = 0; }
        public static void bfh(ff* vector) { FreeFirst(vector); ((int*)vector)[1] = 0; ((int*)vector)[2] = 0; }
        public static void bfo(StdStreamBuffer* buffer) { FreeFirst(buffer); }
        public static void bfp(StdNodeList* list) { FreeFirst(list); }
        public static void bin(NativeMemoryBlock* block) { FreeFirst(block); }
        public static void bkv(StdIterator* map) { FreeFirst(map); }
        /// <summary>Allocates the head node of the translate map: a 104-byte node linked to itself.</summary>
        public static iz* bky(jc* map, int left, int parent)
        {
            iz* node = (iz*)@new(104);
            ((iz**)node)[0] = left == 0 ? node : (iz*)left;
            ((iz**)node)[1] = parent == 0 ? node : (iz*)parent;
            return node;
        }
        /// <summary>Releases the wide strings a translate item holds.</summary>
        public static void bkn(TranslateItem* item)
        {
            for (int i = 0; i < 96 / sizeof(void*); i++) FreeFirst((void**)item + i);
        }
    }
}
