/*
 * Turns a data-bar gallery pick into a numeric action id and supplies an empty parameter set (id
 * 0) for every pick. OnGetGroupIndex maps "IDC_Gradient" to group 0 and "IDC_Solid" to group 1.
 * OnGetActionId then uses that group number to choose which of two six-entry id tables the item
 * index is looked up in. Unknown strings, groups or indices give -1.
 */
using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Format
{
    class ConditionFormatDatabarActor : HclSelectEditableActor
    {
        public enum List
        {
            GradientFill,
            SolidFill
        };
        /// <summary>
        /// Values restart at zero for the second group: DataBar_7 is set to 0, so DataBar_1 and
        /// DataBar_7 both equal 0, and DataBar_6 and DataBar_12 both equal 5. Only the group index
        /// tells them apart.
        /// </summary>
        public enum Type
        {
            DataBar_1,
            DataBar_2,
            DataBar_3,
            DataBar_4,
            DataBar_5,
            DataBar_6,

            DataBar_7 = 0,
            DataBar_8,
            DataBar_9,
            DataBar_10,
            DataBar_11,
            DataBar_12
        };

        protected override int OnGetGroupIndex(string id)
        {
            if(id == null)
                return -1;

            switch (id)
            {
                case "IDC_Gradient":
                    return (int)List.GradientFill;
                case "IDC_Solid":
                    return (int)List.SolidFill;
                default:
                    return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            return new TalretecParameterSet(0);
        }

        //각 DataBar 타입의 ActionId
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // The group is tested first because both groups use indices 0 to 5. For example,
            // groupIndex 0 with itemIndex 2 gives 54574, while groupIndex 1 with itemIndex 2 gives
            // 54619.
            if(groupIndex == (int)List.GradientFill)
            {
                switch (itemIndex)
                {
                    case (int)Type.DataBar_1:
                        return 54572;
                    case (int)Type.DataBar_2:
                        return 54573;
                    case (int)Type.DataBar_3:
                        return 54574;
                    case (int)Type.DataBar_4:
                        return 54575;
                    case (int)Type.DataBar_5:
                        return 54576;
                    case (int)Type.DataBar_6:
                        return 54577;
                    default:
                        return -1;
                }
            }
            else if (groupIndex == (int)List.SolidFill)
            {
                switch (itemIndex)
                {
                    case (int)Type.DataBar_7:
                        return 54617;
                    case (int)Type.DataBar_8:
                        return 54618;
                    case (int)Type.DataBar_9:
                        return 54619;
                    case (int)Type.DataBar_10:
                        return 54620;
                    case (int)Type.DataBar_11:
                        return 54621;
                    case (int)Type.DataBar_12:
                        return 54622;
                }
            }

            // Reached for any other group, or for a solid-fill index outside 0 to 5, since that
            // switch has no default.
            return -1;
        }
    }
}
