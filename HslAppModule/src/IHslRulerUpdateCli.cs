/*
 * Declares the updates a native view pushes to its rulers; every member takes an int style first,
 * which selects the ruler it applies to. Positions and rectangles arrive as ints, while start,
 * end, zero point and tab sizes are floats and pageSize is a double.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The ruler updates of a native view, for the horizontal or vertical ruler given by style.
    /// </summary>
    public interface IHslRulerUpdateCli
    {
        void UpdateRuler(int style, int zoom, float start, float end, float zeroPoint, int dimen, double pageSize, int valueposi);
        void UpdateRulerCursor(int style, int pos, [MarshalAs(UnmanagedType.U1)] bool isShow);
        void UpdateRulerPos(int style, int pos);
        /// <summary>
        /// This overload of UpdateRulerPos also passes the page's start position.
        /// </summary>
        void UpdateRulerPos(int style, int pos, int pageStart);
        void InvalidateRect(int style, int left, int top, int right, int bottom);
        void UpdateWindow(int style);
        void StartTabSpaceEdit(int style, int left, int top, int right, int bottom, int nTabCount, int nIndentCount, float nNormalTabSize);
        void EndTabSpaceEdit(int style);
        void SetIndentSpaceStep(int style, int nUsedDepth);
        void SetDefaultTabSize(int style, float size);
        void UpdateUserTabStop(int style, int nTabCount);
        void UpdateTabEditSpace(int style, int left, int top, int right, int bottom);
        void CancelEditing(int style);
        void UpdateRevertState(int style, [MarshalAs(UnmanagedType.U1)] bool isRevert);
    }
}
