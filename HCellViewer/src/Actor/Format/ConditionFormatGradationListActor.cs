/*
 * Maps an index in one flat list of twelve gradation choices to an action id, with an empty
 * parameter set (id 0) for every choice. The group index is never read, so the same item index
 * gives the same id whatever group the caller passes.
 */
using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Format
{
    class ConditionFormatGradationListActor : HclSelectEditableActor
    {
        public enum Type
        {
            Gradation_1,
            Gradation_2,
            Gradation_3,
            Gradation_4,
            Gradation_5,
            Gradation_6,
            Gradation_7,
            Gradation_8,
            Gradation_9,
            Gradation_10,
            Gradation_11,
            Gradation_12
        };

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            return new TalretecParameterSet(0);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // Indices 0 to 11 map in order to 54579 through 54590; for example, itemIndex 4
            // (Gradation_5) gives 54583.
            switch (itemIndex)
            {
                case (int)Type.Gradation_1:
                    return 54579;
                case (int)Type.Gradation_2:
                    return 54580;
                case (int)Type.Gradation_3:
                    return 54581;
                case (int)Type.Gradation_4:
                    return 54582;
                case (int)Type.Gradation_5:
                    return 54583;
                case (int)Type.Gradation_6:
                    return 54584;
                case (int)Type.Gradation_7:
                    return 54585;
                case (int)Type.Gradation_8:
                    return 54586;
                case (int)Type.Gradation_9:
                    return 54587;
                case (int)Type.Gradation_10:
                    return 54588;
                case (int)Type.Gradation_11:
                    return 54589;
                case (int)Type.Gradation_12:
                    return 54590;
            }

            // Any index outside 0 to 11, including -1, ends here.
            return -1;
        }
    }
}
