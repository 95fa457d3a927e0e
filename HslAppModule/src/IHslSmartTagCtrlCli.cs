/*
 * Declares the paste-options tag that a native view drives. Create and Destroy bracket its life,
 * and SetData gives the paste option and content flags. Show and Update each place the tag either
 * by a rectangle of four edge ints or by a page index.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The paste-options smart tag that the native view shows beside pasted content.
    /// </summary>
    public interface IHslSmartTagCtrlCli
    {
        void Create();
        void Destroy();
        void SetData(int pasteOption, [MarshalAs(UnmanagedType.U1)] bool isContainText, [MarshalAs(UnmanagedType.U1)] bool isSupportImage);
        void Show(int viewStyle, int left, int top, int right, int bottom, [MarshalAs(UnmanagedType.U1)] bool isRTLView);
        void Show(int viewStyle, int pageIndex, [MarshalAs(UnmanagedType.U1)] bool isRTLView);
        void Update(int viewStyle, int left, int top, int right, int bottom);
        void Update(int viewStyle, int pageIndex);
        void Hide();
    }
}
