/*
 * Turns an icon-set gallery pick into a numeric action id, with an empty parameter set (id 0) for
 * every pick. OnGetGroupIndex maps four string ids to groups 0 to 3. OnGetActionId uses that group
 * to choose one of four id tables, holding seven, five, three and five entries, and then looks up
 * the item index in it. Unknown strings, groups or indices give -1.
 */
using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Format
{
    class ConditionFormatIconSetsActor : HclSelectEditableActor
    {
        public enum List
        {
            Arrow,
            Shape,
            Others,
            Recommandation
        }

        /// <summary>
        /// Values restart at zero at Icon_8, Icon_13 and Icon_16, so each group's items are
        /// numbered from 0 within that group; Icon_1, Icon_8, Icon_13 and Icon_16 all equal 0.
        /// </summary>
        public enum Type
        {
            Icon_1,
            Icon_2,
            Icon_3,
            Icon_4,
            Icon_5,
            Icon_6,
            Icon_7,

            Icon_8 = 0,
            Icon_9,
            Icon_10,
            Icon_11,
            Icon_12,

            Icon_13 = 0,
            Icon_14,
            Icon_15,

            Icon_16 = 0,
            Icon_17,
            Icon_18,
            Icon_19,
            Icon_20
        };

        protected override int OnGetGroupIndex(string id)
        {
            // A null id is rejected before the switch and gives the same -1 as an unrecognised
            // one.
            if (id == null)
                return -1;

            switch (id)
            {
                case "IDC_Arrow":
                    return (int)List.Arrow;
                case "IDC_Shape":
                    return (int)List.Shape;
                case "IDC_Others":
                    return (int)List.Others;
                case "IDC_Recommandation":
                    return (int)List.Recommandation;
                default:
                    return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            return new TalretecParameterSet(0);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // Because indices overlap across groups, the group decides the table. For example,
            // groupIndex 2 with itemIndex 1 matches Icon_14 and gives 54605, while groupIndex 0
            // with itemIndex 1 gives 54593.
            if(groupIndex == (int)List.Arrow)
            {
                switch (itemIndex)
                {
                    case (int)Type.Icon_1:
                        return 54592;
                    case (int)Type.Icon_2:
                        return 54593;
                    case (int)Type.Icon_3:
                        return 54594;
                    case (int)Type.Icon_4:
                        return 54595;
                    case (int)Type.Icon_5:
                        return 54596;
                    case (int)Type.Icon_6:
                        return 54597;
                    case (int)Type.Icon_7:
                        return 54598;
                    default:
                        return -1;
                }
            }
            else if(groupIndex == (int)List.Shape)
            {
                switch (itemIndex)
                {
                    case (int)Type.Icon_8:
                        return 54599;
                    case (int)Type.Icon_9:
                        return 54600;
                    case (int)Type.Icon_10:
                        return 54601;
                    case (int)Type.Icon_11:
                        return 54602;
                    case (int)Type.Icon_12:
                        return 54603;
                    default:
                        return -1;
                }
            }
            else if(groupIndex == (int)List.Others)
            {
                switch (itemIndex)
                {
                    case (int)Type.Icon_13:
                        return 54604;
                    case (int)Type.Icon_14:
                        return 54605;
                    case (int)Type.Icon_15:
                        return 54606;
                    default:
                        return -1;
                }
            }
            else if(groupIndex == (int)List.Recommandation)
            {
                // This last table has no default, so an index outside 0 to 4 falls through to the
                // final return.
                switch (itemIndex)
                {
                    case (int)Type.Icon_16:
                        return 54607;
                    case (int)Type.Icon_17:
                        return 54608;
                    case (int)Type.Icon_18:
                        return 54609;
                    case (int)Type.Icon_19:
                        return 54610;
                    case (int)Type.Icon_20:
                        return 54611;
                }
            }

            // Also reached when groupIndex is not one of the four List values.
            return -1;
        }
    }
}
