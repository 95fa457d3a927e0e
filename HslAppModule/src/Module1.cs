/*
 * Bridges calls from native host objects to managed client objects, and provides native memory
 * helpers for several pointer-based containers. Most proxy methods take a native proxy pointer and
 * read a 32-bit GCHandle from the slot four bytes into it. They resolve that handle to a managed
 * client interface and forward the call only when the client is non-null. Handle holders share one
 * lifecycle: Set retargets an existing handle, Assign allocates a second handle to the same
 * object, and Free releases the handle and zeros its slot. The container helpers work on a
 * first/last/end-of-storage triple of 32-bit pointers.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using TalretecOfficeUtil;
using HslAppModule;

internal partial class Module1 : HslEngine.HslNatives
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryGetResourceString(
		HslAppModule.HslAppSiteProxy* n,
		sbyte* resID,
		CTalretecStringW* result)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryFormatSystemTime(
		HslAppModule.HslAppSiteProxy* n,
		ushort* locale,
		int localeLength,
		ushort* format,
		int formatLength,
		_HSLSYSTEMTIME* systemTime,
		CTalretecStringW* timeString)
	{
		return false;
	}

	internal unsafe static int GetApiVersion(HslAppModule.HslAppSiteProxy* n)
	{
		return 1;
	}

	internal unsafe static void ResetSiteState(HslAppModule.HslAppSiteProxy* n)
	{

	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsExternalAddinUsable(
		HslAppModule.HslAppSiteProxy* n,
		HslExternalAddinType type)
	{
		// The slot four bytes into the proxy holds the GCHandle value for the managed site client.
		// The pointer is cast to int, so this layout only holds where pointers are 32 bits wide.
		HslAppModule.HslAppSiteProxy* t = (HslAppModule.HslAppSiteProxy*)((int)n + 4);

		// The client is resolved once for the null check and again for the call. With no client
		// attached, the method reports false rather than throwing.
		if (null != GetAppSiteClient((NativeValueHolderA*)t))
		{
			return GetAppSiteClient((NativeValueHolderA*)t).IsUseableExternalAddin((int)type);
		}

		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ExecuteExternalAddin(
		HslAppModule.HslAppSiteProxy* n,
		HslExternalAddinType type,
		int commandId,
		int value)
	{
		// Uses the same client slot as IsExternalAddinUsable. The client's result is passed
		// straight back; a missing client yields false.
		HslAppModule.HslAppSiteProxy* t = (HslAppModule.HslAppSiteProxy*)((int)n + 4);

		if (null != GetAppSiteClient((NativeValueHolderA*)t))
		{
			return GetAppSiteClient((NativeValueHolderA*)t).ExecuteExternalAddinCommand((int)type, commandId, value);
		}

		return false;
	}

	internal unsafe static void NotifyFileSaved(
		HslAppModule.HslAppSiteProxy* n,
		ushort* filePath)
	{
		// The native path is converted to a managed string only when a client exists, so nothing
		// is marshalled when there is no one to notify.
		HslAppModule.HslAppSiteProxy* t = (HslAppModule.HslAppSiteProxy*)((int)n + 4);

		if (null != GetAppSiteClient((NativeValueHolderA*)t))
		{
			GetAppSiteClient((NativeValueHolderA*)t).OnNotifyFileSaveComplete(AlbeNia.MarshalUtil.ToNetString(filePath));
		}
	}

	internal unsafe static IHslFrame* CreateHslFrame(
		HslAppModule.HslAppSiteProxy* n,
		[MarshalAs(UnmanagedType.U1)] bool isShow,
		[MarshalAs(UnmanagedType.U1)] bool isNewDoc)
	{
		// The offset is computed on a byte pointer here and on an int elsewhere; both give the
		// same address on 32-bit pointers.
		HslAppModule.HslAppSiteProxy* t = (HslAppModule.HslAppSiteProxy*)((byte*)n + 4);

		if (null != GetAppSiteClient((NativeValueHolderA*)t))
		{
			// Any of three steps can end in null: no client, no proxy from CreateFrame, or no
			// native frame behind the proxy. Each of these returns null to the native caller.
			HslFrameProxy proxy = GetAppSiteClient((NativeValueHolderA*)t).CreateFrame(isShow, isNewDoc);

			if (null != proxy)
			{
				CHslFrame* frame = proxy.GetNativeFrame();
				if (null == frame)
				{
					return null;
				}
				// Returns the interface sub-object 68 bytes into the native frame, not the start
				// of the frame object. The caller therefore receives an IHslFrame* that it can use
				// directly.
				return (IHslFrame*)((byte*)frame + 68); // framePtr의 IHslFrame의 시작포인터

			}
		}

		return null;
	}

	internal unsafe static int GetLunarLocalTime(
		HslAppModule.HslAppSiteProxy* n,
		_SYSTEMTIME* lpSystemTime)
	{
		// A null output buffer gives 0, which is the same value as "not a leap month". The caller
		// cannot tell these two cases apart from the return value alone.
		if (null == lpSystemTime)
		{
			return 0;
		}

		// Fills every SYSTEMTIME field from the local clock first. Only year, month and day are
		// overwritten below, so the time-of-day fields and the day of week stay Gregorian.
		GetLocalTime(lpSystemTime);

		bool isLeapMonth = false;

		//
		// 실제 음력 날짜 범위를 벗어나면 원래 값을 넘겨준다. 
		//
		KoreanLunisolarCalendar llc = new KoreanLunisolarCalendar();
		DateTime curDate = DateTime.Now;
		// On or after the last date the Korean lunisolar calendar supports, the method returns 0
		// and leaves the Gregorian date written by GetLocalTime in place.
		if (curDate.Date >= llc.MaxSupportedDateTime.Date)
			return 0;

		int year = llc.GetYear(curDate);
		int month = llc.GetMonth(curDate);
		int day = llc.GetDayOfMonth(curDate);

		// A lunisolar year with 13 months contains a leap month. GetMonth numbers the months 1 to
		// 13 in such a year, so months from the leap month onward are shifted down by one.
		// Example: if GetLeapMonth returns 5 and GetMonth returns 5, the result is month 4 with
		// the leap flag set; a GetMonth value of 6 becomes month 5.
		if (llc.GetMonthsInYear(year) > 12) // 윤달이 있는 년
		{
			isLeapMonth = llc.IsLeapMonth(year, month);
			if (month >= llc.GetLeapMonth(year))
				--month;
		}

		*(short*)lpSystemTime = (short)year;
		*(short*)((int)lpSystemTime + 2) = (short)month;
		// 기존 요일은 그대로 (어차피 응용프로그램을 실행하는 시점이 음력이 아닐테니)
		*(short*)((int)lpSystemTime + 6) = (short)day;

		// The year goes to offset 0, the month to offset 2 and the day to offset 6. Offset 4 (day
		// of week) is skipped. The return value 1 marks a leap month.
		return isLeapMonth ? 1 : 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGCHandle(NativeValueHolderB* thisptr)
	{
		// The holder's first four bytes store the integer form of a GCHandle. After Free the slot
		// is zeroed, so a later Get would see a zero handle.
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = 0;
	}

	/// <summary>
	/// Allocates a new handle to the same target that value's handle points at. The two holders
	/// then own separate handles to one object, and each must be freed on its own. Whatever handle
	/// thisptr held before is overwritten.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static NativeValueHolderB* AssignGCHandle(NativeValueHolderB* thisptr, NativeValueHolderB* value)
	{
		var valueInstancePtr = new IntPtr(*(int*)(value));
		var valueInstance = (GCHandle)valueInstancePtr;
		var newInstance = GCHandle.Alloc(valueInstance.Target);
		*(int*)(thisptr) = (int)GCHandle.ToIntPtr(newInstance);
		return thisptr;
	}

	[SecuritySafeCritical]
	internal unsafe static IHslAppSiteCli GetAppSiteClient(NativeValueHolderA* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		// The cast throws InvalidCastException if the handle's target does not implement
		// IHslAppSiteCli. It yields null if the target is null.
		return (IHslAppSiteCli)instance.Target;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static NativeValueHolderA* SetAppSiteClient(NativeValueHolderA* thisptr, IHslAppSiteCli value)
	{
		// Changes the target of the handle already stored in the slot, so the slot must already
		// hold an allocated handle. No new handle is created here.
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Target = value;
		return thisptr;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeAppSiteHandle(NativeValueHolderA* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static NativeValueHolderA* AssignAppSiteHandle(NativeValueHolderA* thisptr, NativeValueHolderA* value)
	{
		var valueInstancePtr = new IntPtr(*(int*)(value));
		var valueInstance = (GCHandle)valueInstancePtr;
		var newInstance = GCHandle.Alloc(valueInstance.Target);
		*(int*)(thisptr) = (int)GCHandle.ToIntPtr(newInstance);
		return thisptr;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanUseExternalAddin(IHslAppSite* n, HslExternalAddinType type)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryExecuteExternalAddin(IHslAppSite* n, HslExternalAddinType type, int commandId, int value)
	{
		return false;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreePropertySiteHandle(NativeObjectRef* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static NativeObjectRef* AssignPropertySiteHandle(NativeObjectRef* thisptr, NativeObjectRef* value)
	{
		var valueInstancePtr = new IntPtr(*(int*)(value));
		var valueInstance = (GCHandle)valueInstancePtr;
		var newInstance = GCHandle.Alloc(valueInstance.Target);
		*(int*)(thisptr) = (int)GCHandle.ToIntPtr(newInstance);
		return thisptr;
	}

	internal unsafe static void ResetVectorRange(std.ClipboardSiteVector* n, IClipboardSite** _First, IClipboardSite** _Last)
	{
	}

	/// <summary>
	/// Computes the capacity in 4-byte elements as (end of storage at offset 8 minus first at
	/// offset 0) &gt;&gt; 2, then proposes growth by half. Example: a capacity of 10 gives 15, and
	/// a request for 20 returns 20 because the larger value wins.
	/// </summary>
	internal unsafe static uint GetGrowthCapacity(std.ClipboardSiteVector* n, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((int)n + 8) - *(int*)n >> 2);
		uint half = capacity >> 1;

		// Compares against the largest element count whose byte size still fits in 32 bits. If
		// adding half would pass that limit, the method falls back to exactly the requested size.
		if (capacity > 1073741823u - half)
		{
			return _Newsize;
		}

		uint grown = half + capacity;
		return grown >= _Newsize ? grown : _Newsize;
	}

	internal unsafe static void CopyRangeToDest(std.ClipboardSiteVector* n, IClipboardSite** _First, IClipboardSite** _Last, IClipboardSite** _Dest)
	{
		// Delegates to MoveElements, reinterpreting the vector as its allocator argument, and
		// discards the returned end pointer.
		MoveElements(_First, _Last, _Dest, (std.ClipboardSiteAllocator*)n);
	}

	internal unsafe static IClipboardSite** AllocateArray(std.ClipboardSiteAllocator* n, uint _Count)
	{
		// Each element is four bytes. A count whose byte size would not fit in 32 bits is forced
		// to uint.MaxValue, so the allocation fails rather than wrapping to a small block.
		uint bytes = _Count << 2;
		if (1073741823u < _Count)
		{
			bytes = uint.MaxValue;
		}

		void* block;
		// Blocks of 4096 bytes or more go through AllocateAligned. Smaller non-zero blocks use
		// plain new, and a zero count returns null without allocating.
		if (bytes >= 4096u)
		{
			block = AllocateAligned(bytes);
		}
		else if (bytes != 0u)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}

		return (IClipboardSite**)block;
	}

	internal unsafe static IClipboardSite** MoveElements(IClipboardSite** _First, IClipboardSite** _Last, IClipboardSite** _Dest, std.ClipboardSiteAllocator* _Al)
	{
		// memmove tolerates overlapping source and destination. The returned pointer is one past
		// the last element written at the destination, for example _Dest plus 12 bytes when three
		// pointers were moved.
		uint byteCount = (uint)((int)_Last - (int)_First);
		memmove((void*)_Dest, (void*)_First, byteCount);
		return (IClipboardSite**)((int)byteCount + (int)_Dest);
	}

	internal unsafe static IClipboardSite** CopyElements(IClipboardSite** _First, IClipboardSite** _Last, IClipboardSite** _Dest)
	{
		uint byteCount = (uint)((int)_Last - (int)_First);
		memmove((void*)_Dest, (void*)_First, byteCount);
		return (IClipboardSite**)((int)byteCount + (int)_Dest);
	}

	/// <summary>
	/// Over-allocates by 35 bytes so the result can be rounded to a 32-byte boundary while leaving
	/// four bytes below it to store the raw pointer. Example: raw 0x1004 plus 35 is 0x1027, masked
	/// down to 0x1020; the raw pointer is written at 0x101C, which is still inside the block.
	/// </summary>
	internal unsafe static void* AllocateAligned(uint _Bytes)
	{
		uint size = _Bytes + 35u;
		// Adding 35 can wrap around for very large sizes. The wrapped sum is not larger than the
		// request, so uint.MaxValue is used instead and the allocation fails.
		if (size <= _Bytes)
		{
			size = uint.MaxValue;
		}

		void* raw = @new(size);
		if (raw != null)
		{
			void* aligned = (void*)(((uint)raw + 35u) & 4294967264u);
			*(int*)((int)aligned - 4) = (int)raw;
			return aligned;
		}

		// A null allocation goes to _invalid_parameter_noinfo_noreturn. The null return after it
		// is reached only if that call returns.
		_invalid_parameter_noinfo_noreturn();
		return null;
	}

	/// <summary>
	/// Allocates 140 bytes and constructs the frame in them. If construction throws, the flag is
	/// still false and the finally block frees those 140 bytes. A null allocation returns null
	/// without constructing anything.
	/// </summary>
	internal unsafe static CHslFrame* CreateNativeFrame()
	{
		CHslFrame* memory = (CHslFrame*)@new(140u);
		bool constructed = false;

		try
		{
			CHslFrame* frame = memory != null ? ConstructHslFrame(memory) : null;
			constructed = true;
			return frame;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory, 140u);
			}
		}
	}

	internal unsafe static void ReleaseTypeInfo(Talretec.Type.TypeInfoRecord* n)
	{
	}

	internal unsafe static void ReleaseTypeDescriptor(Talretec.Type.NativeRecordB* n)
	{
	}

	internal unsafe static void ReleaseImageBuffer(Talretec.Memory.ImageBufferList.ImageBufferEntry* n)
	{
		// The entry's first field points to a 36-byte Image. The image is destructed before its
		// memory is released. The entry itself is not cleared, so calling this twice would see the
		// same pointer.
		Talretec.Shape.Render.Image* image = *(Talretec.Shape.Render.Image**)n;
		if (image != null)
		{
			DestroyImage(image);
			delete((void*)image, 36u);
		}
	}

	internal unsafe static void ReleaseImageBufferList(Talretec.Memory.ImageBufferList* n)
	{
		DestroyImageBufferList(n);
	}

	internal unsafe static ushort* GetStringBuffer(std.AllocationLimit* n)
	{
		ushort* buffer = (ushort*)n;
		// When the value at offset 20 is 8 or more, the first four bytes hold a pointer to the
		// characters. Below 8, the characters sit inline starting at n itself.
		if (*(uint*)((int)n + 20) >= 8u)
		{
			buffer = *(ushort**)n;
		}
		return buffer;
	}

	internal unsafe static void ResetBucketIterator(std.StringStorage._Bxty* n)
	{
	}

	internal unsafe static void ResetStringHolder(std.StringHolder* n)
	{
	}

	internal unsafe static int GetPropertyValue(HslAppModule.HslAppPropertySiteProxy* n, uint uID, void* pInput, void* pValue)
	{
		// Only property ID 17 is served. Any other ID returns 0 and leaves pValue untouched.
		if (uID != 17u)
		{
			return 0;
		}

		int input = *(int*)pInput;
		// The 32-bit input is passed to the client, and the boxed result is unboxed as int. A
		// non-int result would throw InvalidCastException.
		object value = GetPropertySiteClient((NativeObjectRef*)((int)n + 4)).GetProperty(17, input);
		*(int*)pValue = (int)value;
		return 1;
	}

	internal unsafe static void SaveRegistryValue(HslAppModule.HslAppPropertySiteProxy* n)
	{
		GetPropertySiteClient((NativeObjectRef*)((int)n + 4)).RegWriteValue();
	}

	internal unsafe static void ReleaseFontHandle(HslAppModule.HslAppPropertySiteProxy* n)
	{
		// The font pointer lives at offset 8 of the proxy. Zeroing it after deleting the 4-byte
		// object makes a second call a no-op.
		CTalretecFont* font = *(CTalretecFont**)((int)n + 8);
		if (font != null)
		{
			DestroyFont(font);
			delete((void*)font, 4u);
			*(int*)((int)n + 8) = 0;
		}
	}

	[SecuritySafeCritical]
	internal unsafe static IHslAppPropertySiteCli GetPropertySiteClient(NativeObjectRef* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		return (IHslAppPropertySiteCli)instance.Target;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static NativeObjectRef* SetPropertySiteClient(NativeObjectRef* thisptr, IHslAppPropertySiteCli value)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Target = value;
		return thisptr;
	}

	internal unsafe static void ReleaseFontHelper(std.FontHelperPtr* n)
	{
		// Destroys and frees the 8-byte helper, but leaves the stored pointer as it was.
		CHslFontHelper* helper = *(CHslFontHelper**)n;
		if (helper != null)
		{
			DestroyFontHelper(helper);
			delete((void*)helper, 8u);
		}
	}

	internal unsafe static void ReplaceFontHelper(std.FontHelperPtr* n, CHslFontHelper* _Ptr)
	{
		CHslFontHelper* current = *(CHslFontHelper**)n;
		// The old helper is destroyed only when it differs from the new one. Passing the current
		// pointer again just keeps it, rather than destroying an object that would then be stored.
		if (_Ptr != current && current != null)
		{
			DestroyFontHelper(current);
			delete((void*)current, 8u);
		}
		*(CHslFontHelper**)n = _Ptr;
	}

	internal unsafe static void ReleaseColorEffect(std.NativeMoveWrapper* n)
	{
		// The wrapper's first field points to a 12-byte color effect, which is destroyed and then
		// freed when non-null.
		Talretec.Shape.ColorEffect* effect = *(Talretec.Shape.ColorEffect**)n;
		if (effect != null)
		{
			DestroyColorEffect(effect);
			delete((void*)effect, 12u);
		}
	}

	internal unsafe static void ReleaseParam(CTalretecParam* n)
	{
		ClearParam((tagHNCPARAM*)n);
	}

	internal unsafe static ITalretecOleFrame* GetOleFrame(FrameAppView.XTalretecOleView* n)
	{
		// Offset 4 of the view holds a value from which the outer OLE frame is derived.
		// GetOleFrameFromView uses the same path and so returns the same interface.
		return GetOleFrameInterface((CTalretecOleFrame*)GetOuterOleFrame(*(int*)((int)n + 4)));
	}

	internal unsafe static ITalretecOleFrame* GetOleFrameFromView(FrameAppView.XTalretecOleView* n)
	{
		return GetOleFrameInterface((CTalretecOleFrame*)GetOuterOleFrame(*(int*)((int)n + 4)));
	}

	internal unsafe static int QueryOleInterface(FrameAppView.XTalretecOleView* n, _GUID* iid, void** ppvObj)
	{
		// The COM QueryInterface, AddRef and Release calls below all forward the value at offset 4
		// to the outer object's implementation. Reference counts and interface lookup therefore
		// belong to that object.
		return (int)OleViewQueryInterface(*(int*)((int)n + 4), iid, ppvObj);
	}

	internal unsafe static uint AddRefOleView(FrameAppView.XTalretecOleView* n)
	{
		return OleViewAddRef(*(int*)((int)n + 4));
	}

	internal unsafe static uint ReleaseOleView(FrameAppView.XTalretecOleView* n)
	{
		return OleViewRelease(*(int*)((int)n + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CreateFrameAppView(FrameAppView* n, HWND__* parent, HslViewStyle viewStyle, tagRECT* rect, IHslView* pView)
	{
		return CreateFrameAppViewCore((CHslFrameAppView*)n, parent, viewStyle, rect, pView);
	}

	internal unsafe static int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		// Compares the 16-byte GUIDs as four 32-bit words and stops at the first mismatch. It
		// returns 1 when all four match and 0 otherwise.
		return (*(int*)rguid1 == *(int*)rguid2 &&
					*(int*)((int)rguid1 + 4) == *(int*)((int)rguid2 + 4) &&
					*(int*)((int)rguid1 + 8) == *(int*)((int)rguid2 + 8) &&
					*(int*)((int)rguid1 + 12) == *(int*)((int)rguid2 + 12)) ? 1 : 0;
	}

	#region HslAutoSave
	[SecuritySafeCritical]
	internal unsafe static IHslAutoSaveCli GetAutoSaveClient(NativeHandleValue* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		return (IHslAutoSaveCli)instance.Target;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static NativeHandleValue* SetAutoSaveClient(NativeHandleValue* thisptr, IHslAutoSaveCli value)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Target = value;
		return thisptr;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeAutoSaveHandle(NativeHandleValue* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = (int)IntPtr.Zero;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static NativeHandleValue* AssignAutoSaveHandle(NativeHandleValue* thisptr, NativeHandleValue* value)
	{
		var valueInstancePtr = new IntPtr(*(int*)(value));
		var valueInstance = (GCHandle)valueInstancePtr;
		var newInstance = GCHandle.Alloc(valueInstance.Target);
		*(int*)(thisptr) = (int)GCHandle.ToIntPtr(newInstance);
		return thisptr;
	}

	internal unsafe static void DisposeCfHandle(Talretec.Memory.NativeCell* n)
	{
		DestroyNativeCell(n);
	}

	internal unsafe static void InitAutoSave(
		HslAppModule.HslAutoSaveProxy* n,
		[MarshalAs(UnmanagedType.U1)] bool isIdle,
		int idleTime,
		[MarshalAs(UnmanagedType.U1)] bool isForced,
		int forcedTime)
	{
		// The client slot is four bytes into the auto-save proxy. When no client is attached, the
		// settings are dropped silently.
		if (null != GetAutoSaveClient((NativeHandleValue*)((int)n + 4)))
			GetAutoSaveClient((NativeHandleValue*)((int)n + 4)).Init(isIdle, idleTime, isForced, forcedTime);
	}

	internal unsafe static void ResumeAutoSave(HslAppModule.HslAutoSaveProxy* n)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
			GetAutoSaveClient((NativeHandleValue*)t).Resume();
	}

	internal unsafe static void PauseAutoSave(HslAppModule.HslAutoSaveProxy* n)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
			GetAutoSaveClient((NativeHandleValue*)t).Pause();
	}

	internal unsafe static void SetAutoSaveIdle(
		HslAppModule.HslAutoSaveProxy* n,
		int isAutoSave)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
		{
			// Any non-zero value counts as true, so both 1 and -1 enable idle auto-save.
			bool autoSave = isAutoSave == 0 ? false : true;
			GetAutoSaveClient((NativeHandleValue*)t).SetIdle(autoSave);
		}
	}

	internal unsafe static void ResetAutoSaveIdle(HslAppModule.HslAutoSaveProxy* n)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
		{
			GetAutoSaveClient((NativeHandleValue*)t).ResetIdle();
		}
	}

	internal unsafe static void SetAutoSaveIdleTime(
		HslAppModule.HslAutoSaveProxy* n,
		uint time)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
		{
			// The unsigned time is reinterpreted as int. Values above int.MaxValue reach the
			// client as negative numbers; for example, 0x80000000 arrives as int.MinValue.
			GetAutoSaveClient((NativeHandleValue*)t).SetIdleTime((int)time);
		}
	}

	internal unsafe static void SetAutoSaveForced(
		HslAppModule.HslAutoSaveProxy* n,
		int isAutoSave
	)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
		{
			bool autoSave = isAutoSave == 0 ? false : true;
			GetAutoSaveClient((NativeHandleValue*)t).SetForced(autoSave);
		}
	}

	internal unsafe static void ResetAutoSaveForced(HslAppModule.HslAutoSaveProxy* n)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
		{
			GetAutoSaveClient((NativeHandleValue*)t).ResetForced();
		}
	}

	internal unsafe static void SetAutoSaveForcedTime(
		HslAppModule.HslAutoSaveProxy* n,
		uint time
	)
	{
		var t = (HslAppModule.HslAutoSaveProxy*)((int)n + 4);
		if (null != GetAutoSaveClient((NativeHandleValue*)t))
		{
			GetAutoSaveClient((NativeHandleValue*)t).SetForcedTime((int)time);
		}
	}
	#endregion

	/// <summary>
	/// Takes over the three pointers from _Right and zeros them. The source then reads as an empty
	/// vector, and only n owns the storage, so the storage is released once.
	/// </summary>
	internal unsafe static std.IntVector* MoveVectorFrom(std.IntVector* n, std.IntVector* _Right)
	{
		*(int*)n = *(int*)_Right;
		*(int*)((int)n + 4) = *(int*)((int)_Right + 4);
		*(int*)((int)n + 8) = *(int*)((int)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		*(int*)((int)_Right + 8) = 0;
		return n;
	}

	internal unsafe static void ResetRange(std.IntVector* n, int* _First, int* _Last)
	{
	}

	internal unsafe static void DestroyVector(std.IntVector* n)
	{
		TidyIntVector(n);
	}

	internal unsafe static void DestroyStringVector(std.VectorStorage* n)
	{
		TidyStringVector(n);
	}

	/// <summary>
	/// Stores only the element pointer; the container argument is not recorded.
	/// </summary>
	internal unsafe static std.StringIterator* InitIterator(std.StringIterator* n, CTalretecStringW* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)n = (int)_Parg;
		return n;
	}

	internal unsafe static std.ElementItem* GetElementAt(std.ElementVector* n, uint _Pos)
	{
		int first = *(int*)n;
		// The element count is (last minus first) / 24. Example: 72 bytes hold three items, so
		// position 3 throws and position 2 returns first + 48.
		if ((uint)((*(int*)((int)n + 4) - first) / 24) <= _Pos)
		{
			ThrowOutOfRange();
		}
		return (std.ElementItem*)((int)(_Pos * 24u) + first);
	}

	internal unsafe static void DestroyElements(std.ElementVector* n)
	{
		TidyElementVector(n);
	}

	internal unsafe static void DestroyFhVector(std.DesignDataVector* n)
	{
		TidyDesignDataVector(n);
	}

	/// <summary>
	/// Clears all three pointers first, so a zero capacity returns false and leaves a valid empty
	/// vector. A non-zero capacity sets first and last to the new block and end to the block plus
	/// capacity × 24 bytes. For example, 10 elements place end 240 bytes past first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReserveElements(std.ElementVector* n, uint _Newcapacity)
	{
		*(int*)n = 0;
		*(int*)((int)n + 4) = 0;
		*(int*)((int)n + 8) = 0;

		if (_Newcapacity == 0u)
		{
			return false;
		}

		// The limit is the largest count whose size times 24 fits in 32 bits. Larger requests
		// throw before any allocation.
		if (_Newcapacity > 178956970u)
		{
			ThrowElementsTooLong();
		}

		std.ElementItem* first = AllocateElements((std.ElementAllocator*)n, _Newcapacity);
		*(int*)n = (int)first;
		*(int*)((int)n + 4) = (int)first;
		*(int*)((int)n + 8) = (int)_Newcapacity * 24 + (int)first;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReserveDesignData(std.DesignDataVector* n, uint _Newcapacity)
	{
		*(int*)n = 0;
		*(int*)((int)n + 4) = 0;
		*(int*)((int)n + 8) = 0;

		if (_Newcapacity == 0u)
		{
			return false;
		}

		// The same scheme as ReserveElements with 36-byte items. The limit is the largest count
		// whose size times 36 fits in 32 bits.
		if (_Newcapacity > 119304647u)
		{
			ThrowDesignDataTooLong();
		}

		CHslDesignData* first = AllocateDesignData((std.DesignDataAllocator*)n, _Newcapacity);
		*(int*)n = (int)first;
		*(int*)((int)n + 4) = (int)first;
		*(int*)((int)n + 8) = (int)_Newcapacity * 36 + (int)first;
		return true;
	}

	internal unsafe static std.ElementItem* AllocateElements(std.ElementAllocator* n, uint _Count)
	{
		// A count over the limit is forced to uint.MaxValue so that the multiply cannot wrap.
		// Example: 1000 items are 24000 bytes and go to AllocateAligned, while 100 items are 2400
		// bytes and use plain new.
		uint bytes = _Count * 24u;
		if (178956970u < _Count)
		{
			bytes = uint.MaxValue;
		}

		void* block;
		if (bytes >= 4096u)
		{
			block = AllocateAligned(bytes);
		}
		else if (bytes != 0u)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}

		return (std.ElementItem*)block;
	}

	internal unsafe static CHslDesignData* AllocateDesignData(std.DesignDataAllocator* n, uint _Count)
	{
		// Same as AllocateElements, with 36-byte items.
		uint bytes = _Count * 36u;
		if (119304647u < _Count)
		{
			bytes = uint.MaxValue;
		}

		void* block;
		if (bytes >= 4096u)
		{
			block = AllocateAligned(bytes);
		}
		else if (bytes != 0u)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}

		return (CHslDesignData*)block;
	}

	internal unsafe static void DestroyDesignData(std.DesignDataRange* n)
	{
		CHslDesignData* last = *(CHslDesignData**)((int)n + 4);
		// Walks the range [first, last) in 36-byte steps, destroying each item in place. The
		// storage itself is not freed here.
		for (CHslDesignData* item = *(CHslDesignData**)n; item != last; item = (CHslDesignData*)((int)item + 36))
		{
			DestroyDesignDataItem(item);
		}
	}

	internal unsafe static void DestroyElementRange(std.ElementRange* n)
	{
		std.ElementItem* last = *(std.ElementItem**)((int)n + 4);
		// Walks the range [first, last) in 24-byte steps. The 0 flag is passed to each item's
		// destroy routine.
		for (std.ElementItem* item = *(std.ElementItem**)n; item != last; item = (std.ElementItem*)((int)item + 24))
		{
			DestroyElementItem(item, 0u);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReserveStringBuffer(std.VectorStorage* n, uint _Newcapacity)
	{
		*(int*)n = 0;
		*(int*)((int)n + 4) = 0;
		*(int*)((int)n + 8) = 0;

		if (_Newcapacity == 0u)
		{
			return false;
		}

		if (_Newcapacity > 1073741823u)
		{
			ThrowStringsTooLong();
		}

		CTalretecStringW* first = AllocateStringBuffer((std.StringAllocator*)n, _Newcapacity);
		*(int*)n = (int)first;
		*(int*)((int)n + 4) = (int)first;
		*(int*)((int)n + 8) = (int)_Newcapacity * 4 + (int)first;
		return true;
	}

	internal unsafe static CTalretecStringW* AllocateStringBuffer(std.StringAllocator* n, uint _Count)
	{
		uint bytes = _Count << 2;
		if (1073741823u < _Count)
		{
			bytes = uint.MaxValue;
		}

		void* block;
		if (bytes >= 4096u)
		{
			block = AllocateAligned(bytes);
		}
		else if (bytes != 0u)
		{
			block = @new(bytes);
		}
		else
		{
			block = null;
		}

		return (CTalretecStringW*)block;
	}

	internal unsafe static void DestroyStrings(std.StringRange* n)
	{
		CTalretecStringW* last = *(CTalretecStringW**)((int)n + 4);
		// Each string object is four bytes wide. Each one is destroyed in place, and the storage
		// block stays allocated.
		for (CTalretecStringW* item = *(CTalretecStringW**)n; item != last; item = (CTalretecStringW*)((int)item + 4))
		{
			DestroyTalretecString(item);
		}
	}

	internal unsafe static void ResetEditorViewSite(IHslEditorViewSite* n)
	{
	}

	internal unsafe static void ShowFitToTextControl(CHslEditorViewSite* n, tagRECT* rect, double degree)
	{
		CHslEditorViewSite* t = (CHslEditorViewSite*)((int)n + 4);
		if (null != GetEditorViewClient((NativeSlotValue*)t))
		{
			// The native rectangle is stored as left, top, right, bottom and is converted to a WPF
			// Rect of x, y, width, height. Example: (10, 20, 110, 70) becomes Rect(10, 20, 100,
			// 50). A right edge left of the left edge gives a negative width, which the Rect
			// constructor rejects with ArgumentException.
			int left = *(int*)rect;
			int top = *(int*)((int)rect + 4);
			Rect bounds = new Rect(left, top, *(int*)((int)rect + 8) - left, *(int*)((int)rect + 12) - top);
			GetEditorViewClient((NativeSlotValue*)t).ShowFitToTextCtrl(bounds, degree);
		}
	}

	internal unsafe static void HideFitToTextControl(CHslEditorViewSite* n)
	{
		CHslEditorViewSite* t = (CHslEditorViewSite*)((int)n + 4);
		if (null != GetEditorViewClient((NativeSlotValue*)t))
		{
			GetEditorViewClient((NativeSlotValue*)t).HideFitToTextCtrl();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFitToTextControlShown(CHslEditorViewSite* n)
	{
		// With no client attached, the control is reported as not shown.
		CHslEditorViewSite* t = (CHslEditorViewSite*)((int)n + 4);
		if (null != GetEditorViewClient((NativeSlotValue*)t))
		{
			return GetEditorViewClient((NativeSlotValue*)t).IsShowFitToTextCtrl();
		}
		return false;
	}

	[SecuritySafeCritical]
	internal unsafe static IHslEditorViewCli GetEditorViewClient(NativeSlotValue* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		return (IHslEditorViewCli)instance.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static NativeSlotValue* SetEditorViewClient(NativeSlotValue* thisptr, IHslEditorViewCli value)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Target = value;
		return thisptr;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeEditorViewHandle(NativeSlotValue* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static NativeSlotValue* AssignEditorViewHandle(NativeSlotValue* thisptr, NativeSlotValue* value)
	{
		// As with the other Assign methods, the new handle shares its target with value's handle,
		// and both handles must be freed separately.
		var valueInstancePtr = new IntPtr(*(int*)(value));
		var valueInstance = (GCHandle)valueInstancePtr;
		var newInstance = GCHandle.Alloc(valueInstance.Target);
		*(int*)(thisptr) = (int)GCHandle.ToIntPtr(newInstance);
		return thisptr;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeSharedHandle(NativeValueB* thisptr)
	{
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static NativeValueB* AssignSharedHandle(NativeValueB* thisptr, NativeValueB* value)
	{
		var valueInstancePtr = new IntPtr(*(int*)(value));
		var valueInstance = (GCHandle)valueInstancePtr;
		var newInstance = GCHandle.Alloc(valueInstance.Target);
		*(int*)(thisptr) = (int)GCHandle.ToIntPtr(newInstance);
		return thisptr;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeStreamHandle(NativeValueA* thisptr)
	{
		// Releases the stream holder's handle and zeros the slot, following the same pattern as
		// the other Free methods.
		var instancePtr = new IntPtr(*(int*)(thisptr));
		GCHandle instance = (GCHandle)instancePtr;
		instance.Free();
		*(int*)(thisptr) = 0;
	}
}
