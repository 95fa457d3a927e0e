using System.Runtime.CompilerServices;
using HclEngineWrapper;
using BrineVo;

namespace HclAppModule
{
    // A static class, so that callers with only `using HclAppModule;` reach SheetTabItem.ViewPos.
    public static class SheetTabItem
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
}
