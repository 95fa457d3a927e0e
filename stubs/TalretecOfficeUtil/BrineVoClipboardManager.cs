// Stand-in for the office clipboard of the office utility engine (TalretecOfficeUtil) behind
// BrineVo.ClipboardManagerProxy: the list of items the engine collected and the one opened for the
// next paste. The engine adds items on copy and cut.
using System.Collections.Generic;

namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        public static readonly List<string> s_ClipboardItems = new List<string>();
        public static int s_OpenClipboardItem = -1;

        public static void ClipboardManagerAddItem(string text) => s_ClipboardItems.Add(text);
        public static int ClipboardManagerGetItemCount() => s_ClipboardItems.Count;

        public static bool ClipboardManagerOpenItem(int index)
        {
            if (index < 0 || index >= s_ClipboardItems.Count) return false;
            s_OpenClipboardItem = index;
            return true;
        }

        public static void ClipboardManagerDeleteAllItems()
        {
            s_ClipboardItems.Clear();
            s_OpenClipboardItem = -1;
        }
    }
}
