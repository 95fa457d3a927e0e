internal partial class Module1 : HclEngine.HclNatives
{
    /// <summary>
    /// Converts the colour structure to a packed uint through ToUInt32 and passes it to the uint
    /// overload, so both overloads share the same decoding and sentinel handling.
    /// </summary>
    internal static unsafe void SetColor(HclAppModule.FrameUIObject *r, CTalretecColor *color)
    {
        SetColor(r, ToUInt32(color));
    }

    /// <summary>
    /// Applies a packed colour to the widget behind r when that widget is a ColorPicker or a
    /// ColorButton; other widget types are left untouched. The low byte is red, the next is green
    /// and the third is blue. The top byte is ignored because alpha is forced to 255. For example,
    /// 0x00563412 gives R=0x12, G=0x34, B=0x56.
    /// </summary>
    internal static unsafe void SetColor(HclAppModule.FrameUIObject *r, uint color)
    {
        // Each channel is masked with 255 after the shift, so the sign extension from shifting the
        // int cast never reaches the byte, and the fourth byte never reaches the colour.
        System.Windows.Media.Color newColor = new System.Windows.Media.Color() {A = (byte)255, R = (byte)((uint)((int)color & 255)), G = (byte)((uint)((int)color >> 8) & 255), B = (byte)((uint)((int)color >> 16) & 255)};
        // The widget's GC handle slot sits at byte offset 68 inside the FrameUIObject; every
        // FrameUIObject method in this class reads its widget from this same offset.
        WidgetHandle *wpfOjbR = (WidgetHandle *)((byte *)r + 68);
        // The as cast yields null when the resolved widget is not a ColorPicker, so this block
        // does nothing for other widget types.
        Talretec.Controls.Widgets.ColorPicker colorPicker = ResolveWidget(wpfOjbR) as Talretec.Controls.Widgets.ColorPicker;
        if (colorPicker != null)
        {
            // Two sentinel values clear the colour instead of setting one. The first is
            // 3238002687, which GetColor also returns when no colour is set; the second is
            // 4294967295, with every bit set. Any other value, including 0, becomes a solid
            // colour.
            if (color != 3238002687U && color != 4294967295U)
            {
                // The colour is stored with no scheme and no effect, so only the plain RGB value
                // reaches the widget.
                colorPicker.CurrentColor = new Talretec.Controls.Widgets.ColorInfo(newColor, (Talretec.Controls.Widgets.ColorScheme)null, (Talretec.Controls.Widgets.ColorEffect)null);
            }
            else
            {
                colorPicker.CurrentColor = null;
            }
        }

        // The widget is resolved again rather than reused, and the ColorButton branch repeats the
        // same sentinel rule as the picker branch.
        Talretec.Controls.Widgets.ColorButton colorButton = ResolveWidget(wpfOjbR) as Talretec.Controls.Widgets.ColorButton;
        if (colorButton != null)
        {
            if (color != 3238002687U && color != 4294967295U)
            {
                colorButton.ColorInfo = new Talretec.Controls.Widgets.ColorInfo(newColor, (Talretec.Controls.Widgets.ColorScheme)null, (Talretec.Controls.Widgets.ColorEffect)null);
            }
            else
            {
                colorButton.ColorInfo = null;
            }
        }
    }

    /// <summary>
    /// Reads the current colour from a ColorPicker or ColorButton widget, packs it into the layout
    /// SetColor accepts, and writes it into a colour structure stored inside r. The returned
    /// pointer points into r, so it is valid only while r is, and the next call on the same object
    /// overwrites it.
    /// </summary>
    internal static unsafe CTalretecColor *GetColor(HclAppModule.FrameUIObject *r)
    {
        // This stays null when the widget is neither type, which leads to the sentinel result
        // below.
        Talretec.Controls.Widgets.ColorInfo colorInfo = null;
        WidgetHandle *wpfOjbR = (WidgetHandle *)((byte *)r + 68);
        Talretec.Controls.Widgets.ColorPicker colorPicker = ResolveWidget(wpfOjbR) as Talretec.Controls.Widgets.ColorPicker;
        if (colorPicker != null)
        {
            colorInfo = colorPicker.CurrentColor;
        }

        // This check runs after the picker check, so a ColorButton's value replaces anything read
        // above.
        Talretec.Controls.Widgets.ColorButton colorButton = ResolveWidget(wpfOjbR) as Talretec.Controls.Widgets.ColorButton;
        if (colorButton != null)
        {
            colorInfo = colorButton.ColorInfo;
        }

        uint color;
        if (colorInfo != null)
        {
            System.Windows.Media.Color iArgb = colorInfo.Argb;
            // Packs red into the low byte, green into bits 8 to 15 and blue into bits 16 to 23;
            // the two shifts on blue add up to 16. Alpha is dropped. For R=0x12, G=0x34, B=0x56
            // the result is 0x563412, the same layout SetColor decodes.
            color = (uint)iArgb.R | ((uint)((uint)iArgb.G << 8) | (uint)((uint)iArgb.B << 8) << 8);
        }
        else
        {
            // When no colour is set, this returns the same sentinel that SetColor treats as clear,
            // so clearing a colour and then reading it round-trips.
            color = 3238002687U;
        }

        // Byte offset 92 inside r holds the output colour structure; SetRGB fills it in place
        // before the pointer is returned.
        HclAppModule.FrameUIObject *ptrResult = (HclAppModule.FrameUIObject *)((byte *)r + 92);
        SetRGB((CTalretecColor*)ptrResult, color);
        return (CTalretecColor *)ptrResult;
    }

    /// <summary>
    /// Always returns 0 without reading r or either pointer.
    /// </summary>
    internal static unsafe int ApplyColorScheme(HclAppModule.FrameUIObject *r, Talretec.Shape.ColorScheme *pCurrentColorScheme, Talretec.Shape.ColorMap *pCurrentColorMap)
    {
        return 0;
    }

    /// <summary>
    /// Returns null for every input, so callers never receive a scheme.
    /// </summary>
    internal static unsafe Talretec.Shape.ColorScheme *GetColorScheme(HclAppModule.FrameUIObject *r)
    {
        return null;
    }

    internal static unsafe Talretec.Shape.ColorMap *GetColorMap(HclAppModule.FrameUIObject *r)
    {
        return null;
    }

    /// <summary>
    /// Moves a Slider to nPos, widened to double, and returns 1 on success or 0 when the widget at
    /// offset 68 is not a Slider.
    /// </summary>
    internal static unsafe int SetSliderPosition(HclAppModule.FrameUIObject *r, int nPos)
    {
        Talretec.Controls.Widgets.Slider slider = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Controls.Widgets.Slider;
        if (slider != null)
        {
            slider.Cur = (double)nPos;
            return 1;
        }
        else
        {
            return 0;
        }
    }

    internal static unsafe int GetSliderStep(HclAppModule.FrameUIObject *r)
    {
        return 0;
    }

    /// <summary>
    /// Does nothing when the widget is not a Slider.
    /// </summary>
    internal static unsafe void SetSliderEnabled(HclAppModule.FrameUIObject *r, int bEnable)
    {
        Talretec.Controls.Widgets.Slider slider = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Controls.Widgets.Slider;
        if (slider != null)
        {
            // Only exactly 1 enables the slider; 0, 2 and -1 all disable it. SetComboEnabled
            // differs: there, any nonzero value enables.
            bool isEnabled = bEnable == 1 ? true : false;
            ((Talretec.Controls.Views.View)slider).IsEnabled = isEnabled;
        }
    }

    /// <summary>
    /// Returns 1 only for a Slider whose IsEnabled is true; a disabled Slider and a widget that is
    /// not a Slider both give 0.
    /// </summary>
    internal static unsafe int IsSliderEnabled(HclAppModule.FrameUIObject *r)
    {
        bool isEnabled = true;
        Talretec.Controls.Widgets.Slider slider = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Controls.Widgets.Slider;
        if (slider != null)
        {
            return ((Talretec.Controls.Views.View)slider).IsEnabled == isEnabled ? 1 : 0;
        }

        return 0;
    }

    internal static unsafe void SetTextValue(HclAppModule.FrameUIObject *r, ushort *szText)
    {
    }

    /// <summary>
    /// Returns null and writes nothing into szText, whatever size is.
    /// </summary>
    internal static unsafe ushort *GetTextValue(HclAppModule.FrameUIObject *r, ushort *szText, uint size)
    {
        return null;
    }

    internal static unsafe void SetCaption(HclAppModule.FrameUIObject *r, ushort *szText)
    {
    }

    internal static unsafe ushort *GetCaption(HclAppModule.FrameUIObject *r, ushort *szText, uint size)
    {
        return null;
    }

    /// <summary>
    /// Returns 1 for every object.
    /// </summary>
    internal static unsafe int IsAvailable(HclAppModule.FrameUIObject *r)
    {
        return 1;
    }

    /// <summary>
    /// Turns the 32-bit value stored at wpfOjbR into a GCHandle and returns the handle's target as
    /// a Widget. The slot must hold a live handle. A slot zeroed by one of the Free methods gives a
    /// zero handle, which the GCHandle conversion rejects. A target of another type makes the cast
    /// throw.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Widgets.Widget ResolveWidget(WidgetHandle *wpfOjbR)
    {
        // Only four bytes are read from the slot; that value is then widened to IntPtr.
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Widgets.Widget) hObj.Target;
    }

    /// <summary>
    /// Passes the 32-bit value from the slot to FreeObjFromPtr; this method leaves the slot's
    /// stored value as it is.
    /// </summary>
    internal static unsafe void FreeHandleHolder(msclr.interop.details.HandleHolder *wpfOjbR)
    {
        FreeObjFromPtr(*(int*)wpfOjbR);
    }

    internal static unsafe int GetComboFlags(HclAppModule.ComboPropImpl *r)
    {
        return 0;
    }

    /// <summary>
    /// Returns -1 for every input, without reading r.
    /// </summary>
    internal static unsafe int GetComboSelection(HclAppModule.ComboPropImpl *r)
    {
        return -1;
    }

    internal static unsafe int SetComboCursor(HclAppModule.ComboPropImpl *r, int A_0)
    {
        return -1;
    }

    internal static unsafe void ResetComboState(HclAppModule.ComboPropImpl *r)
    {
    }

    internal static unsafe int InsertComboItemRaw(HclAppModule.ComboPropImpl *r, int index, ushort *text, uint itemData, int image)
    {
        return 0;
    }

    internal static unsafe int FindComboItem(HclAppModule.ComboPropImpl *r, ushort *text)
    {
        return 0;
    }

    internal static unsafe int SelectComboItemData(HclAppModule.ComboPropImpl *r, uint itemData)
    {
        return 0;
    }

    internal static unsafe int GetComboItemText(HclAppModule.ComboPropImpl *r, int index, ushort *buffer, int size)
    {
        return -1;
    }

    internal static unsafe int SetComboItemText(HclAppModule.ComboPropImpl *r, int index, ushort *text)
    {
        return 0;
    }

    internal static unsafe uint GetComboItemFlags(HclAppModule.ComboPropImpl *r, int index)
    {
        return 0;
    }

    internal static unsafe int SetComboItemFlags(HclAppModule.ComboPropImpl *r, int index, uint flags)
    {
        return 0;
    }

    internal static unsafe int GetComboCount(HclAppModule.ComboPropImpl *r)
    {
        return 0;
    }

    /// <summary>
    /// The Combo's GC handle slot sits at byte offset 4 in a ComboComboPropImpl; every
    /// ComboComboPropImpl method below resolves its Combo from there.
    /// </summary>
    internal static unsafe int GetItemCount(HclAppModule.ComboComboPropImpl *r)
    {
        return ResolveCombo((ComboHandle *)((byte *)r + 4)).Count;
    }

    internal static unsafe int GetSelectedIndex(HclAppModule.ComboComboPropImpl *r)
    {
        return ResolveCombo((ComboHandle *)((byte *)r + 4)).SelectedIndex;
    }

    /// <summary>
    /// The return value is nSelect as passed, not a value read back from the Combo.
    /// </summary>
    internal static unsafe int SetSelectedIndex(HclAppModule.ComboComboPropImpl *r, int nSelect)
    {
        ResolveCombo((ComboHandle *)((byte *)r + 4)).SelectedIndex = nSelect;
        return nSelect;
    }

    internal static unsafe void ClearItems2(HclAppModule.ComboComboPropImpl *r)
    {
        ResolveCombo((ComboHandle *)((byte *)r + 4)).Clear();
    }

    /// <summary>
    /// Removes the item at nIndex, after casting the uint to int, and returns the item count after
    /// the removal. For example, removing one item from a five-item Combo returns 4.
    /// </summary>
    internal static unsafe int RemoveItemAt2(HclAppModule.ComboComboPropImpl *r, uint nIndex)
    {
        ComboHandle *wpfOjbR = (ComboHandle *)((byte *)r + 4);
        ResolveCombo(wpfOjbR).RemoveAt((int)nIndex);
        return ResolveCombo(wpfOjbR).Count;
    }

    /// <summary>
    /// Converts lpszString to a .NET string, looks it up, selects the match and returns its index;
    /// the first int argument is ignored.
    /// </summary>
    internal static unsafe int SelectItemByText(HclAppModule.ComboComboPropImpl *r, int __unnamed000, ushort *lpszString)
    {
        ComboHandle *wpfOjbR = (ComboHandle *)((byte *)r + 4);
        int index = ResolveCombo(wpfOjbR).GetItemIndex(AlbeNia.MarshalUtil.ToNetString(lpszString));
        // A negative index is returned unchanged and leaves the current selection as it was.
        if (index >= 0)
        {
            ResolveCombo(wpfOjbR).SelectedIndex = index;
        }

        return index;
    }

    /// <summary>
    /// Returns the data stored for item nIndex, narrowed to uint. An empty Combo gives 0 without
    /// calling GetItemData, so a result of 0 can mean either no items or stored data of 0.
    /// </summary>
    internal static unsafe uint GetItemData2(HclAppModule.ComboComboPropImpl *r, int nIndex)
    {
        ComboHandle *wpfOjbR = (ComboHandle *)((byte *)r + 4);
        if (ResolveCombo(wpfOjbR).Count == 0)
        {
            return 0;
        }

        return (uint) ResolveCombo(wpfOjbR).GetItemData(nIndex);
    }

    /// <summary>
    /// Returns nIndex as passed, not anything reported by the Combo.
    /// </summary>
    internal static unsafe int SetItemData2(HclAppModule.ComboComboPropImpl *r, int nIndex, uint dwItemData)
    {
        ResolveCombo((ComboHandle *)((byte *)r + 4)).SetItemData(nIndex, dwItemData);
        return nIndex;
    }

    /// <summary>
    /// Maps the Combo's IsDropDownOpen flag to 1 when it is open and 0 otherwise.
    /// </summary>
    internal static unsafe int IsDropDownOpen(HclAppModule.ComboComboPropImpl *r)
    {
        bool isOpen = true;
        return ResolveCombo((ComboHandle *)((byte *)r + 4)).IsDropDownOpen == isOpen ? 1 : 0;
    }

    /// <summary>
    /// The FontNameCombo handle slot is at byte offset 4 in a FontNameComboPropImpl, the same
    /// offset the other combo wrappers use.
    /// </summary>
    internal static unsafe int GetFontCount(HclAppModule.FontNameComboPropImpl *r)
    {
        return ResolveFontNameCombo((FontNameComboHandle *)((byte *)r + 4)).Count;
    }

    internal static unsafe int GetFontSelectedIndex(HclAppModule.FontNameComboPropImpl *r)
    {
        return ResolveFontNameCombo((FontNameComboHandle *)((byte *)r + 4)).SelectedIndex;
    }

    /// <summary>
    /// Returns -1 without reading the font combo.
    /// </summary>
    internal static unsafe int SetFontCursor(HclAppModule.FontNameComboPropImpl *r, int A_0)
    {
        return -1;
    }

    internal static unsafe void ResetFontState(HclAppModule.FontNameComboPropImpl *r)
    {
    }

    internal static unsafe int FindFontName(HclAppModule.FontNameComboPropImpl *r, ushort *name)
    {
        return 0;
    }

    internal static unsafe int SelectFontData(HclAppModule.FontNameComboPropImpl *r, uint data)
    {
        return 0;
    }

    internal static unsafe int SetFontName(HclAppModule.FontNameComboPropImpl *r, int index, ushort *name)
    {
        return 0;
    }

    /// <summary>
    /// Fetches the FontData at nIndex and returns its combined language index and font type as a
    /// uint; a null entry from GetAt gives 0.
    /// </summary>
    internal static unsafe uint GetFontLangAndType(HclAppModule.FontNameComboPropImpl *r, int nIndex)
    {
        Talretec.Office.Controls.Manager.FontData fontData = ResolveFontNameCombo((FontNameComboHandle *)((byte *)r + 4)).GetAt(nIndex);
        if (fontData != null)
        {
            return (uint) fontData.GetLangIndexAndFontType();
        }
        else
        {
            return 0;
        }
    }

    internal static unsafe int SetFontData(HclAppModule.FontNameComboPropImpl *r, int index, uint data)
    {
        return -1;
    }

    /// <summary>
    /// Applies the same 1/0 mapping as IsDropDownOpen to the font-name combo.
    /// </summary>
    internal static unsafe int IsFontDropDownOpen(HclAppModule.FontNameComboPropImpl *r)
    {
        bool isOpen = true;
        return ResolveFontNameCombo((FontNameComboHandle *)((byte *)r + 4)).IsDropDownOpen == isOpen ? 1 : 0;
    }

    /// <summary>
    /// The SpinCombo is reached through the slot at byte offset 4 of a SpinComboPropImpl. These
    /// methods mirror the ComboComboPropImpl ones but call ItemsCount, ClearItems and RemoveItemAt.
    /// </summary>
    internal static unsafe int GetSpinItemCount(HclAppModule.SpinComboPropImpl *r)
    {
        return ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).ItemsCount;
    }

    internal static unsafe int GetSpinSelectedIndex(HclAppModule.SpinComboPropImpl *r)
    {
        return ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).SelectedIndex;
    }

    /// <summary>
    /// As with SetSelectedIndex, the return value is nSelect as passed.
    /// </summary>
    internal static unsafe int SetSpinSelectedIndex(HclAppModule.SpinComboPropImpl *r, int nSelect)
    {
        ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).SelectedIndex = nSelect;
        return nSelect;
    }

    internal static unsafe void ClearSpinItems(HclAppModule.SpinComboPropImpl *r)
    {
        ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).ClearItems();
    }

    /// <summary>
    /// Returns the SpinCombo's item count after the removal, read through a second resolve of the
    /// same slot.
    /// </summary>
    internal static unsafe int RemoveSpinItemAt(HclAppModule.SpinComboPropImpl *r, uint nIndex)
    {
        SpinComboData *wpfOjbR = (SpinComboData *)((byte *)r + 4);
        ResolveSpinCombo(wpfOjbR).RemoveItemAt((int)nIndex);
        return ResolveSpinCombo(wpfOjbR).ItemsCount;
    }

    /// <summary>
    /// The first int argument is ignored. A negative index from GetItemIndex is returned without
    /// changing the selection.
    /// </summary>
    internal static unsafe int SelectSpinItemByText(HclAppModule.SpinComboPropImpl *r, int __unnamed000, ushort *lpszString)
    {
        SpinComboData *wpfOjbR = (SpinComboData *)((byte *)r + 4);
        int index = ResolveSpinCombo(wpfOjbR).GetItemIndex(AlbeNia.MarshalUtil.ToNetString(lpszString));
        if (index >= 0)
        {
            ResolveSpinCombo(wpfOjbR).SelectedIndex = index;
        }

        return index;
    }

    /// <summary>
    /// An empty SpinCombo yields 0 before GetItemData is reached, so 0 is returned both for no
    /// items and for stored data of 0.
    /// </summary>
    internal static unsafe uint GetSpinItemData(HclAppModule.SpinComboPropImpl *r, int nIndex)
    {
        SpinComboData *wpfOjbR = (SpinComboData *)((byte *)r + 4);
        if (ResolveSpinCombo(wpfOjbR).ItemsCount == 0)
        {
            return 0;
        }

        return (uint) ResolveSpinCombo(wpfOjbR).GetItemData(nIndex);
    }

    /// <summary>
    /// Returns nIndex as passed.
    /// </summary>
    internal static unsafe int SetSpinItemData(HclAppModule.SpinComboPropImpl *r, int nIndex, uint dwItemData)
    {
        ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).SetItemData(nIndex, dwItemData);
        return nIndex;
    }

    internal static unsafe int IsSpinDropDownOpen(HclAppModule.SpinComboPropImpl *r)
    {
        bool isOpen = true;
        return ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).IsDropDownOpen == isOpen ? 1 : 0;
    }

    /// <summary>
    /// Returns 0 for any index and height.
    /// </summary>
    internal static unsafe int SetItemHeight(HclAppModule.FrameUIObject* r, int nIndex, uint cyItemHeight)
    {
        // not implemented
        return 0;
    }

    internal static unsafe int GetItemHeight(HclAppModule.FrameUIObject *r, int nIndex)
    {
        return 0;
    }

    internal static unsafe int GetListCount(HclAppModule.FrameUIObject *r)
    {
        return 0;
    }

    internal static unsafe int GetListOwnerState(HclAppModule.FrameUIObject *r)
    {
        return 0;
    }

    /// <summary>
    /// Uses the same slot conversion as ResolveWidget but casts the target to SpinCombo; a zeroed
    /// slot fails at the conversion, and a target of another type fails at the cast.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Widgets.SpinCombo ResolveSpinCombo(SpinComboData *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Widgets.SpinCombo) hObj.Target;
    }

    /// <summary>
    /// Frees the GCHandle held in the slot and then zeroes the slot, so the slot no longer refers
    /// to the freed handle. A Resolve call on this slot afterwards meets a zero handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSpinComboHandle(SpinComboData *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        hObj.Free();
        (*(int*)wpfOjbR) = 0;
    }

    /// <summary>
    /// Resolves the slot to the string it holds; the cast throws if the target is not a string.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string ResolveString(StringHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (string) hObj.Target;
    }

    /// <summary>
    /// Frees the handle and then zeroes the slot, in the same order as FreeSpinComboHandle, for a
    /// string slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStringHandle(StringHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        hObj.Free();
        (*(int*)wpfOjbR) = 0;
    }

    /// <summary>
    /// Resolves the slot used by the FontNameComboPropImpl methods, casting the target to
    /// FontNameCombo.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Office.Controls.Widgets.FontNameCombo ResolveFontNameCombo(FontNameComboHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Office.Controls.Widgets.FontNameCombo) hObj.Target;
    }

    /// <summary>
    /// Frees the font-name combo handle and then zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeFontNameComboHandle(FontNameComboHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        hObj.Free();
        (*(int*)wpfOjbR) = 0;
    }

    /// <summary>
    /// Resolves a DataHandle slot to a Talretec.Controls.Data object, with the same conversion and
    /// failure cases as the other resolvers.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Data ResolveData(DataHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Data) hObj.Target;
    }

    /// <summary>
    /// Repeats ResolveData step for step, so both return the same object for the same slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Data ResolveDataAlt(DataHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Data) hObj.Target;
    }

    /// <summary>
    /// Frees the data handle and then zeroes its slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeDataHandle(DataHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        hObj.Free();
        (*(int*)wpfOjbR) = 0;
    }

    /// <summary>
    /// Every ComboComboPropImpl method calls this resolver. Each call rereads the slot, so repeated
    /// calls within one method see whatever handle is stored at that moment.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Widgets.Combo ResolveCombo(ComboHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Widgets.Combo) hObj.Target;
    }

    /// <summary>
    /// Frees the Combo handle and then zeroes its slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeComboHandle(ComboHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        hObj.Free();
        (*(int*)wpfOjbR) = 0;
    }

    /// <summary>
    /// Returns 255 for every object, the largest value one byte channel can hold in the packed
    /// layout SetColor uses.
    /// </summary>
    internal static unsafe uint GetMaxValueColor(HclAppModule.FrameUIObject *r)
    {
        return 255;
    }

    /// <summary>
    /// Returns the Slider's Value truncated by the uint cast; when the widget is not a Slider, the
    /// result is 100.
    /// </summary>
    internal static unsafe uint GetSliderValue(HclAppModule.FrameUIObject *r)
    {
        Talretec.Controls.Widgets.Slider slider = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Controls.Widgets.Slider;
        if (slider != null)
        {
            return (uint) slider.Value;
        }

        return 100;
    }

    /// <summary>
    /// Returns 0 for any r.
    /// </summary>
    internal static unsafe double GetSpinValue(HclAppModule.SpinPropImpl *r)
    {
        return 0;
    }

    internal static unsafe void SetSpinValue(HclAppModule.SpinPropImpl *r, double value)
    {
    }

    internal static unsafe void SetSpinRange(HclAppModule.SpinPropImpl *r, int A_0, int A_1, int A_2)
    {
    }

    internal static unsafe void SetSpinLimits(HclAppModule.SpinPropImpl *r, int A_0, int A_1)
    {
    }

    /// <summary>
    /// Leaves A_0 unwritten and returns 0.
    /// </summary>
    internal static unsafe int GetSpinCurrent(HclAppModule.SpinPropImpl *r, double* A_0)
    {
        return 0;
    }

    internal static unsafe double GetSpinAt(HclAppModule.SpinPropImpl *r, double A_0)
    {
        return 0;
    }

    internal static unsafe void SetSpinAccel(HclAppModule.SpinPropImpl *r, int accel)
    {
    }

    internal static unsafe int GetSpinAccel(HclAppModule.SpinPropImpl *r)
    {
        return 0;
    }

    internal static unsafe void SetSpinStep(HclAppModule.SpinPropImpl *r, int step)
    {
    }

    /// <summary>
    /// The Spin handle slot is at byte offset 4 of a SpinSpinPropImpl; the SpinSpinPropImpl methods
    /// below resolve their Spin from there.
    /// </summary>
    internal static unsafe double GetSpinBaseUnit(HclAppModule.SpinSpinPropImpl *r)
    {
        return ResolveSpin((SpinHandle *)((byte *)r + 4)).BaseUnit;
    }

    internal static unsafe void SetSpinBaseUnit(HclAppModule.SpinSpinPropImpl *r, double dpi)
    {
        ResolveSpin((SpinHandle *)((byte *)r + 4)).BaseUnit = dpi;
    }

    /// <summary>
    /// Sets Min and then Max on the same Spin, resolving the slot once for each assignment.
    /// </summary>
    internal static unsafe void SetSpinBounds(HclAppModule.SpinSpinPropImpl *r, int nLower, int nUpper)
    {
        SpinHandle *wpfOjbR = (SpinHandle *)((byte *)r + 4);
        ResolveSpin(wpfOjbR).Min = nLower;
        ResolveSpin(wpfOjbR).Max = nUpper;
    }

    /// <summary>
    /// Writes the Spin's Cur through value and returns 1 in every case, so value must point to
    /// writable memory.
    /// </summary>
    internal static unsafe int GetSpinPosition(HclAppModule.SpinSpinPropImpl *r, double* value)
    {
        *value = ResolveSpin((SpinHandle *)((byte *)r + 4)).Cur;
        return 1;
    }

    /// <summary>
    /// Stores nAccel in the Spin's Increase property.
    /// </summary>
    internal static unsafe void SetSpinIncrease(HclAppModule.SpinSpinPropImpl *r, int nAccel)
    {
        ResolveSpin((SpinHandle *)((byte *)r + 4)).Increase = nAccel;
    }

    /// <summary>
    /// These ComboSpinPropImpl methods mirror the SpinSpinPropImpl ones but act on the SpinCombo in
    /// the slot at byte offset 4.
    /// </summary>
    internal static unsafe double GetComboSpinBaseUnit(HclAppModule.ComboSpinPropImpl *r)
    {
        return ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).BaseUnit;
    }

    internal static unsafe void SetComboSpinBaseUnit(HclAppModule.ComboSpinPropImpl *r, double dpi)
    {
        ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).BaseUnit = dpi;
    }

    /// <summary>
    /// Sets Min and then Max, resolving the SpinCombo once for each assignment.
    /// </summary>
    internal static unsafe void SetComboSpinBounds(HclAppModule.ComboSpinPropImpl *r, int nLower, int nUpper)
    {
        SpinComboData *wpfOjbR = (SpinComboData *)((byte *)r + 4);
        ResolveSpinCombo(wpfOjbR).Min = nLower;
        ResolveSpinCombo(wpfOjbR).Max = nUpper;
    }

    /// <summary>
    /// Writes the SpinCombo's Cur through value and returns 1 in every case.
    /// </summary>
    internal static unsafe int GetComboSpinPosition(HclAppModule.ComboSpinPropImpl *r, double* value)
    {
        *value = ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).Cur;
        return 1;
    }

    internal static unsafe void SetComboSpinIncrease(HclAppModule.ComboSpinPropImpl *r, int nAccel)
    {
        ResolveSpinCombo((SpinComboData *)((byte *)r + 4)).Increase = nAccel;
    }

    internal static unsafe void SetDontCare(HclAppModule.FrameUIObject* r, int bDontcare)
    {
    }

    internal static unsafe void SetMarkText(HclAppModule.FrameUIObject *r, ushort *nMark)
    {
    }

    /// <summary>
    /// Marshalled as a one-byte bool; returns false for every object.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsMarked(HclAppModule.FrameUIObject *r)
    {
        return false;
    }

    internal static unsafe void SetOwnerFlag(HclAppModule.FrameUIObject *r, int flag)
    {
    }

    internal static unsafe int GetOwnerFlag(HclAppModule.FrameUIObject *r)
    {
        return 0;
    }

    internal static unsafe void SetOwnerState(HclAppModule.FrameUIObject *r, int state)
    {
    }

    /// <summary>
    /// GetText and GetTextAlt both return whatever wpf_GetTextInControl returns for r.
    /// </summary>
    internal static unsafe ushort *GetText(HclAppModule.FrameUIObject *r)
    {
        return wpf_GetTextInControl(r);
    }

    /// <summary>
    /// Passes szText to wpf_GetTextInControl2 and returns 1 whatever that call does.
    /// </summary>
    internal static unsafe int SetText2(HclAppModule.FrameUIObject *r, ushort *szText)
    {
        wpf_GetTextInControl2(r, szText);
        return 1;
    }

    internal static unsafe void SetRangeState(HclAppModule.FrameUIObject *r, int A_0, int A_1, int A_2)
    {
    }

    /// <summary>
    /// Resolves the slot used by the SpinSpinPropImpl methods, casting the target to Spin.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Widgets.Spin ResolveSpin(SpinHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Widgets.Spin) hObj.Target;
    }

    /// <summary>
    /// Frees the Spin handle and then zeroes its slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSpinHandle(SpinHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        hObj.Free();
        (*(int*)wpfOjbR) = 0;
    }

    /// <summary>
    /// Sets the List's selected index; does nothing when the widget is not a List.
    /// </summary>
    internal static unsafe void SetListSelectedIndex(HclAppModule.FrameUIObject *r, int index)
    {
        Talretec.Controls.Widgets.List xListBox = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Controls.Widgets.List;
        if (xListBox != null)
        {
            xListBox.SelectedIndex = index;
        }
    }

    /// <summary>
    /// Forwards bCheck to FrameUIObjectSetChecked unchanged.
    /// </summary>
    internal static unsafe void SetCheckState(HclAppModule.FrameUIObject *r, int bCheck)
    {
        FrameUIObjectSetChecked(r, bCheck);
        return;
    }

    /// <summary>
    /// Returns 1 when the widget's Visibility equals Show. It returns 0 otherwise, including when
    /// the handle's target is null. The null check uses ResolveWidget and the read uses
    /// ResolveWidgetAlt; both decode the slot the same way, so they see the same widget.
    /// </summary>
    internal static unsafe int IsVisibleState(HclAppModule.FrameUIObject *r)
    {
        WidgetHandle *wpfOjbR = (WidgetHandle *)((byte *)r + 68);
        if (!object.ReferenceEquals((ResolveWidget(wpfOjbR)), null))
        {
            // The cast to View throws if the widget is not a View.
            bool bVisible = ((Talretec.Controls.Views.View)ResolveWidgetAlt(wpfOjbR))
                .Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show
                 ? true : false;
            return bVisible ? 1 : 0;
        }

        return 0;
    }

    /// <summary>
    /// Returns 1 only when the widget implements ITalretecCheckable and IsChecked equals true;
    /// every other case gives 0.
    /// </summary>
    internal static unsafe int IsCheckedState(HclAppModule.FrameUIObject *r)
    {
        Talretec.Foundation.Interface.ITalretecCheckable xiCheckItem = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Foundation.Interface.ITalretecCheckable;
        if (xiCheckItem != null)
        {
            bool bChecked = xiCheckItem.IsChecked == true ? true : false;
            return bChecked ? 1 : 0;
        }

        return 0;
    }

    internal static unsafe ushort *GetTextAlt(HclAppModule.FrameUIObject *r)
    {
        return wpf_GetTextInControl(r);
    }

    /// <summary>
    /// Passes bEnable to FrameUIObjectSetEnabled unchanged, so that method decides how values other
    /// than 0 and 1 are treated.
    /// </summary>
    internal static unsafe void SetEnabledState(HclAppModule.FrameUIObject *r, int bEnable)
    {
        FrameUIObjectSetEnabled(r, bEnable);
        return;
    }

    /// <summary>
    /// Returns FrameUIObjectIsEnabled's result for r.
    /// </summary>
    internal static unsafe int GetStateAlt(HclAppModule.FrameUIObject *r)
    {
        return FrameUIObjectIsEnabled(r);
    }

    /// <summary>
    /// Forwards bVisible to wpf_Show unchanged.
    /// </summary>
    internal static unsafe void SetVisibleState(HclAppModule.FrameUIObject *r, int bVisible)
    {
        wpf_Show(r, bVisible);
        return;
    }

    /// <summary>
    /// Gives the same result as IsVisibleState.
    /// </summary>
    internal static unsafe int IsVisibleStateAlt(HclAppModule.FrameUIObject *r)
    {
        return IsVisibleState(r);
    }

    internal static unsafe void SetResourceId(HclAppModule.FrameUIObject *r, uint uResourceID)
    {
        // not implemented.
    }

    internal static unsafe uint GetResourceId(HclAppModule.FrameUIObject *r)
    {
        return 0;
    }

    /// <summary>
    /// Sets a Button's text colour through its MenuItemBase base; widgets that are not Buttons are
    /// skipped.
    /// </summary>
    internal static unsafe void SetButtonTextColor(HclAppModule.FrameUIObject *r, uint color)
    {
        Talretec.Controls.Widgets.Button button = ResolveWidget((WidgetHandle *)((byte *)r + 68)) as Talretec.Controls.Widgets.Button;
        if (button != null)
        {
            // Uses the same byte order as SetColor: the low byte is red, the second green and the
            // third blue, and FromRgb supplies full opacity. For 0x00563412 the colour is R=0x12,
            // G=0x34, B=0x56. The ushort cast keeps only the low 16 bits before the shift.
            System.Windows.Media.Color newColor = System.Windows.Media.Color.FromRgb((byte)color, (byte)((ushort)color >> 8), (byte)(color >> 16));
            ((Talretec.Controls.Widgets.MenuItemBase)button).SetTextColor(newColor);
        }
    }

    /// <summary>
    /// Decodes the slot exactly as ResolveWidget does.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Talretec.Controls.Widgets.Widget ResolveWidgetAlt(WidgetHandle *wpfOjbR)
    {
        System.IntPtr ptrWpfObj = (System.IntPtr) (*(int*)wpfOjbR);
        System.Runtime.InteropServices.GCHandle hObj = (System.Runtime.InteropServices.GCHandle) ptrWpfObj;
        return (Talretec.Controls.Widgets.Widget) hObj.Target;
    }

    /// <summary>
    /// An XFrameComboBox holds a pointer to its owning FrameUIObject at byte offset 4, and every
    /// method below reads that pointer and forwards the call. This one returns ExternalAddRef's
    /// result for the owner.
    /// </summary>
    internal static unsafe uint GetComboFlagsX(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return ExternalAddRef(*(HclAppModule.FrameUIObject **)((byte *)r + 4));
    }

    /// <summary>
    /// Returns ExternalRelease's result for the owner.
    /// </summary>
    internal static unsafe uint GetComboStateX(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return ExternalRelease(*(HclAppModule.FrameUIObject **)((byte *)r + 4));
    }

    /// <summary>
    /// Passes iid and ppvObj through to ExternalQueryInterface on the owner and narrows the result
    /// to int.
    /// </summary>
    internal static unsafe int QueryComboInterface(HclAppModule.FrameUIObject.XFrameComboBox *r, _GUID *iid, void **ppvObj)
    {
        return (int) (ExternalQueryInterface(*(HclAppModule.FrameUIObject **)((byte *)r + 4), iid, ppvObj));
    }

    /// <summary>
    /// Maps a1 to a byte and then to a bool, so any nonzero value enables and 0 disables. The
    /// widget is read from offset 68 of the owner, not of r.
    /// </summary>
    internal static unsafe void SetComboEnabled(HclAppModule.FrameUIObject.XFrameComboBox *r, int a1)
    {
        HclAppModule.FrameUIObject *owner = *(HclAppModule.FrameUIObject **)((byte *)r + 4);
        byte b;
        if (a1 == 0)
        {
            b = 0;
        }
        else
        {
            b = 1;
        }

        byte bIsEnabled = b;
        bool newEnabledValue = bIsEnabled != 0;
        ((Talretec.Controls.Views.View)ResolveWidgetAlt((WidgetHandle *)((byte *)owner + 68))).IsEnabled = newEnabledValue;
        return;
    }

    /// <summary>
    /// Forwards a1 to FrameUIObjectSetChecked on the owner.
    /// </summary>
    internal static unsafe void SetComboState(HclAppModule.FrameUIObject.XFrameComboBox *r, int a1)
    {
        FrameUIObjectSetChecked(*(HclAppModule.FrameUIObject **)((byte *)r + 4), a1);
        return;
    }

    /// <summary>
    /// Returns 0 for every object.
    /// </summary>
    internal static unsafe int GetComboZero(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return 0;
    }

    /// <summary>
    /// Returns FrameUIObjectIsEnabled's result for the owner.
    /// </summary>
    internal static unsafe int GetComboVisibility(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return FrameUIObjectIsEnabled(*(HclAppModule.FrameUIObject **)((byte *)r + 4));
    }

    /// <summary>
    /// Returns the owner's control text from wpf_GetTextInControl.
    /// </summary>
    internal static unsafe ushort *GetComboText(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return wpf_GetTextInControl(*(HclAppModule.FrameUIObject **)((byte *)r + 4));
    }

    /// <summary>
    /// Returns the owner's GetListItemCount result narrowed to int.
    /// </summary>
    internal static unsafe int GetComboCountX(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return (int) (GetListItemCount(*(HclAppModule.FrameUIObject **)((byte *)r + 4)));
    }

    /// <summary>
    /// Returns the owner's GetListCurSel result narrowed to int.
    /// </summary>
    internal static unsafe int GetComboIndexX(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        return (int) (GetListCurSel(*(HclAppModule.FrameUIObject **)((byte *)r + 4)));
    }

    /// <summary>
    /// Passes a1 to SetListCurSel on the owner and returns its result as an int.
    /// </summary>
    internal static unsafe int SetComboIndexX(HclAppModule.FrameUIObject.XFrameComboBox *r, int a1)
    {
        return (int) (SetListCurSel(*(HclAppModule.FrameUIObject **)((byte *)r + 4), a1));
    }

    /// <summary>
    /// Calls ResetListContent on the owner.
    /// </summary>
    internal static unsafe void ClearComboX(HclAppModule.FrameUIObject.XFrameComboBox *r)
    {
        ResetListContent(*(HclAppModule.FrameUIObject **)((byte *)r + 4));
        return;
    }

    /// <summary>
    /// Forwards a1 through a4 unchanged to InsertListString on the owner.
    /// </summary>
    internal static unsafe int InsertComboItemX(HclAppModule.FrameUIObject.XFrameComboBox *r, int a1, ushort *a2, uint a3, int a4)
    {
        return (int) (InsertListString(*(HclAppModule.FrameUIObject **)((byte *)r + 4), a1, a2, a3, a4));
    }

    /// <summary>
    /// Forwards a1 to AddListString on the owner and returns its result as an int.
    /// </summary>
    internal static unsafe int FindComboItemX(HclAppModule.FrameUIObject.XFrameComboBox *r, ushort *a1)
    {
        return (int) (AddListString(*(HclAppModule.FrameUIObject **)((byte *)r + 4), a1));
    }

    /// <summary>
    /// Forwards a1 to RemoveListString on the owner and returns its result as an int.
    /// </summary>
    internal static unsafe int SelectComboDataX(HclAppModule.FrameUIObject.XFrameComboBox *r, uint a1)
    {
        return (int) (RemoveListString(*(HclAppModule.FrameUIObject **)((byte *)r + 4), a1));
    }

    /// <summary>
    /// Forwards the index, the buffer and the buffer size to GetListString on the owner.
    /// </summary>
    internal static unsafe int GetComboItemTextX(HclAppModule.FrameUIObject.XFrameComboBox *r, int a1, ushort *a2, int a3)
    {
        return (int) (GetListString(*(HclAppModule.FrameUIObject **)((byte *)r + 4), a1, a2, a3));
    }
}
