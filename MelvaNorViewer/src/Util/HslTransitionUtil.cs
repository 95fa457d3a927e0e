/*
 * Turns transition and attribute IDs into display text by looking each ID up in a map from
 * HslTransitionDef. When the lookup succeeds, the found string is passed to the string manager. An
 * unknown ID never reaches the string manager, and the method returns what the lookup left in
 * desc.
 */
using System;
using System.Text;

using Hsl.Define;

namespace Hsl.Util
{
    public sealed class HslTransitionUtil
    {
        //전환효과 목록
        public static string GetExtTransitionTypeName(int index)
        {
            string desc = string.Empty;
            if (HslTransitionDef.transitionListMap.TryGetValue(index, out desc))
            {
                desc = HslApp.StringManager.GetString(desc, false);
            }
            return desc;
        }

        // 속성
        public static string GetAttributeName(Int32 transitionID, Int32 attributeID)
        {
            string desc = string.Empty;
            if (HslTransitionDef.attributeListMap.TryGetValue(attributeID, out desc))
            {
                desc = HslApp.StringManager.GetString(desc, false);
            }
            return desc;
        }
    }
}
