/*
 * Builds, once, a fixed table that maps each gallery id to a linked action id, a linked action-set
 * id, an option value and a set of named groups, each group holding action ids with an optional
 * second id. The private constructor fills the table through AddId, the group sets are built by
 * the Init methods through AddItem, and the single instance is reached only through Instance. The
 * public getters look a gallery up through GetGallaryInfo and fall back to a fixed default of 0 or
 * -1 when the id is not in the table. A group can be addressed by name or by the index AddItem
 * gives it when it is first created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Hwp
{
    class HwpGallaryManager
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance and returned from then on.
        /// </summary>
        static HwpGallaryManager s_Instance;
        /// <summary>
        /// Gallery id to its settings. It is filled only in the constructor and never changed after
        /// that, so every getter reads the same data.
        /// </summary>
        Dictionary<int, GallaryInfo> gallaryInfos;

        /// <summary>
        /// The constructor is private, so this property is the only way to reach the table.
        /// </summary>
        public static HwpGallaryManager Instance
        {
            get
            {
                if (null == s_Instance) s_Instance = new HwpGallaryManager();
                return s_Instance;
            }
        }

        /// <summary>
        /// Registers every gallery. Each gallery id may appear only once, because AddId uses
        /// Dictionary.Add, which throws ArgumentException on a repeated key and would make Instance
        /// fail. Linked ids and group names may be shared by several galleries, as 53829 and 53854
        /// both use IDC_OuterShadow.
        /// </summary>
        HwpGallaryManager()
        {
            gallaryInfos = new Dictionary<int, GallaryInfo>();

            AddId(53819, 0, 517, this.InitInsertShapeList(), 0);
            AddId(35651, 35648, 562, this.InitInsertEquationList(), 0);

            AddId(53901, 0, 0, this.InitGroupItems("IDC_FormatStyle"), 0);
            // This is the only gallery registered with a non-zero option. GetOption returns 4 for
            // it and 0 for every other id, whether registered or not.
            AddId(54084, 35664, 574, this.InitGroupItems("IDC_InsertTextArt"), 4);
            AddId(54082, 35746, 518, this.InitGroupItems("IDC_TextArtStyle"), 0);

            AddId(34287, 34272, 521, this.InitGroupItems("IDC_ParaNumber"), 0);
            AddId(34288, 34272, 521, this.InitBulletList(), 0);
            AddId(34289, 34272, 521, this.InitGroupItems("IDC_ImageBullet"), 0);
            AddId(34941, 34897, 512, this.InitGroupItems("IDC_MemoStyle"), 0);
            AddId(34290, 34273, 512, this.InitGroupItems("IDC_MultiLevel"), 0);
            AddId(53720, 0, 0, this.InitGroupItems("IDC_TextArtShape"), 0);
            AddId(53823, 35746, 518, this.InitGroupItems("IDC_PictureBorderStyle"), 0);
            AddId(53829, 35746, 518, this.InitGroupItems("IDC_OuterShadow"), 0);
            AddId(53854, 35746, 518, this.InitGroupItems("IDC_OuterShadow"), 0);
            AddId(53855, 35746, 518, this.InitGroupItems("IDC_InnerShadow"), 0);
            AddId(53856, 35746, 518, this.InitGroupItems("IDC_PerspectiveShadow"), 0);
            AddId(53830, 35746, 518, this.InitGroupItems("IDC_PictureReflection"), 0);
            AddId(53831, 35746, 518, this.InitGroupItems("IDC_PictureGlow"), 0);
            AddId(53832, 35746, 518, this.InitGroupItems("IDC_PictureSoftEdge"), 0);
            AddId(53824, 35746, 518, this.InitPictureBrightnessList(), 0);
            AddId(53825, 35746, 518, this.InitPictureContrastList(), 0);
            AddId(53826, 35746, 518, this.InitGroupItems("IDC_PictureMargin"), 0);
            AddId(36486, 0, 0, this.InitGroupItems("IDC_PictureRecolor"), 0);
            AddId(53875, 35746, 518, this.InitShapeShadingList(), 0);
            AddId(53827, 35746, 518, this.InitGroupItems("IDC_ShapeOuterMargin"), 0);
            AddId(53870, 54272, 518, this.InitGroupItems("IDC_ShapeObjectShadow"), 0);
            AddId(53828, 35746, 518, this.InitGroupItems("IDC_TextBoxMargin"), 0);
            AddId(54098, 35527, 555, this.InitShapeShadingList(), 0);
            AddId(54097, 35628, 518, this.InitTableMarginList(), 0);

            AddId(53904, 34340, 512, this.InitGroupItems("IDC_PageMargin"), 0);
            AddId(54087, 35536, 576, this.InitTableStyleList(), 0);

            AddId(35913, 35904, 527, this.InitGroupItems("IDC_FooterNomalList"), 0);
            AddId(35924, 35904, 527, this.InitGroupItems("IDC_HeaderNormalList"), 0);
            AddId(35925, 35904, 527, this.InitGroupItems("IDC_HeaderMarginPageNumList"), 0);
        }


        /// <summary>
        /// option defaults to 0, which is also what GetOption returns for an unknown gallery, so
        /// GetOption alone cannot tell the two cases apart.
        /// </summary>
        void AddId(int gallaryId, int linkActId, int linkActSetId, Dictionary<string, GroupItem> groupItems, int option = 0)
        {
            gallaryInfos.Add(gallaryId, new GallaryInfo(linkActId, linkActSetId, groupItems, option));
        }

        /// <summary>
        /// Appends one item to the named group and creates the group on first use. A null
        /// dictionary is ignored. dblActId defaults to -1 when a caller passes only one id.
        /// </summary>
        void AddItem(Dictionary<string, GroupItem> groupItems, string groupId, int actId, int dblActId = -1)
        {
            if (null == groupItems) return;

            // A repeated groupId adds to the existing group instead of creating a second one, so
            // all calls with the same name build one list in call order.
            if (false == groupItems.TryGetValue(groupId, out GroupItem groupItem))
            {
                // The new group's index is the number of groups already present, so groups are
                // numbered 0, 1, 2 in the order their names first appear. In InitInsertShapeList,
                // IDC_HwpShape gets index 0 and IDC_HwpLineShape gets index 1.
                groupItem = new GroupItem(groupItems.Count);
                groupItems.Add(groupId, groupItem);
            }

            groupItem.Add(actId, dblActId);
        }

        /// <summary>
        /// Builds two groups of nine items each. Every item carries both ids, so GetSubItemValue
        /// returns a real second id for these items instead of -1.
        /// </summary>
        private Dictionary<string, GroupItem> InitInsertShapeList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_HwpShape", 34753, 35846);
            this.AddItem(groupItems, "IDC_HwpShape", 34741, 35830);
            this.AddItem(groupItems, "IDC_HwpShape", 35713, 35735);
            this.AddItem(groupItems, "IDC_HwpShape", 35714, 35736);
            this.AddItem(groupItems, "IDC_HwpShape", 35712, 35734);
            this.AddItem(groupItems, "IDC_HwpShape", 35715, 35737);
            this.AddItem(groupItems, "IDC_HwpShape", 35716, 35738);
            this.AddItem(groupItems, "IDC_HwpShape", 35718, 35739);
            this.AddItem(groupItems, "IDC_HwpShape", 35719, 35740);


            this.AddItem(groupItems, "IDC_HwpLineShape", 35185, 35200);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35186, 35201);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35187, 35202);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35188, 35203);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35189, 35204);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35190, 35205);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35191, 35206);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35192, 35207);
            this.AddItem(groupItems, "IDC_HwpLineShape", 35193, 35208);

            return groupItems;
        }

        /// <summary>
        /// Builds five groups, each holding a single item whose id is 0 and whose second id is the
        /// default -1.
        /// </summary>
        private Dictionary<string, GroupItem> InitInsertEquationList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_EquationBase", 0);
            this.AddItem(groupItems, "IDC_EquationExponents", 0);
            this.AddItem(groupItems, "IDC_EquationGeometric", 0);
            this.AddItem(groupItems, "IDC_EquationMisc", 0);
            this.AddItem(groupItems, "IDC_EquationMacro", 0);

            return groupItems;
        }

        /// <summary>
        /// IDC_Light gets index 0 and IDC_Dark gets index 1, and each holds one item with id 0.
        /// </summary>
        private Dictionary<string, GroupItem> InitPictureBrightnessList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_Light", 0);
            this.AddItem(groupItems, "IDC_Dark", 0);

            return groupItems;
        }

        private Dictionary<string, GroupItem> InitPictureContrastList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_High", 0);
            this.AddItem(groupItems, "IDC_Low", 0);

            return groupItems;
        }

        private Dictionary<string, GroupItem> InitShapeShadingList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_Increase", 0);
            this.AddItem(groupItems, "IDC_Reduce", 0);

            return groupItems;
        }

        private Dictionary<string, GroupItem> InitTableMarginList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_TableMargin", 0);
            this.AddItem(groupItems, "IDC_CellMargin", 0);

            return groupItems;
        }

        /// <summary>
        /// IDC_Dark is also a group name in InitPictureBrightnessList. Names only need to be unique
        /// within one dictionary, and each Init call returns a new dictionary.
        /// </summary>
        private Dictionary<string, GroupItem> InitTableStyleList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_General", 0);
            this.AddItem(groupItems, "IDC_Basic", 0);
            this.AddItem(groupItems, "IDC_Bright", 0);
            this.AddItem(groupItems, "IDC_Normal", 0);
            this.AddItem(groupItems, "IDC_Dark", 0);

            return groupItems;
        }

        private Dictionary<string, GroupItem> InitBulletList()
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, "IDC_Bullet", 0);
            this.AddItem(groupItems, "IDC_CheckBullet", 0);

            return groupItems;
        }

        /// <summary>
        /// Used for galleries that have a single group: it creates one group named groupId at index
        /// 0 holding one item with id 0. Repeated calls with the same name, as for IDC_OuterShadow,
        /// still return separate dictionaries.
        /// </summary>
        private Dictionary<string, GroupItem> InitGroupItems(string groupId)
        {
            Dictionary<string, GroupItem> groupItems = new Dictionary<string, GroupItem>();

            this.AddItem(groupItems, groupId, 0);

            return groupItems;
        }

        /// <summary>
        /// Returns the index the group received in AddItem. It returns -1 when either the gallery
        /// or the group name is unknown.
        /// </summary>
        public int GetGroupIndex(int gallaryId, string groupId)
        {
            int retIdx = -1;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                if (gallaryInfo.GroupItems.TryGetValue(groupId, out GroupItem groupItem))
                    retIdx = groupItem.Index;
            }
            return retIdx;
        }

        /// <summary>
        /// 0 has two meanings here: it is returned for an unknown gallery and it is also the stored
        /// value for galleries registered with no linked action, such as 53819.
        /// </summary>
        public int GetLinkedActionId(int gallaryId)
        {
            int retActId = 0;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                retActId = gallaryInfo.LinkActId;
            }
            return retActId;
        }

        /// <summary>
        /// Returns 0 for an unknown id, which is the same value stored for galleries registered
        /// with no action set, such as 53901.
        /// </summary>
        public int GetLinkedActionSetId(int gallaryId)
        {
            int retActSetId = 0;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                retActSetId = gallaryInfo.LinkActSetId;
            }
            return retActSetId;
        }

        public int GetOption(int gallaryId)
        {
            int retOpt = 0;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                retOpt = gallaryInfo.Option;
            }
            return retOpt;
        }

        /// <summary>
        /// Counts groups, not items, and returns 0 for an unknown gallery. For 53819 the result is
        /// 2.
        /// </summary>
        public int GetGroupCount(int gallaryId)
        {
            int retCount = 0;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                retCount = gallaryInfo.GroupItems.Count;
            }
            return retCount;
        }

        /// <summary>
        /// Finds the group by its stored Index rather than by its position in the dictionary, then
        /// asks that group for the action id of the item at itemIndex. Returns -1 when the gallery
        /// is unknown or no group has that index. The result for an itemIndex outside the group
        /// depends on GetDataItem.
        /// </summary>
        public int GetItemValue(int gallaryId, int groupIndex, int itemIndex)
        {
            int retVal = -1;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                foreach (KeyValuePair<string, GroupItem> pair in gallaryInfo.GroupItems)
                {
                    if (pair.Value.Index == groupIndex)
                    {
                        // Stopping at the first match is enough, because indices within one
                        // dictionary are distinct: each one comes from the dictionary's Count when
                        // the group was created.
                        retVal = pair.Value.GetDataItem(itemIndex).ActId;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Does the same lookup as GetItemValue but returns the item's second id. A result of -1
        /// can mean an unknown gallery or group, or an item added without a second id, because
        /// AddItem stores -1 in that case.
        /// </summary>
        public int GetSubItemValue(int gallaryId, int groupIndex, int itemIndex)
        {
            int retVal = -1;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                foreach (KeyValuePair<string, GroupItem> pair in gallaryInfo.GroupItems)
                {
                    if (pair.Value.Index == groupIndex)
                    {
                        retVal = pair.Value.GetDataItem(itemIndex).DblActId;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reverse lookup from an action id to the group and item that hold it. groupIndex is
        /// counted up once for each group visited, starting from the value the caller passes in, so
        /// a caller passing -1 gets the zero-based position of the matching group in enumeration
        /// order. itemIndex comes from the group's Find.
        /// </summary>
        public bool GetItemIndex(int gallaryId, int itemValue, ref int groupIndex, ref int itemIndex)
        {
            bool ret = false;
            if (GetGallaryInfo(gallaryId, out GallaryInfo gallaryInfo))
            {
                foreach (KeyValuePair<string, GroupItem> pair in gallaryInfo.GroupItems)
                {
                    // The increment comes before the search, so when a match is found groupIndex
                    // already counts the matching group.
                    groupIndex += 1;
                    itemIndex = pair.Value.Find(itemValue);
                    // Find reports a miss as -1. The first group with a match wins.
                    if (itemIndex != -1)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            // On failure both outputs are reset to -1, which discards the partial count built up
            // in the loop, so callers always see one not-found value.
            if (false == ret)
            {
                groupIndex = -1;
                itemIndex = -1;
            }
            return ret;
        }

        /// <summary>
        /// Every getter goes through this lookup. On a miss, gallaryInfo is null and false is
        /// returned, so callers use gallaryInfo only after a true result.
        /// </summary>
        bool GetGallaryInfo(int gallaryId, out GallaryInfo gallaryInfo)
        {
            if (false == gallaryInfos.TryGetValue(gallaryId, out gallaryInfo)) return false;
            return true;
        }
    }

}
