/*
 * Connects native view objects to managed callback interfaces. Each native proxy stores a GCHandle
 * as a 32-bit integer. The Notify, Is and similar methods read that handle, cast its target to the
 * matching site interface, and forward the call only when the target is not null. For each handle
 * kind, a Get/Set/Free/Assign group manages the slot: Set retargets a handle that is already
 * allocated, Free releases it and zeroes the slot, and Assign gives the destination its own new
 * handle to the source's object. The remaining methods release or move native container storage
 * and allocate ushort character buffers by size.
 */
using std;
using System;
using Talretec.Type;
using Talretec.Memory;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Diagnostics;
using HslAppModule;

internal partial class Module1
{
/// <summary>
/// Binds to the Win32 InvalidateRect call. p0 is the window, p1 is the rectangle to mark for
/// repainting (null marks the whole client area), and p2 says whether the background is erased. It
/// returns nonzero on success.
/// </summary>
[DllImport("user32.dll", EntryPoint = "InvalidateRect", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[System.Security.SuppressUnmanagedCodeSecurityAttribute()]
internal static extern unsafe  int InvalidateRect(HWND__* p0,tagRECT* p1,int p2);
[SecuritySafeCritical]
internal static unsafe  IHslPresenterSiteCli GetPresenterSite(NativeValueD* n)
{
// Reads the first 32-bit word of n as a GCHandle value and returns its target cast to the
// presenter site interface. The slot must already hold a live handle, and a target of another type
// makes the cast throw InvalidCastException.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslPresenterSiteCli)GCHandle1.Target;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  NativeValueD* SetPresenterSite(NativeValueD* n,IHslPresenterSiteCli t)
{
// Changes the object of the existing handle in place rather than allocating a new handle, so every
// holder of this handle value sees t afterwards. Returning n lets calls be chained.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
GCHandle1.Target=t;
return n;
}
internal static unsafe  void ReleaseStringBuffer(std.StringRefBlock* n)
{
uint uint1;
// The buffer address sits four bytes into the block. Zero means no buffer is attached, so nothing
// is freed. The field itself is left as it was.
uint1=(uint)*(int*)((byte*)n+4);
if(uint1!=0)
FreeBufferMemory(uint1);
}
internal static unsafe  void ResetTypeBuffer(Talretec.Type.TypeSlot* n)
{
}
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe  void FreeViewScrollSiteHandle(NativeValueE* n)
{
// Freeing the handle lets its object be collected. Zeroing the slot afterwards keeps the old
// handle value from being read again and marks the slot as empty.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueE* AssignViewScrollSiteHandle(NativeValueE* n,NativeValueE* r)
{
// Allocates a second handle to the object behind r and stores it in n. Afterwards n and r own
// separate handles to the same object, and each needs its own Free call.
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
internal static unsafe  void NotifyRecordShowChangePage(HslRecordShowSiteProxy* n,int index)
{
HslRecordShowSiteProxy* pthis;
// The handle slot lies four bytes into the proxy, so that address is cast to the handle type. The
// site is fetched once for the null test and again for the call. With no managed site attached,
// the notification is dropped.
pthis=(HslRecordShowSiteProxy*)((byte*)n+4);
if(GetRecordShowSite((NativeValueF*)pthis)!=null)
GetRecordShowSite((NativeValueF*)pthis).OnChangePage(index);
}
internal static unsafe  void NotifyRecordShowUpdate(HslRecordShowSiteProxy* n)
{
HslRecordShowSiteProxy* pthis;
// Same offset-and-forward pattern as the page change, with no arguments.
pthis=(HslRecordShowSiteProxy*)((byte*)n+4);
if(GetRecordShowSite((NativeValueF*)pthis)!=null)
GetRecordShowSite((NativeValueF*)pthis).OnUpdate();
}
internal static unsafe  void NotifyRecordShowUpdateTime(HslRecordShowSiteProxy* n,uint pageTime,uint totalTime)
{
HslRecordShowSiteProxy* pthis;
pthis=(HslRecordShowSiteProxy*)((byte*)n+4);
if(GetRecordShowSite((NativeValueF*)pthis)!=null)
GetRecordShowSite((NativeValueF*)pthis).OnUpdateTime(pageTime,totalTime);
}
/// <summary>
/// size is 64-bit, so values beyond the 32-bit range reach the site unchanged; time is passed
/// through as is.
/// </summary>
internal static unsafe  void NotifyRecordShowCreateMovieInfo(HslRecordShowSiteProxy* n,long size,uint time)
{
HslRecordShowSiteProxy* pthis;
pthis=(HslRecordShowSiteProxy*)((byte*)n+4);
if(GetRecordShowSite((NativeValueF*)pthis)!=null)
GetRecordShowSite((NativeValueF*)pthis).OnUpdateCreateMovieInfo(size,time);
}
internal static unsafe  void NotifyRecordShowViewSize(HslRecordShowSiteProxy* n,float width,float height)
{
HslRecordShowSiteProxy* pthis;
pthis=(HslRecordShowSiteProxy*)((byte*)n+4);
if(GetRecordShowSite((NativeValueF*)pthis)!=null)
GetRecordShowSite((NativeValueF*)pthis).OnUpdateViewSize(width,height);
}
internal static unsafe  void NotifyRecordShowSaveQuality(HslRecordShowSiteProxy* n,uint quality)
{
HslRecordShowSiteProxy* pthis;
pthis=(HslRecordShowSiteProxy*)((byte*)n+4);
if(GetRecordShowSite((NativeValueF*)pthis)!=null)
GetRecordShowSite((NativeValueF*)pthis).OnUpdateSaveQuality(quality);
}
[SecuritySafeCritical]
internal static unsafe  IHslRecordShowSiteCli GetRecordShowSite(NativeValueF* n)
{
// Same handle-to-interface lookup as the presenter site, but for the record-show interface.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslRecordShowSiteCli)GCHandle1.Target;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  NativeValueF* SetRecordShowSite(NativeValueF* n,IHslRecordShowSiteCli t)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Retargets the existing record-show handle; no new handle is allocated.
GCHandle1.Target=t;
return n;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreeRecordShowSiteHandle(NativeValueF* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueF* AssignRecordShowSiteHandle(NativeValueF* n,NativeValueF* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// New handle to r's object, written into n, as with the other Assign methods.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
internal static unsafe  void NotifyRulerUpdate(CHslRulerUpdate* n,int style,int zoom,float start,float end,float zeroPoint,int dimen,double pageSize,int valueposi)
{
// Reads the handle directly at n plus four, without a local copy. All eight arguments are
// forwarded in order with no conversion.
if(GetRulerUpdateSite((NativeValueG*)((byte*)n+4))!=null)
GetRulerUpdateSite((NativeValueG*)((byte*)n+4)).UpdateRuler(style,zoom,start,end,zeroPoint,dimen,pageSize,valueposi);
}
/// <summary>
/// The U1 marshalling means the native caller passes isShow as a single byte, the same as isRevert
/// in NotifyRevertState.
/// </summary>
internal static unsafe  void NotifyRulerCursor(CHslRulerUpdate* n,int style,int pos,[MarshalAs(UnmanagedType.U1)] bool isShow)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateRulerCursor(style,pos,isShow);
}
internal static unsafe  void NotifyRulerPos(CHslRulerUpdate* n,int style,int pos)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateRulerPos(style,pos);
}
internal static unsafe  void NotifyRulerPosWithPageStart(CHslRulerUpdate* n,int style,int pos,int pageStart)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
// Same as NotifyRulerPos, but it selects the three-argument UpdateRulerPos overload that carries
// the page start.
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateRulerPos(style,pos,pageStart);
}
internal static unsafe  void NotifyRulerInvalidateRect(CHslRulerUpdate* n,int style,tagRECT* rect)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
{
// A null rect reaches the site as -1 for all four edges. Otherwise the four words are read in RECT
// order (left, top, right, bottom) from offsets 0, 4, 8 and 12.
if(null!=rect)
GetRulerUpdateSite((NativeValueG*)pthis).InvalidateRect(style,*(int*)rect,*(int*)((byte*)rect+4),*(int*)((byte*)rect+8),*(int*)((byte*)rect+12));
else
GetRulerUpdateSite((NativeValueG*)pthis).InvalidateRect(style,-1,-1,-1,-1);
}
}
internal static unsafe  void NotifyRulerUpdateWindow(CHslRulerUpdate* n,int style)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateWindow(style);
}
internal static unsafe  void NotifyTabSpaceEditStart(CHslRulerUpdate* n,int style,tagRECT* objectRect,int nTabCount,int nIndentCount,float nNormalTabSize)
{
// objectRect is read as a RECT without a null test, so callers must pass a valid rectangle. Its
// four edges come before the tab and indent counts in the forwarded call.
if(GetRulerUpdateSite((NativeValueG*)((byte*)n+4))!=null)
GetRulerUpdateSite((NativeValueG*)((byte*)n+4)).StartTabSpaceEdit(style,*(int*)objectRect,*(int*)((byte*)objectRect+4),*(int*)((byte*)objectRect+8),*(int*)((byte*)objectRect+12),nTabCount,nIndentCount,nNormalTabSize);
}
internal static unsafe  void NotifyTabSpaceEditEnd(CHslRulerUpdate* n,int style)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).EndTabSpaceEdit(style);
}
internal static unsafe  void NotifyIndentSpaceStep(CHslRulerUpdate* n,int style,int nUsedDepth)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).SetIndentSpaceStep(style,nUsedDepth);
}
internal static unsafe  void NotifyDefaultTabSize(CHslRulerUpdate* n,int style,float size)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).SetDefaultTabSize(style,size);
}
internal static unsafe  void NotifyUserTabStop(CHslRulerUpdate* n,int style,int nTabCount)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateUserTabStop(style,nTabCount);
}
internal static unsafe  void NotifyTabEditSpace(CHslRulerUpdate* n,int style,tagRECT* objectRect)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
// Unpacks objectRect the same way as NotifyTabSpaceEditStart, again with no null test, so a valid
// rectangle is required.
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateTabEditSpace(style,*(int*)objectRect,*(int*)((byte*)objectRect+4),*(int*)((byte*)objectRect+8),*(int*)((byte*)objectRect+12));
}
internal static unsafe  void NotifyCancelEditing(CHslRulerUpdate* n,int style)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).CancelEditing(style);
}
internal static unsafe  void NotifyRevertState(CHslRulerUpdate* n,int style,[MarshalAs(UnmanagedType.U1)] bool isRevert)
{
CHslRulerUpdate* pthis;
pthis=(CHslRulerUpdate*)((byte*)n+4);
if(GetRulerUpdateSite((NativeValueG*)pthis)!=null)
GetRulerUpdateSite((NativeValueG*)pthis).UpdateRevertState(style,isRevert);
}
[SecuritySafeCritical]
internal static unsafe  IHslRulerUpdateCli GetRulerUpdateSite(NativeValueG* n)
{
// Lookup for the ruler interface; every ruler notification above calls this twice per event.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslRulerUpdateCli)GCHandle1.Target;
}
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe  NativeValueG* SetRulerUpdateSite(NativeValueG* n,IHslRulerUpdateCli t)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Retargets the ruler handle in place and returns n.
GCHandle1.Target=t;
return n;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreeRulerUpdateHandle(NativeValueG* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Releases the ruler handle and zeroes the slot, so the slot reads as empty afterwards.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueG* AssignRulerUpdateHandle(NativeValueG* n,NativeValueG* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Gives n its own handle to r's ruler object; the two slots must then be freed separately.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreeShowControlSiteHandle(NativeValueH* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Same free-and-zero step for the show-control handle.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueH* AssignShowControlSiteHandle(NativeValueH* n,NativeValueH* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Duplicates the show-control handle into n as a new handle.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
internal static unsafe  void NotifyShowControlState(HslShowControlManagerSiteProxy* n,int state)
{
HslShowControlManagerSiteProxy* pthis;
pthis=(HslShowControlManagerSiteProxy*)((byte*)n+4);
// Forwards the state code as is; when no site is attached, nothing is sent.
if(GetShowControlSite((NativeValueH*)pthis)!=null)
GetShowControlSite((NativeValueH*)pthis).Notification(state);
}
internal static unsafe  void NotifyShowControlStatusChange(HslShowControlManagerSiteProxy* n,int state,int data)
{
HslShowControlManagerSiteProxy* pthis;
pthis=(HslShowControlManagerSiteProxy*)((byte*)n+4);
if(GetShowControlSite((NativeValueH*)pthis)!=null)
GetShowControlSite((NativeValueH*)pthis).StatusChangeNotification(state,data);
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe  bool IsShowControlRemoteConnected(HslShowControlManagerSiteProxy* n)
{
HslShowControlManagerSiteProxy* pthis;
pthis=(HslShowControlManagerSiteProxy*)((byte*)n+4);
// With no site attached the query answers false, so a missing managed object reads as not
// connected.
if(GetShowControlSite((NativeValueH*)pthis)!=null)
return GetShowControlSite((NativeValueH*)pthis).IsConnectRemoteService();
return false;
}
[SecuritySafeCritical]
internal static unsafe  IHslShowControlManagerSiteCli GetShowControlSite(NativeValueH* n)
{
// Lookup for the show-control interface.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslShowControlManagerSiteCli)GCHandle1.Target;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  NativeValueH* SetShowControlSite(NativeValueH* n,IHslShowControlManagerSiteCli t)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
GCHandle1.Target=t;
return n;
}
internal static unsafe  void ReleaseWideStringBuffer(std.NativeBuffer* n)
{
uint uint1;
// Same release rule as ReleaseStringBuffer: the address four bytes in is freed only when it is
// nonzero.
uint1=(uint)*(int*)((byte*)n+4);
if(uint1!=0)
FreeBufferMemory(uint1);
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreePreviewSiteHandle(NativeValueI* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Frees the preview handle and zeroes the slot.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueI* AssignPreviewSiteHandle(NativeValueI* n,NativeValueI* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Duplicates the preview handle into n as a separate handle.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
internal static unsafe  void NotifyPreviewVisible(HslShowPreviewSiteProxy* n,[MarshalAs(UnmanagedType.U1)] bool isShow)
{
HslShowPreviewSiteProxy* pthis;
pthis=(HslShowPreviewSiteProxy*)((byte*)n+4);
// Passes the visibility flag through to ShowView when a preview site exists.
if(GetPreviewSite((NativeValueI*)pthis)!=null)
GetPreviewSite((NativeValueI*)pthis).ShowView(isShow);
}
internal static unsafe  void NotifyPreviewFixed(HslShowPreviewSiteProxy* n,[MarshalAs(UnmanagedType.U1)] bool isFixed)
{
HslShowPreviewSiteProxy* pthis;
pthis=(HslShowPreviewSiteProxy*)((byte*)n+4);
if(GetPreviewSite((NativeValueI*)pthis)!=null)
GetPreviewSite((NativeValueI*)pthis).SetFixed(isFixed);
}
internal static unsafe  void NotifyPreviewSyncPage(HslShowPreviewSiteProxy* n,int pageIndex)
{
HslShowPreviewSiteProxy* pthis;
pthis=(HslShowPreviewSiteProxy*)((byte*)n+4);
if(GetPreviewSite((NativeValueI*)pthis)!=null)
GetPreviewSite((NativeValueI*)pthis).SyncPage(pageIndex);
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe  bool IsPreviewFrameShown(HslShowPreviewSiteProxy* n)
{
HslShowPreviewSiteProxy* pthis;
pthis=(HslShowPreviewSiteProxy*)((byte*)n+4);
// Returns false when no preview site is attached.
if(GetPreviewSite((NativeValueI*)pthis)!=null)
return GetPreviewSite((NativeValueI*)pthis).IsShowFrame();
return false;
}
internal static unsafe  void NotifyPreviewWindowPos(HslShowPreviewSiteProxy* n,int left,int top,int width,int height)
{
// Reads the handle straight from n plus four; the position and size are forwarded in the same
// order.
if(GetPreviewSite((NativeValueI*)((byte*)n+4))!=null)
GetPreviewSite((NativeValueI*)((byte*)n+4)).SetWindowPos(left,top,width,height);
}
[SecuritySafeCritical]
internal static unsafe  IHslShowPreviewSiteCli GetPreviewSite(NativeValueI* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslShowPreviewSiteCli)GCHandle1.Target;
}
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe  NativeValueI* SetPreviewSite(NativeValueI* n,IHslShowPreviewSiteCli t)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
GCHandle1.Target=t;
return n;
}
internal static unsafe  HWND__* CreateSmartTagWindow(CHslSmartTagCtrl* n,HWND__* hWndParent,tagRECT* rect,ushort* szWindowName,uint dwStyle,uint dwExStyle)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
// Forwards Create to the managed site, but the method returns null in every case, so no window
// handle reaches the caller whatever the site does.
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Create();
return null;
}
internal static unsafe  void DestroySmartTagWindow(CHslSmartTagCtrl* n)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Destroy();
}
internal static unsafe  void ResetSmartTag(CHslSmartTagCtrl* n)
{
}
internal static unsafe  void SetSmartTagData(CHslSmartTagCtrl* n,uint pasteOption,int isContainText,int isSupportImage)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
// The native ints become bools by comparing with zero, so any nonzero value, such as 2, counts as
// true. pasteOption is reinterpreted as an int, so values above int.MaxValue arrive negative.
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).SetData((int)pasteOption,0!=isContainText,0!=isSupportImage);
}
internal static unsafe  void ShowSmartTagRect(CHslSmartTagCtrl* n,int viewStyle,Talretec.Type.TypeInfoRecord* rect,int isRTLView)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
// Skips the first four bytes of rect and forwards the next four 32-bit words, at offsets 4, 8, 12
// and 16, as the area. isRTLView becomes a bool through a nonzero test.
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Show(viewStyle,*(int*)((byte*)rect+4),*(int*)((byte*)rect+8),*(int*)((byte*)rect+12),*(int*)((byte*)rect+16),0!=isRTLView);
}
internal static unsafe  void ShowSmartTagPage(CHslSmartTagCtrl* n,int viewStyle,int pageIndex,int isRTLView)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
// The page overload of Show passes a page index instead of an area.
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Show(viewStyle,pageIndex,0!=isRTLView);
}
internal static unsafe  void UpdateSmartTagRect(CHslSmartTagCtrl* n,int viewStyle,Talretec.Type.TypeInfoRecord* rect)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
// Reads the same four words as ShowSmartTagRect, without the direction flag.
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Update(viewStyle,*(int*)((byte*)rect+4),*(int*)((byte*)rect+8),*(int*)((byte*)rect+12),*(int*)((byte*)rect+16));
}
internal static unsafe  void UpdateSmartTagPage(CHslSmartTagCtrl* n,int viewStyle,int pageIndex)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Update(viewStyle,pageIndex);
}
internal static unsafe  void HideSmartTag(CHslSmartTagCtrl* n)
{
CHslSmartTagCtrl* pthis;
pthis=(CHslSmartTagCtrl*)((byte*)n+4);
if(GetSmartTagSite((NativeValueHolderB*)pthis)!=null)
GetSmartTagSite((NativeValueHolderB*)pthis).Hide();
}
internal static unsafe  void ClearSmartTag(CHslSmartTagCtrl* n)
{
}
[SecuritySafeCritical]
internal static unsafe  IHslSmartTagCtrlCli GetSmartTagSite(NativeValueHolderB* n)
{
// Lookup for the smart-tag interface, using the same first-word handle read.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslSmartTagCtrlCli)GCHandle1.Target;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  NativeValueHolderB* SetSmartTagSite(NativeValueHolderB* n,IHslSmartTagCtrlCli t)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Retargets the smart-tag handle without allocating a new one.
GCHandle1.Target=t;
return n;
}
internal static unsafe  void NotifyTooltipTracking(CHslTooltip* n,uint trackerType,int cursorPosX,int cursorPosY,int trackingLeft,int trackingTop,int trackingRight,int trackingBottom,float valueLeft,float valueTop,float valueRight,float valueBottom,float rotation)
{
}
internal static unsafe  void NotifyTooltipHovering(CHslTooltip* n,int cursorPosX,int cursorPosY,int hoveringLeft,int hoveringTop,int hoveringRight,int hoveringBottom,float valueLeft,float valueTop,float valueRight,float valueBottom,float shapeData)
{
}
internal static unsafe  void ReleaseStringNodes(std.StringNodeBlock* n)
{
ReleaseStringNodeList(n);
}
internal static unsafe  void ReleaseNodeStorage(std.NodeStorage* n)
{
// The first word of the storage holds the node pointer, which is passed to DeallocateNodes
// together with n reinterpreted as the allocator.
DeallocateNodes((std.NodeAllocator*)n,(std.NodePointer*)*(int*)n);
}
internal static unsafe  void DeallocateNodes(std.NodeAllocator* _Al,std.NodePointer* _Ptr)
{
void* _Tmp1;
_Tmp1=(void*)_Ptr;
// Frees one node as a 40-byte block.
delete(_Tmp1,40u);
}
internal static unsafe  uint GetMaxAllocationSize(std.AllocationLimit* n)
{
// Returns the same fixed limit whatever n points to.
return 0x7FFFFFFE;
}
internal static unsafe  ushort* AllocateWideBuffer(std.WideBufferBlock* n,uint _Count)
{
uint uint1;
void* _Block1;
// The byte size is twice the character count. A count above 0x7FFFFFFF would wrap when doubled, so
// the size is forced to 0xFFFFFFFF instead; for example, 0x80000000 doubles to 0 but becomes
// 0xFFFFFFFF.
uint1=_Count*2;
if(0x7FFFFFFF<_Count)
uint1=0xFFFFFFFF;
// Saturated requests and requests of 4096 bytes or more go to AllocateAligned, smaller nonzero
// ones use @new, and a count of zero returns null. For example, 3000 characters is 6000 bytes and
// takes the aligned path, while 10 characters is 20 bytes and uses @new.
if(0x7FFFFFFF<_Count||4096<=uint1)
_Block1=AllocateAligned(uint1);
else if(0!=uint1)
_Block1=@new(uint1);
else
_Block1=null;
return(ushort*)_Block1;
}
internal static unsafe  void ReleaseTreeHead(std.TreeHead* n)
{
FreeTreeHeadNode(n);
}
internal static unsafe  CTalretecStringW* GetVectorElementAt(std.VectorStorage* n,uint _Pos)
{
int int1;
// The first word is the start of the elements and the second is the end. Their difference shifted
// right by two gives the element count, since each element is four bytes.
int1=*(int*)n;
// A position at or past the count is reported as invalid. For example, a start of 0x1000 and an
// end of 0x1010 give 4 elements, so positions 0 to 3 pass and 4 is reported.
if((uint)(*(int*)((byte*)n+4)-int1>>2)<=_Pos)
ReportInvalidParameter();
// The element address is the start plus four bytes per position.
return(CTalretecStringW*)((int)(_Pos*4)+int1);
}
internal static unsafe  void ReleaseListHead(std.ListHead* n)
{
FreeListHeadNode((std.ListHeadNode*)n);
}
internal static unsafe  void FreeListHeadNode(std.ListHeadNode* n)
{
void* node;
// Deletes, as a 12-byte block, the node that the first word of n points to.
node=(void*)*(int*)n;
delete(node,12u);
}
internal static unsafe  void DestroyListNode(std.ListHead* n,std.ListNode* _Pnode)
{
// The string lives eight bytes into the 12-byte node. It is destroyed before the node memory is
// released, so its own storage is handled while the node is still valid.
DestroyNativeString((CTalretecStringW*)((byte*)_Pnode+8));
void* _Tmp1;
_Tmp1=(void*)_Pnode;
delete(_Tmp1,12u);
}
internal static unsafe  void DestroyStringRange(std.StringRange* _First,std.StringRange* _Last,std.StringAllocator* _Al)
{
std.StringRange* n;
n=_First;
// An empty range, where _First equals _Last, is skipped. Otherwise elements are 8 bytes apart with
// the string at offset 4, and the loop stops only on reaching _Last exactly, so _Last must lie a
// whole number of elements after _First.
if(_First!=_Last)
{
do{
DestroyNativeString((CTalretecStringW*)((byte*)n+4));
n=(std.StringRange*)((byte*)n+8);
}while(n!=_Last);
}
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreeItemHandle(NativeValueM* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Releases the item handle; the zero written next marks the slot as empty.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueM* AssignItemHandle(NativeValueM* n,NativeValueM* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// New handle to r's item object, stored in n; both slots then need their own Free.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreeCallbackHandle(NativeValueL* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Same free-and-zero step for the callback handle.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueL* AssignCallbackHandle(NativeValueL* n,NativeValueL* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Duplicates the callback handle into n.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
[DebuggerStepThrough]
[SecurityCritical]
internal static unsafe  void FreeEventHandle(NativeValueK* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Same free-and-zero step for the event handle.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueK* AssignEventHandle(NativeValueK* n,NativeValueK* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Duplicates the event handle into n.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe  void FreeHookHandle(NativeValueJ* n)
{
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Same free-and-zero step for the hook handle.
GCHandle1.Free();
*(int*)n=0;
}
[SpecialName]
internal static unsafe  NativeValueJ* AssignHookHandle(NativeValueJ* n,NativeValueJ* r)
{
IntPtr IntPtr1 = new IntPtr(*(int*)r);
IntPtr IntPtr2;
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
// Duplicates the hook handle into n.
IntPtr2=(IntPtr)GCHandle.Alloc(GCHandle1.Target);
*(int*)n=(int)IntPtr2.ToPointer();
return n;
}
internal static unsafe  void ReleaseMemoryBlock(Talretec.Memory.MemoryBlock* n)
{
FreeMemoryBlockStorage(n);
}
/// <summary>
/// Copies the three words of _Right into n and then zeroes them in _Right, so the buffer moves to n
/// and destroying _Right afterwards finds nothing to free.
/// </summary>
internal static unsafe  std.VectorBuffer* MoveVectorBuffer(std.VectorBuffer* n,std.VectorBuffer* _Right)
{
*(int*)n=*(int*)_Right;
*(int*)((byte*)n+4)=*(int*)((byte*)_Right+4);
*(int*)((byte*)n+8)=*(int*)((byte*)_Right+8);
*(int*)_Right=0;
*(int*)((byte*)_Right+4)=0;
*(int*)((byte*)_Right+8)=0;
return n;
}
internal static unsafe  void ResetStringTypeSlot(Talretec.Type.NativeRecordA* n)
{
}
internal static unsafe  int GetScrollbarStep(HslViewScrollSiteProxy* n,int bar)
{
// Reports a step of 1 for every bar, without consulting any site.
return 1;
}
internal static unsafe  void SetScrollbarEnabledState(HslViewScrollSiteProxy* n,int bar,int enable)
{
}
internal static unsafe  int IsScrollbarEnabled(HslViewScrollSiteProxy* n,int bar)
{
// Converts the site's bool into 1 or 0 for the native caller, and answers 0 when no site is
// attached.
HslViewScrollSiteProxy* pthis;
pthis=(HslViewScrollSiteProxy*)((byte*)n+4);
if(GetViewScrollSite((NativeValueE*)pthis)!=null)
return GetViewScrollSite((NativeValueE*)pthis).IsEnableScrollbar(bar)?1:0;
return 0;
}
internal static unsafe  void SetScrollbarVisibleState(HslViewScrollSiteProxy* n,int bar,int visible)
{
}
internal static unsafe  int IsScrollbarVisible(HslViewScrollSiteProxy* n,int bar)
{
HslViewScrollSiteProxy* pthis;
pthis=(HslViewScrollSiteProxy*)((byte*)n+4);
// Same 1-or-0 conversion as IsScrollbarEnabled, asking about visibility instead.
if(GetViewScrollSite((NativeValueE*)pthis)!=null)
return GetViewScrollSite((NativeValueE*)pthis).IsVisibleScrollbar(bar)?1:0;
return 0;
}
internal static unsafe  void SetScrollSize2(HslViewScrollSiteProxy* n,int totalX,int totalY,int pageX,int pageY)
{
// Forwards the total and page extents for both axes in the same order.
if(GetViewScrollSite((NativeValueE*)((byte*)n+4))!=null)
GetViewScrollSite((NativeValueE*)((byte*)n+4)).SetScrollSize(totalX,totalY,pageX,pageY);
}
internal static unsafe  void ResetScrollSize2(HslViewScrollSiteProxy* n,int totalX,int totalY,int pageX,int pageY)
{
// Same argument order as SetScrollSize2, but it calls the site's ResetScrollSize.
if(GetViewScrollSite((NativeValueE*)((byte*)n+4))!=null)
GetViewScrollSite((NativeValueE*)((byte*)n+4)).ResetScrollSize(totalX,totalY,pageX,pageY);
}
[SecuritySafeCritical]
internal static unsafe  IHslViewScrollSiteCli GetViewScrollSite(NativeValueE* n)
{
// Lookup for the view-scroll interface; the Free and Assign methods for this handle kind appear
// near the top.
IntPtr IntPtr1 = new IntPtr(*(int*)n);
GCHandle GCHandle1;
GCHandle1=(GCHandle)IntPtr1;
return (IHslViewScrollSiteCli)GCHandle1.Target;
}
}
