// Stand-in for the UI image manager of the native spreadsheet engine (HclEngine) behind
// HclAppModule.UIImageManager: the engine draws the pictures of owner-drawn gallery items.
// The stand-in draws nothing (no bitmap); it keeps the size each item was last asked for, so a
// change of size asks for a redraw, and the captions it was given.
using System;
using HclEngine;
using TalretecOfficeUtil;

public unsafe struct HclUIImageManager
{
    public int state;
    Values S => NativeState.ByIndex<Values>(state);
    static string Key(int ctrlId, int groupIndex, int itemIndex) => ctrlId + ":" + groupIndex + ":" + itemIndex;

    public HBITMAP__* GetDrawItem(int ctrlId, int groupIndex, int itemIndex, int width, int height, int hashCode)
    {
        S?.Set("Size:" + Key(ctrlId, groupIndex, itemIndex), width + "x" + height);
        return null;
    }
    public bool IsResetOwnerDraw(int ctrlId, int groupIndex, int itemIndex, int width, int height) =>
        S != null && S.Get("Size:" + Key(ctrlId, groupIndex, itemIndex), "") != width + "x" + height;
    public ushort* GetOwnerDrawItemCaption(int ctrlId, int groupIndex, int itemIndex) =>
        HclNatives.Str(S?.Get("Caption:" + Key(ctrlId, groupIndex, itemIndex), (string)null));
}
