// Stand-in for the operator new and delete of the native presentation engine (HslEngine), as the
// HslAppModule wrapper calls them: raw blocks come from the office utility engine's allocator, and
// deleting a block drops the engine object's state (TalretecOfficeUtil.NativeState) with it.
using TalretecOfficeUtil;

/// <summary>The engine's operator new.</summary>
public static unsafe class New
{
    public static void* Call(uint size) => Natives.@new(size);
}

/// <summary>The engine's operator delete; drops the object's state with it.</summary>
public static unsafe class Delete
{
    public static void Call(byte* p) => NativeState.Free(p);
}

public static unsafe class NativeHeap
{
    public static void Delete(void* p) => NativeState.Free(p);
}
