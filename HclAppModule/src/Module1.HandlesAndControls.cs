/*
 * Connects native frame UI objects to managed widgets through GCHandles kept as raw 32-bit values.
 * The Copy functions give the target slot its own handle to the source's object, and the Free
 * functions release a slot's handle and zero it. The FrameUIObject functions read the widget
 * handle stored 68 bytes into the object and set or read its enabled, checked, visible and text
 * state, and the Combo item list. UIHelper.ApplyState stores that handle, calls these functions,
 * and then releases it with FreeObjFromPtr.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using HclAppModule;
using AlbeNia;

internal partial class Module1
{
    /// <summary>
    /// Allocates a new handle to the same object rather than copying the raw value, so source and
    /// target each own a handle and each must be freed on its own.
    /// </summary>
    [SpecialName]
    internal unsafe static NativeCopyHandle* CopySiteHandle(NativeCopyHandle* target, NativeCopyHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    /// <summary>
    /// Zeroing after the free marks the slot empty, which is the value FreeObjFromPtr skips.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void FreeSiteHandle(NativeCopyHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Works like CopySiteHandle: the copy gets its own handle to the source's object.
    /// </summary>
    [SpecialName]
    internal unsafe static NativeListHandle* CopyViewHandle(NativeListHandle* target, NativeListHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void FreeViewHandle(NativeListHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Works like CopySiteHandle: the copy gets its own handle to the source's object.
    /// </summary>
    [SpecialName]
    internal unsafe static WidgetHandle* CopyWidgetHandle(WidgetHandle* target, WidgetHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void FreeWidgetHandle(WidgetHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Frees the GCHandle whose raw value the slot held.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static void FreeObjFromPtr(int handle)
    {
        // A zero slot holds no handle, so there is nothing to free.
        if (handle != 0)
            ((GCHandle)new IntPtr(handle)).Free();
    }

    /// <summary>
    /// The string's buffer is its first field: copying duplicates the text.
    /// </summary>
    internal unsafe static void CopyWideString(CTalretecStringW* target, CTalretecStringW* source)
    {
        ckm(target, source);
    }

    internal unsafe static void ReleaseWideString(CTalretecStringW* text)
    {
        cmg(text);
    }

    /// <summary>
    /// The text of the object's widget, as a wide string the module keeps.
    /// </summary>
    internal unsafe static ushort* wpf_GetTextInControl(HclAppModule.FrameUIObject* r)
    {
        // The widget comes from the handle stored at offset 68, the slot UIHelper.ApplyState
        // fills.
        object widget = ResolveWidget((WidgetHandle*)((byte*)r + 68));
        string text = null;
        if (widget is Talretec.Controls.Widgets.Combo combo)
            text = combo.Text;
        else if (widget is Talretec.Controls.Widgets.Edit edit)
            text = edit.Text;
        else if (widget is Talretec.Controls.Widgets.SpinCombo spinCombo)
            text = spinCombo.Text;
        // A widget that is not a Combo, Edit or SpinCombo, or one with null text, yields the empty
        // string.
        return Str(text ?? String.Empty);
    }

    internal unsafe static void wpf_GetTextInControl2(HclAppModule.FrameUIObject* r, ushort* szText)
    {
        object widget = ResolveWidget((WidgetHandle*)((byte*)r + 68));
        // A null result from the conversion is set as an empty string instead.
        string text = MarshalUtil.ToNetString(szText) ?? String.Empty;
        // Widgets of any other type are left unchanged.
        if (widget is Talretec.Controls.Widgets.Combo combo)
            combo.Text = text;
        else if (widget is Talretec.Controls.Widgets.Edit edit)
            edit.Text = text;
        else if (widget is Talretec.Controls.Widgets.SpinCombo spinCombo)
            spinCombo.Text = text;
    }

    internal unsafe static void FrameUIObjectSetChecked(HclAppModule.FrameUIObject* r, int bCheck)
    {
        Talretec.Foundation.Interface.ITalretecCheckable checkable = ResolveWidget((WidgetHandle*)((byte*)r + 68)) as Talretec.Foundation.Interface.ITalretecCheckable;
        // Widgets that do not implement ITalretecCheckable keep their state; any nonzero bCheck
        // means checked.
        if (checkable != null)
            checkable.IsChecked = bCheck != 0;
    }

    internal unsafe static void FrameUIObjectSetEnabled(HclAppModule.FrameUIObject* r, int bEnable)
    {
        Talretec.Controls.Widgets.Widget widget = ResolveWidget((WidgetHandle*)((byte*)r + 68));
        if (widget != null)
            ((Talretec.Controls.Views.View)widget).IsEnabled = bEnable != 0;
    }

    internal unsafe static int FrameUIObjectIsEnabled(HclAppModule.FrameUIObject* r)
    {
        Talretec.Controls.Widgets.Widget widget = ResolveWidget((WidgetHandle*)((byte*)r + 68));
        // Answers 1 only when a widget was resolved and is enabled; a missing widget counts as
        // disabled.
        return widget != null && ((Talretec.Controls.Views.View)widget).IsEnabled ? 1 : 0;
    }

    internal unsafe static void wpf_Show(HclAppModule.FrameUIObject* r, int bVisible)
    {
        Talretec.Controls.Widgets.Widget widget = ResolveWidget((WidgetHandle*)((byte*)r + 68));
        // Any nonzero bVisible shows the widget; zero hides it.
        if (widget != null)
            ((Talretec.Controls.Views.View)widget).Visibility = bVisible != 0 ? Talretec.Foundation.Interface.AttrType.Visibility.Show : Talretec.Foundation.Interface.AttrType.Visibility.Hide;
    }

    // The list functions of a frame combo box drive the object's Combo widget.
    internal unsafe static Talretec.Controls.Widgets.Combo ResolveListCombo(HclAppModule.FrameUIObject* r)
    {
        return ResolveWidget((WidgetHandle*)((byte*)r + 68)) as Talretec.Controls.Widgets.Combo;
    }

    internal unsafe static int GetListItemCount(HclAppModule.FrameUIObject* r)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        // A widget that is not a Combo reports no items.
        return combo != null ? combo.Count : 0;
    }

    internal unsafe static int GetListCurSel(HclAppModule.FrameUIObject* r)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        // -1 means either no Combo or no selection.
        return combo != null ? combo.SelectedIndex : -1;
    }

    internal unsafe static int SetListCurSel(HclAppModule.FrameUIObject* r, int index)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        // An index at or past Count returns -1 and leaves the selection unchanged.
        if (combo == null || index >= combo.Count)
            return -1;
        combo.SelectedIndex = index;
        // On success the index that was set is returned as the result.
        return index;
    }

    internal unsafe static void ResetListContent(HclAppModule.FrameUIObject* r)
    {
        ResolveListCombo(r)?.Clear();
    }

    /// <summary>
    /// Inserts the text at the index (-1 appends) with its item data; returns the new index.
    /// </summary>
    internal unsafe static int InsertListString(HclAppModule.FrameUIObject* r, int index, ushort* text, uint itemData, int image)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        if (combo == null)
            return -1;
        // An out-of-range index appends. With Count 3, an index of -1 or 7 becomes 3, while 1
        // inserts ahead of the old item 1.
        if (index < 0 || index > combo.Count)
            index = combo.Count;
        combo.Insert(index, new Talretec.Controls.Data(MarshalUtil.ToNetString(text), null, itemData));
        // Returns the position the item actually took, which differs from the argument when it was
        // clamped.
        return index;
    }

    internal unsafe static int AddListString(HclAppModule.FrameUIObject* r, ushort* text)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        if (combo == null)
            return -1;
        combo.Add(new Talretec.Controls.Data(MarshalUtil.ToNetString(text)));
        // Add appends, so the new item is the last one.
        return combo.Count - 1;
    }

    /// <summary>
    /// Removes the item at the index; returns the count left, or -1.
    /// </summary>
    internal unsafe static int RemoveListString(HclAppModule.FrameUIObject* r, uint index)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        // With Count 2, index 2 or higher returns -1 and nothing is removed.
        if (combo == null || index >= (uint)combo.Count)
            return -1;
        combo.RemoveAt((int)index);
        // With Count 3, removing index 0 returns 2.
        return combo.Count;
    }

    /// <summary>
    /// Copies the item's text into the buffer (at most size characters with the terminator);
    /// returns its length, or -1.
    /// </summary>
    internal unsafe static int GetListString(HclAppModule.FrameUIObject* r, int index, ushort* buffer, int size)
    {
        Talretec.Controls.Widgets.Combo combo = ResolveListCombo(r);
        if (combo == null || index < 0 || index >= combo.Count)
            return -1;
        string text = combo.GetItemAt(index).Caption ?? String.Empty;
        // Copies at most size - 1 characters so the terminator fits. With size 4 and "Arial",
        // three characters are copied and "Ari" is returned as length 3.
        int length = Math.Min(text.Length, Math.Max(size - 1, 0));
        for (int i = 0; i < length; i++)
            buffer[i] = text[i];
        // With size 0 the buffer has no room even for the terminator, so nothing is written and 0
        // is returned.
        if (size > 0)
            buffer[length] = 0;
        // Returns the copied length, which is less than the caption's length when the buffer is
        // too small.
        return length;
    }
}
