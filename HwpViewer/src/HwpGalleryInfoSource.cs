/*
 * Data holders for gallery setup. GallaryInfo links an action ID and an action-set ID to named
 * GroupItem entries and a set of option bits. Each GroupItem keeps an ordered list of DataItem
 * entries. Each DataItem holds an action ID and a double-action ID that defaults to -1.
 */
using System;
using System.Collections.Generic;

namespace Hwp
{
	class DataItem
	{
		public int ActId { get; set; }
		public int DblActId { get; set; }

		public DataItem(int actId, int dblActId = -1)
		{
			ActId   = actId;
			DblActId = dblActId;
		}
	}

	class GroupItem
	{
		private List<DataItem> items;
		public int Index { get; set; }

		public GroupItem(int index)
		{
			items = new List<DataItem>();
			Index = index;
		}
		public void Add(int actId, int dblActId = -1)
		{
			items.Add(new DataItem(actId, dblActId));
		}

		public DataItem GetDataItem(int itemIndex)
		{
			return items[itemIndex];
		}

		/// <summary>
		/// Returns the position of the first item with this ActId, or -1 if none matches; positions
		/// follow the order of Add.
		/// </summary>
		public int Find(int actId)
		{
			int index = -1;

			foreach (DataItem item in items)
			{
				index++;
				if (item.ActId == actId)
				{
					return index;
				}
			}

			return -1;
		}
	}

	class GallaryInfo
	{
		/// <summary>
		/// These option bits combine with OR into Option.
		/// </summary>
		public const int _OPT_RECENTITEM    = 0x01; // 최근 사용한 항목을 리스트에 추가(사용자가 직접 추가)
		public const int _OPT_UPDATEITEM    = 0x02; // 최근 사용한 항목인지 ActionID를 받아와 리스트에 직접 그림
		public const int _OPT_ACT_POPUPDLG  = 0x04; // ActionDataflag에 dialog popup이 있을 시 그림
		public const int _OPT_MULTISEL      = 0x08; // 항목 다중 선택 여부

        public int LinkActId {get; set; }
        public int LinkActSetId { get; set; }
        public Dictionary<string, GroupItem> GroupItems { get; set; }
        public int Option { get; set; }

        public GallaryInfo(int linkActId, int linkActSetId, Dictionary<string, GroupItem> groupItems, int option)
        {
            LinkActId = linkActId;
            LinkActSetId = linkActSetId;
            GroupItems = groupItems;
            Option = option;
        }


    }
}
