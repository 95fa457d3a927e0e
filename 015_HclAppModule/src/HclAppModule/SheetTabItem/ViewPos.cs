using System.Runtime.CompilerServices;
using HclEngineWrapper;
using BrineVo;

namespace HclAppModule.SheetTabItem
{
    /// <summary>
    /// Values follow declaration order, LeftTop being zero and default.
    /// </summary>
    public enum ViewPos
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
    }
}
