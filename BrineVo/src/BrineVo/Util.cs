using System.Windows;

namespace BrineVo
{
    public class Util
    {
        /// <summary>
        /// A native RECT (left, top, right, bottom) as a Rect (left, top, width, height).
        /// </summary>
        public static Rect ConvertCShapRect(tagRECT rect)
        {
            return new Rect(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
        }
    }
}
