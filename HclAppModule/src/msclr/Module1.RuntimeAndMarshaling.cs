/*
 * Low-level support for a mixed native/managed module, in four parts. Pointer-offset helpers move,
 * copy, size, allocate and free native container storage, with the byte offsets and element sizes
 * hard-coded in each helper. GCHandle-backed wrappers keep a raw handle value in their first int
 * slot so a managed target can be swapped in place. The load and unload sequence counts users in
 * agq, runs exit callbacks and turns failures into ModuleLoadException using the message stored in
 * the handle. A per-thread lock scope guards the growable, pointer-encoded at-exit lists, and
 * small marshaling classes free native copies on dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using b;
using std;
using HclAppModule;
using bm = StringHandle;

internal unsafe partial class Module1
{
    /// <summary>
    /// Writes the scroll-site pointer, truncated to a 32-bit int, into the fourth int slot (byte
    /// offset 12) of self, so this layout assumes 32-bit addresses.
    /// </summary>
    internal static unsafe void SetScrollSite(HclViewSiteProxy* self, HclViewScrollSiteProxy* scrollSite)
    {
        *(((int*)self) + 3) = ((int)scrollSite);
        return;
    }

    /// <summary>
    /// The first int of the native object holds a GCHandle as a raw value. Rebuilding the handle
    /// from it replaces the managed target in place, without allocating a new handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe NativeShapeHandle* SetSiteTarget(NativeShapeHandle* self, IHclViewSiteCli target)
    {
        IntPtr pointer = ((IntPtr)(*((int*)self)));
        GCHandle handle = ((GCHandle)(pointer));
        handle.Target = ((Object)(target));
        return self;
    }

    /// <summary>
    /// Same in-place retargeting as SetSiteTarget, here pointing the handle stored in slot 0 at an
    /// HclViewProxy.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe NativeViewSiteHandle* SetViewTarget(NativeViewSiteHandle* self, HclViewProxy target)
    {
        IntPtr pointer = ((IntPtr)(*((int*)self)));
        GCHandle handle = ((GCHandle)(pointer));
        handle.Target = ((Object)(target));
        return self;
    }

    internal static unsafe void ReleaseStorage(fd* self)
    {
        beu(self);
        return;
    }

    /// <summary>
    /// Takes over the three int slots of _Right and then zeroes them in _Right, so after the move
    /// only self refers to the buffer.
    /// </summary>
    internal static unsafe fd* MoveStorage(fd* self, fd* _Right)
    {
        *((int*)self) = *((int*)_Right);
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *(((int*)self) + 2) = *(((int*)_Right) + 2);
        *((int*)_Right) = 0;
        *(((int*)_Right) + 1) = 0;
        *(((int*)_Right) + 2) = 0;
        return self;
    }

    /// <summary>
    /// Walks [_First, _Last) in 20-byte steps and passes the fd storage at byte offset 8 of each
    /// element to beu. An empty range (_First == _Last) does nothing.
    /// </summary>
    internal static unsafe void DestroyShapeIdRange(CHclWSShapeIdData* _First, CHclWSShapeIdData* _Last, fe* _Al)
    {
        CHclWSShapeIdData* _Ptr_1 = _First;
        if (((int)_First) != ((int)_Last))
        {
            do
            {
                beu((fd*)((int)_Ptr_1 + 8));
                _Ptr_1 = ((CHclWSShapeIdData*)((int)_Ptr_1 + 20));
            }
            while (((int)_Ptr_1) != ((int)_Last));
        }
        return;
    }

    /// <summary>
    /// Proposes a new capacity, counted in 4-byte elements, where the current capacity is (third
    /// slot minus first slot) / 4. It grows by half but never returns less than _Newsize. Example:
    /// capacity 10 grows to 15, but a request for 20 yields 20. When adding half would pass
    /// 1073741823, the most 4-byte elements a uint byte count can hold, _Newsize is returned as is.
    /// </summary>
    internal static unsafe uint GrowCapacity(ff* self, uint _Newsize)
    {
        uint _Old_size = ((uint)((*((int*)((int)self + 8)) - *((int*)self)) >> 2));
        uint _Tmp;
        uint _Half_max_1 = _Old_size >> 1;
        if (_Old_size <= (uint)1073741823 - _Half_max_1)
        {
            _Tmp = _Old_size + _Half_max_1;
            uint _Expanded_max;
            if (_Tmp >= _Newsize)
            {
                _Expanded_max = _Tmp;
            }
            else
            {
                _Expanded_max = _Newsize;
            }
            return _Expanded_max;
        }
        else
        {
            return _Newsize;
        }
    }

    internal static unsafe uint* AllocateUintArray(fg* self, uint _Count)
    {
        uint _Count_1 = (_Count << 2);
        if (1073741823 < _Count)
        {
            _Count_1 = uint.MaxValue;
        }
        else
        {
            if (_Count_1 < 4096)
            {
                return (uint*)((_Count_1 != 0) ? ((void*)@new(_Count_1)) : null);
            }
        }
        return (uint*)AllocateBytes(_Count_1);
    }

    /// <summary>
    /// Copies through the allocator-taking path, treating self as the allocator argument.
    /// </summary>
    internal static unsafe void CopyUintRangeToStorage(ff* self, uint* _First, uint* _Last, uint* _Dest)
    {
        CopyUintsAllocated(_First, _Last, _Dest, ((fg*)self));
        return;
    }

    /// <summary>
    /// _Last minus _First is a byte count, not an element count. memmove tolerates overlapping
    /// ranges, and the returned pointer marks the end of the written destination.
    /// </summary>
    internal static unsafe uint* CopyUints(uint* _First, uint* _Last, uint* _Dest)
    {
        uint _Count = ((uint)(((int)_Last) - ((int)_First)));
        memmove(((void*)_Dest), ((void*)_First), _Count);
        return (uint*)(((int)_Count) + ((int)_Dest));
    }

    /// <summary>
    /// Same byte-count memmove as CopyUints; the allocator argument does not affect the copy.
    /// </summary>
    internal static unsafe uint* CopyUintsAllocated(uint* _First, uint* _Last, uint* _Dest, fg* _Al)
    {
        uint _Count = ((uint)(((int)_Last) - ((int)_First)));
        memmove(((void*)_Dest), ((void*)_First), _Count);
        return (uint*)(((int)_Count) + ((int)_Dest));
    }

    internal static unsafe void ReleaseUintRange(ff* self, uint* _First, uint* _Last)
    {
        return;
    }

    internal static unsafe void ReleaseUintVector(ff* self)
    {
        bfh(self);
        return;
    }

    internal static unsafe void ReleaseNodeVector(StdStreamBuffer* self)
    {
        bfo(self);
        return;
    }

    internal static unsafe void ReleaseMapNode(StdNodeList* self)
    {
        bfp(self);
        return;
    }

    /// <summary>
    /// Views the map as its tree-head holder and frees the head node through FreeTreeHead.
    /// </summary>
    internal static unsafe void ReleaseMapHead(fp* self)
    {
        FreeTreeHead(((fr*)self));
        return;
    }

    /// <summary>
    /// The first slot points to the head node. delete is given 12 bytes explicitly, so that must
    /// match the head's allocation size.
    /// </summary>
    internal static unsafe void FreeTreeHead(fr* self)
    {
        void* @this = ((void*)(*((int*)self)));
        uint _Bytes = 12;
        delete(@this, _Bytes);
        return;
    }

    /// <summary>
    /// Releases the wide string at byte offset 8 first, because that string lives inside the
    /// 12-byte node freed next.
    /// </summary>
    internal static unsafe void FreeTreeNode(fp* self, fq* _Pnode)
    {
        ReleaseWideString(((CTalretecStringW*)((int)_Pnode + 8)));
        void* _Ptr;
        uint _Bytes = 12;
        _Ptr = ((void*)_Pnode);
        delete(_Ptr, _Bytes);
        return;
    }

    /// <summary>
    /// Walks 8-byte elements and releases the wide string at offset 4 of each. An empty range
    /// releases nothing.
    /// </summary>
    internal static unsafe void DestroyWideStringRange(fi* _First, fi* _Last, fs* _Al)
    {
        fi* _Ptr_1 = _First;
        if (((int)_First) != ((int)_Last))
        {
            do
            {
                ReleaseWideString(((CTalretecStringW*)(((int)_Ptr_1) + 4)));
                _Ptr_1 = (fi*)(((int)_Ptr_1) + 8);
            }
            while (((int)_Ptr_1) != ((int)_Last));
        }
        return;
    }

    /// <summary>
    /// Adds bha to the managed at-exit list through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterExitHandler()
    {
        _atexit_m(&bha);
        return;
    }

    /// <summary>
    /// Frees the node held in slot 0 with the 20-byte tree-node deallocator.
    /// </summary>
    internal static unsafe void ReleaseHashBuckets(gz* self)
    {
        FreeTreeNodes(((ha*)self), (gx*)*((int*)self));
        return;
    }

    /// <summary>
    /// Records only the node pointer; _Plist is not stored.
    /// </summary>
    internal static unsafe gv* InitTreeIterator(gv* self, gx* _Pnode, gy* _Plist)
    {
        *((int*)self) = ((int)_Pnode);
        return self;
    }

    /// <summary>
    /// A nonzero byte at offset 13 marks a sentinel node, where the walk stops. For each real node
    /// it first recurses into the subtree pointed to at offset 8, then moves on through the pointer
    /// at offset 0, releasing the block at offset 16 and freeing the node. The next pointer is read
    /// before the node is freed, because the node's memory is gone afterwards.
    /// </summary>
    internal static unsafe void DestroyTree(gw* self, gx* _Rootnode)
    {
        gx* _Node = _Rootnode;
        if (0 == (int)*((sbyte*)(((int)_Rootnode) + 13)))
        {
            do
            {
                DestroyTree(self, (gx*)*((int*)((int)_Node + 8)));
                _Node = (gx*)*((int*)_Node);
                bin(((NativeMemoryBlock*)((int)_Rootnode + 16)));
                FreeTreeNodes(((ha*)self), _Rootnode);
                _Rootnode = _Node;
            }
            while (0 == (int)*((sbyte*)(((int)_Node) + 13)));
        }
        return;
    }

    internal static unsafe gx* AllocateTreeNodes(ha* self, uint _Count)
    {
        uint _Count_1 = (_Count * 20);
        if (214748364 < _Count)
        {
            _Count_1 = uint.MaxValue;
        }
        else
        {
            if (_Count_1 < 4096)
            {
                return (gx*)((_Count_1 != 0) ? ((void*)@new(_Count_1)) : null);
            }
        }
        return (gx*)AllocateBytes(_Count_1);
    }

    /// <summary>
    /// The 20 bytes given to delete match the per-node size that AllocateTreeNodes uses.
    /// </summary>
    internal static unsafe void FreeTreeNodes(ha* _Al, gx* _Ptr)
    {
        void* _Ptr_1;
        uint _Bytes = 20;
        _Ptr_1 = ((void*)_Ptr);
        delete(_Ptr_1, _Bytes);
        return;
    }

    internal static unsafe void ReleaseTranslateTable(iy* self)
    {
        FreeTranslateTable(((jc*)self));
        return;
    }

    /// <summary>
    /// Frees the 104-byte head node held in slot 0, the same node size AllocateTranslateNodes uses.
    /// </summary>
    internal static unsafe void FreeTranslateTable(jc* self)
    {
        void* @this = ((void*)(*((int*)self)));
        uint _Bytes = 104;
        delete(@this, _Bytes);
        return;
    }

    internal static unsafe void ReleaseTranslateMap(StdIterator* self)
    {
        bkv(self);
        return;
    }

    /// <summary>
    /// Both slots are zeroed before bky runs, and bky receives self. Its result then becomes the
    /// head pointer in slot 0.
    /// </summary>
    internal static unsafe jc* InitTranslateTable(jc* self)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        *((int*)self) = (int)bky(self, 0, 0);
        return self;
    }

    internal static unsafe it* InitTranslateIterator(it* self, iz* _Pnode, ja* _Plist)
    {
        *((int*)self) = ((int)_Pnode);
        return self;
    }

    /// <summary>
    /// Runs bkn on the TranslateItem at byte offset 8 before freeing the 104-byte node that
    /// contains it.
    /// </summary>
    internal static unsafe void FreeTranslateNode(iy* self, iz* _Pnode)
    {
        bkn(((TranslateItem*)((int)_Pnode + 8)));
        void* _Ptr;
        uint _Bytes = 104;
        _Ptr = ((void*)_Pnode);
        delete(_Ptr, _Bytes);
        return;
    }

    internal static unsafe iz* AllocateTranslateNodes(jb* self, uint _Count)
    {
        uint _Count_1 = (_Count * 104);
        if (41297762 < _Count)
        {
            _Count_1 = uint.MaxValue;
        }
        else
        {
            if (_Count_1 < 4096)
            {
                return (iz*)((_Count_1 != 0) ? ((void*)@new(_Count_1)) : null);
            }
        }
        return (iz*)AllocateBytes(_Count_1);
    }

    /// <summary>
    /// Always throws, keeping both the exception that stopped the load and the one raised while
    /// cleaning up after it.
    /// </summary>
    internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowLoadError(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowLoadError(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializeHandler(System.EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the native GUID layout field by field: a 32-bit value at offset 0, 16-bit values at
    /// offsets 4 and 6, then eight single bytes at offsets 8 to 15. The bytes are read as signed
    /// and cast back to byte.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe System.Guid ToGuid(_GUID* guid)
    {
        return new System.Guid(((uint)(*((int*)guid))), ((ushort)(*((ushort*)(((int)guid) + 4)))), ((ushort)(*((ushort*)(((int)guid) + 6)))), ((byte)(*((sbyte*)(((int)guid) + 8)))), ((byte)(*((sbyte*)(((int)guid) + 9)))), ((byte)(*((sbyte*)(((int)guid) + 10)))), ((byte)(*((sbyte*)(((int)guid) + 11)))), ((byte)(*((sbyte*)(((int)guid) + 12)))), ((byte)(*((sbyte*)(((int)guid) + 13)))), ((byte)(*((sbyte*)(((int)guid) + 14)))), ((byte)(*((sbyte*)(((int)guid) + 15)))));
    }

    /// <summary>
    /// Treats managed code as usable only once the recorded native DllMain reason is above 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        int result;
        if (__scrt_native_dllmain_reason > 1)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when blm() holds and agp is clear, or when bln() holds, agw is clear and the native
    /// startup state is 0. Every other combination yields false.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldUninitialize()
    {
        int result;
        if (blm() && !(agp))
        {
            result = 1;
        }
        else
        {
            if (bln() && !(agw) && (int)(__scrt_current_native_startup_state) == 0)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
        }
        return ((byte)result) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStartupComplete()
    {
        return agn;
    }

    /// <summary>
    /// With ExportStepCount at 0, OnDomainUnload skips all of its work.
    /// </summary>
    internal static void ResetUnloadRegistered()
    {
        ExportStepCount = 0;
        return;
    }

    /// <summary>
    /// OnDomainUnload sets ImportStepCount to 1 so its exit work runs once. Clearing it here lets
    /// that work run again.
    /// </summary>
    internal static void ResetUnloadHandled()
    {
        ImportStepCount = 0;
        return;
    }

    internal static void ResetInitialized()
    {
        IsBusy = false;
        return;
    }

    internal static void ResetModuleProgress()
    {
        ModuleProgress = ((Progress) 0);
        return;
    }

    internal static void ResetLoadProgress()
    {
        LoadProgress = ((Progress) 0);
        return;
    }

    internal static void ResetStartupProgress()
    {
        ImportProgress = ((Progress) 0);
        return;
    }

    internal static void ResetShutdownProgress()
    {
        ExportProgress = ((Progress) 0);
        return;
    }

    /// <summary>
    /// The default-appdomain message is stored before blq runs, so a load failure after this point
    /// reports that text.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void OnAppDomainInitFailed(LanguageSupport* self)
    {
        SetHandleTarget(((bm*)self), "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        blq();
        return;
    }

    /// <summary>
    /// The message is stored before OnDomainUnload is registered, so a failure during registration
    /// is reported with it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* self)
    {
        SetHandleTarget(((bm*)self), "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializeHandler(OnDomainUnload);
        return;
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
        return;
    }

    /// <summary>
    /// Runs the exit callbacks and clears agp and agw. Only when agt is set does it also call
    /// _cexit and reset the native startup state to 0; clearing agt makes that step run once.
    /// Returns 0 in every case.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int CleanupRuntime(void* cookie)
    {
        _exit_callback();
        agp = false;
        if (agt)
        {
            _cexit();
            __scrt_current_native_startup_state = ((__scrt_native_startup_state) 0);
            agt = false;
        }
        agw = false;
        return 0;
    }

    /// <summary>
    /// Acts only when ExportStepCount is nonzero. Interlocked.Exchange on ImportStepCount lets
    /// exactly one caller through. That caller decrements the user count agq and runs the app-exit
    /// callbacks, and calls bmh only if the count reached 0. Example: agq at 2 drops to 1, so bmh
    /// is skipped.
    /// </summary>
    [SecurityCritical]
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnDomainUnload(object sender, EventArgs e)
    {
        if (ExportStepCount != 0)
        {
            if (Interlocked.Exchange(ref ImportStepCount, 1) == 0)
            {
                bool _Should_Terminate = 0 == Interlocked.Decrement(ref agq);
                InvokeAppExitCallback();
                if (_Should_Terminate)
                {
                    bmh();
                }
            }
        }
        return;
    }

    /// <summary>
    /// Reverses the agq increment made by InitializeLanguageSupport, with the same last-user check
    /// as OnDomainUnload. If this cleanup throws, the result is a
    /// ModuleLoadExceptionHandlerException carrying both the original and the new exception. A
    /// throw that is not an Exception passes null as the nested exception.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void HandleUnloadFailure(LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool _Should_Terminate = 0 == Interlocked.Decrement(ref agq);
            InvokeAppExitCallback();
            if (_Should_Terminate)
            {
                bmh();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedLoadError(innerException, nestedException);
        }
        catch
        {
            ThrowNestedLoadError(innerException, null);
        }
        return;
    }

    [SecurityCritical]
    internal static unsafe LanguageSupport* CreateSupportHandle(LanguageSupport* self)
    {
        AllocateHandle(((bm*)self));
        return self;
    }

    [SecurityCritical]
    internal static unsafe void ReleaseSupportHandle(LanguageSupport* self)
    {
        FreeStringHandle(((bm*)self));
        return;
    }

    /// <summary>
    /// Stores a generic failure message, then increments agq inside the finally block of an empty
    /// try in a constrained region. The runtime delays thread aborts there, so the increment and
    /// the flag recording it stay in step. bme does the main initialization. On failure the
    /// increment is undone only if it happened, and ModuleLoadException uses whatever message the
    /// handle holds at that moment.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void InitializeLanguageSupport(LanguageSupport* self)
    {
        bool _Register_unloadevent = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleTarget(((bm*)self), "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref agq);
                _Register_unloadevent = true;
            }
            bme(self);
        }
        catch (Exception innerException)
        {
            if (_Register_unloadevent)
            {
                HandleUnloadFailure(self, innerException);
            }
            ThrowLoadError(ResolveString(((bm*)self)), innerException);
        }
        catch
        {
            if (_Register_unloadevent)
            {
                HandleUnloadFailure(self, null);
            }
            ThrowLoadError(ResolveString(((bm*)self)), null);
        }
        return;
    }

    /// <summary>
    /// Reads the GCHandle that AllocateHandle stored in slot 0 and replaces its target, so
    /// AllocateHandle must have run first.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe bm* SetHandleTarget(bm* self, string target)
    {
        IntPtr pointer = ((IntPtr)(*((int*)self)));
        GCHandle handle = ((GCHandle)(pointer));
        handle.Target = ((Object)(target));
        return self;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its raw value as an int in slot 0,
    /// where SetHandleTarget reads it.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe bm* AllocateHandle(bm* self)
    {
        IntPtr handlePointer = ((IntPtr)(GCHandle.Alloc(null)));
        *((int*)self) = (int)handlePointer.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns null when ReservedPointer is null. Otherwise it rebuilds the GCHandle from that
    /// pointer and returns it boxed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetThreadStateValue()
    {
        if (null != ReservedPointer)
        {
            IntPtr pointer = ((IntPtr)(ReservedPointer));
            return ((ValueType)(GCHandle.FromIntPtr(pointer)));
        }
        return null;
    }

    /// <summary>
    /// Clears ReservedPointer before handing value to bms.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetThreadStateValue(object value)
    {
        ReservedPointer = null;
        bms(value);
        return;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasThreadState()
    {
        int result;
        if (null == bmt())
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return ((byte)result) != 0;
    }

    /// <summary>
    /// On a thread with no lock object, creates one through SetThreadStateValue and starts
    /// LockDepth at 0. Each call then adds one level. Example: two nested calls leave LockDepth at
    /// 2.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLockScope()
    {
        if (!(HasThreadState()))
        {
            SetThreadStateValue(new object());
            LockDepth = 0;
        }
        LockDepth++;
        return;
    }

    /// <summary>
    /// Calls bmu when the outermost scope ends, that is, when LockDepth returns to 0. Each call
    /// must match an earlier EnterLockScope.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLockScope()
    {
        LockDepth--;
        if (LockDepth == 0)
        {
            bmu();
        }
        return;
    }

    /// <summary>
    /// Locks the object returned by bmt.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterMonitor()
    {
        Monitor.Enter(bmt());
        return;
    }

    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException unless the current thread holds the lock,
    /// so this must follow EnterMonitor on the same thread.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitMonitor()
    {
        Monitor.Exit(bmt());
        return;
    }

    /// <summary>
    /// Locks only if the lock object exists and reports whether it did, so callers know whether an
    /// unlock is owed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterMonitor()
    {
        bool result = false;
        if (HasThreadState())
        {
            EnterMonitor();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitMonitor()
    {
        bool result = false;
        if (HasThreadState())
        {
            ExitMonitor();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Enters a scope, creating the lock object if needed, and reports whether the object exists
    /// afterwards.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryBeginLockScope()
    {
        EnterLockScope();
        return HasThreadState();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void EndLockScope()
    {
        ExitLockScope();
        return;
    }

    /// <summary>
    /// Appends func to an at-exit array whose begin and end pointers are stored encoded. They are
    /// decoded before use and re-encoded after the append. Returns -1 for a null func, when no lock
    /// object exists, or when growing the array runs out of memory even on the fallback. Returns 0
    /// on success.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        bool expected = true;
        if (func == null)
        {
            return -1;
        }
        if (TryEnterMonitor() == expected)
        {
            try
            {
                delegate*<void>* _First = (delegate*<void>*)(DecodePointer(*__ponexitbegin_e));
                delegate*<void>* _Last = (delegate*<void>*)(DecodePointer(*__ponexitend_e));
                int _Diff = ((int)_Last) - ((int)_First);
                // The array is full once the number of used 4-byte entries, (end minus begin) / 4,
                // reaches the recorded capacity.
                if ((uint)((*((int*)__pexit_list_size)) - 1) < ((uint)(_Diff >> 2)))
                {
                    try
                    {
                        // Growth adds min(capacity, 512) entries. Example: capacity 32 means 128
                        // bytes plus 128 more, giving a 256-byte block and capacity 64.
                        uint _Newlen = *__pexit_list_size * 4;
                        uint _Delta;
                        if (_Newlen < 2048)
                        {
                            _Delta = _Newlen;
                        }
                        else
                        {
                            _Delta = 2048;
                        }
                        IntPtr newSize = new IntPtr((int)(_Newlen + _Delta));
                        IntPtr oldBlock = (IntPtr)((void*)_First);
                        IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
                        _Last = (delegate*<void>*)(((int)newBlock.ToPointer()) + _Diff);
                        _First = ((delegate*<void>*)(newBlock.ToPointer()));
                        uint _Oldlen = *__pexit_list_size;
                        uint growth;
                        if (512 < _Oldlen)
                        {
                            growth = 512;
                        }
                        else
                        {
                            growth = _Oldlen;
                        }
                        *__pexit_list_size = _Oldlen + growth;
                    }
                    catch (OutOfMemoryException)
                    {
                        // Fallback after the first reallocation fails: room for just 2 more
                        // entries. _Last keeps its offset from the start of the block.
                        IntPtr newSize = new IntPtr((int)(*__pexit_list_size * 4 + 8));
                        IntPtr oldBlock = ((IntPtr)((void*)_First));
                        IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
                        _Last = (delegate*<void>*)(((int)newBlock.ToPointer()) - ((int)_First) + ((int)_Last));
                        _First = ((delegate*<void>*)(newBlock.ToPointer()));
                        *((int*)__pexit_list_size) = (*((int*)__pexit_list_size)) + 2;
                    }
                }
                *_Last = func;
                // Advances end by one 4-byte entry past the stored function.
                _Last = ((delegate*<void>*)(((int)_Last) + 4));
                *((int*)__ponexitbegin_e) = ((int)EncodePointer(_First));
                *((int*)__ponexitend_e) = ((int)EncodePointer(_Last));
                return 0;
            }
            catch (OutOfMemoryException)
            {
            }
            finally
            {
                TryExitMonitor();
            }
        }
        return -1;
    }

    /// <summary>
    /// Allocates 128 bytes, enough for 32 four-byte entries, and stores the encoded pointer as both
    /// begin and end, giving an empty list. Returns 1 only if the lock scope was entered.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        if (TryBeginLockScope() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            ahg = ((delegate*<void>*)(EncodePointer(block.ToPointer())));
            ahk = ahg;
            ahh = 32;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the app-domain list, but it returns 1 even when no lock scope was entered and
    /// nothing was allocated.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool expected = true;
        if (TryBeginLockScope() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = ((delegate*<void>*)(EncodePointer(block.ToPointer())));
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Finds the module through the type ThisModule, so tokens resolve against the module that
    /// defines it.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        System.Type _Type = typeof(ThisModule);
        Module _Module = _Type.Module;
        return _Module.ModuleHandle;
    }

    /// <summary>
    /// The argument carries a metadata method token cast to int. It is resolved in this module and
    /// replaced by the method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetModuleHandle();
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
        IntPtr pointer = method.GetFunctionPointer();
        return ((delegate*<void*>)(pointer.ToPointer()));
    }
}

namespace msclr
{
    namespace interop
    {
        internal class context_node_base
        {
            public context_node_base() { }
            public static bool _Needs_Context = true;
        }
        /// <summary>
        /// Holds objects registered in _clean_up_list and disposes each one that implements
        /// IDisposable. Entries of other types are skipped.
        /// </summary>
        internal class marshal_context : IDisposable
        {
            internal readonly LinkedList<Object> _clean_up_list = new LinkedList<Object>();

            public class MarshalContextMarker
            {
                public MarshalContextMarker()
                { }
            }
            public marshal_context() { }
            private void CleanUp()
            {
                LinkedList<Object>.Enumerator iter1 = _clean_up_list.GetEnumerator();
                if (iter1.MoveNext())
                {
                    IDisposable clean_up;
                    do
                    {
                        clean_up = iter1.Current as IDisposable;
                        if (null != clean_up)
                        {
                            clean_up.Dispose();
                        }
                    }
                    while (iter1.MoveNext());
                }
            }
            /// <summary>
            /// Cleanup happens only on the explicit path, when disposing is true.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    CleanUp();
                }
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
/// <summary>
/// Owns the native pointer _ptr. Both Dispose branches hand it to Module1.bnj.
/// </summary>
internal unsafe class NativeBuffer : msclr.interop.context_node_base, IDisposable
{
    private sbyte* _ptr;
    private void Destroy()
    {
        Module1.bnj(_ptr);
    }
    private void Free()
    {
        Module1.bnj(_ptr);
    }
    [HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            Module1.bnj(_ptr);
        }
        else
        {
            Free();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Copies a managed string into unmanaged memory as null-terminated UTF-16 and writes the pointer
/// to *_to_object. A null string gives IntPtr.Zero, which Free skips.
/// </summary>
internal unsafe class UnicodeStringMarshaler : msclr.interop.context_node_base, IDisposable
{
    private IntPtr _ip;
    public UnicodeStringMarshaler(UInt16** _to_object, string _from_object)
    {
        IntPtr buffer = Marshal.StringToHGlobalUni(_from_object);
        _ip = buffer;
        *_to_object = (UInt16*)_ip.ToPointer();
    }
    private void Destroy()
    {
        Free();
    }
    private void Free()
    {
        if (_ip != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(_ip);
        }
    }
    [HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            Free();
        }
        else
        {
            Free();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// A 4-byte native value whose copy and destroy operations are delegated to Module1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4)]
[NativeCppClass]
unsafe struct WidgetHandle
{
    [SpecialName]
    public static void CopyFrom(WidgetHandle* self, WidgetHandle* source)
    {
        Module1.CopyWidgetHandle(self, source);
    }
    [SpecialName]
    public static void Destroy(WidgetHandle* self)
    {
        Module1.FreeWidgetHandle(self);
    }
};
/// <summary>
/// A 4-byte native wide-string value; copying and release go through Module1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=4)]
[NativeCppClass]
unsafe struct CTalretecStringW
{
    [SpecialName]
    public static void CopyFrom(CTalretecStringW* self, CTalretecStringW* source)
    {
        Module1.CopyWideString(self, source);
    }
    [SpecialName]
    public static void Release(CTalretecStringW* self)
    {
        Module1.ReleaseWideString(self);
    }
};
namespace HclAppModule
{
    public unsafe class HclAddonActionManagerProxy
    {
        /// <summary>
        /// Wraps the native bitmap for the action and size type as an IntPtr, or IntPtr.Zero when
        /// bnx returns null.
        /// </summary>
        public static IntPtr GetImage(int actionId, UInt32 imageSizeType)
        {
            global::HBITMAP__* bitmap = global::Module1.bnx(global::Module1.GetAddonActionManager(), actionId, imageSizeType);
            if (null == bitmap)
            {
                return IntPtr.Zero;
            }
            return new IntPtr(bitmap);
        }
        /// <summary>The action id the engine gave the add-on action named aid; 0 when it knows none.</summary>
        public static int GetActionId(string aid)
        {
            // Pinning passes the string's UTF-16 characters without copying, and the pointer is
            // valid only inside the fixed block.
            fixed (char* name = aid)
            {
                return global::Module1.GetAddonActionId(global::Module1.GetAddonActionManager(), (ushort*)name);
            }
        }
        /// <summary>
        /// Calls bnz on the manager's ago member first, and bny on the manager only when that
        /// returns 0. It is true when either call is nonzero. actionId is cast to uint, so -1
        /// becomes 4294967295.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DoAction(int actionId)
        {
            bool result;
            global::CHclAddonActionManager* manager = global::Module1.awd();
            if (0 != global::Module1.bnz(manager->ago, ((System.UInt32)actionId)) || 0 != global::Module1.bny(manager, ((System.UInt32)actionId)))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
