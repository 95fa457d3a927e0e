/*
 * Maps WPF scroll bar events to HCBSCROLLCOMMAND codes, building the lookup table on the first
 * call and reusing it afterwards.
 */
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace Hword.Util
{
    /// <summary>
    /// Scroll 관련 유틸 클래스
    /// </summary>
	public static class HwordScrollUtil
	{
        /// <summary>
        /// Static and filled lazily, so every caller shares one table.
        /// </summary>
        static Dictionary<ScrollEventType, int> commandMap;

        /// <summary>
        /// ScrollEventType을 서버로 보낼 커맨드로 변환
        /// </summary>
        /// <param name="eventType"></param>
        /// <returns></returns>
        public static int ConvertScrollCommandType(ScrollEventType eventType)
        {
            // ScrollEventType.Last has no entry, so it returns -1 like any other unmapped value.
            int command = -1;
            if (commandMap == null)
            {
                commandMap = new Dictionary<ScrollEventType, int>();
                commandMap.Add(ScrollEventType.EndScroll, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_ENDSCROLL);
                commandMap.Add(ScrollEventType.First, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_TOP);
                commandMap.Add(ScrollEventType.LargeDecrement, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_PAGEUP);
                commandMap.Add(ScrollEventType.LargeIncrement, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_PAGEDOWN);
                commandMap.Add(ScrollEventType.SmallDecrement, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_LINEUP);
                commandMap.Add(ScrollEventType.SmallIncrement, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_LINEDOWN);
                commandMap.Add(ScrollEventType.ThumbPosition, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_THUMBPOSITION);
                commandMap.Add(ScrollEventType.ThumbTrack, (int)HwordDefine.HCBSCROLLCOMMAND.SCROLL_THUMBTRACK);
            }

            // TryGetValue sets command to 0 on a miss, so the explicit -1 is what callers see for
            // an unmapped event.
            if (!commandMap.TryGetValue(eventType, out command))
            {
                return -1;
            }

            return command;
        }
    }    
}
