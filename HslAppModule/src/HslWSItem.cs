/*
 * Holds a native engine item pointer passed in at construction and returns it unchanged; it never
 * frees the item.
 */
using System.Runtime;

using AlbeNia;

namespace HslAppModule
{
	unsafe public class HslWSItem
	{
		IHslWSItem *m_EngineWSItem;
        public unsafe HslWSItem(IHslWSItem* pEngineWSItem)
        {
            m_EngineWSItem = pEngineWSItem;
        }

        public unsafe IHslWSItem*GetWSItem()
        {
            return m_EngineWSItem;
        }
	}
}
