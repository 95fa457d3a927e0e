using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    /// <summary>
    /// Mirror of ParaHorizontalActor: the roles of VertAlign and TextAlign swap with the text
    /// direction.
    /// </summary>
    internal class ParaVerticalComboActor : HclSelectEditableActor
    {
        /// <summary>
        /// RunEventArgs 로 실행. [사용]
        /// </summary>
        protected override bool OnRun (RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
                return false;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            TalretecParameterSet paramSet = uiHelper.GetObjectsFormatSet();
            if (paramSet == null)
                return false;

            int chartForm = -1;
            if (paramSet.ItemExist(Define.ParameterIDs.Format.TextDirection))
                chartForm = paramSet.GetInt(Define.ParameterIDs.Format.TextDirection);

            ITalretecSelectEditable editable = args.Sender as ITalretecSelectEditable;
            int value = 0;
            int value2 = 0;
            // Horizontal text gets three vertical-alignment choices; vertical text gets the
            // six-entry TextAlign mapping.
            if (chartForm == (int)Define.HclDef.TextDirection.TEXTDIR_HORZ)
            {
                switch (editable.SelectedIndex)
                {
                    case 0: value2 = 0x01; break;
                    case 1: value2 = 0x02; break;
                    case 2: value2 = 0x03; break;
                    default:
                        // Unknown index aborts before anything is written to the set.
                        return false;
                }
                paramSet.SetUInt(Define.ParameterIDs.Format.VertAlign, 4, value2);
            }
            else if (chartForm == (int)Define.HclDef.TextDirection.TEXTDIR_VERT || chartForm == (int)Define.HclDef.TextDirection.TEXTDIR_VERT_MOJI)
            {
                switch (editable.SelectedIndex)
                {
                    case 0: value = 0x02; break;
                    case 1: value = 0x03; break;
                    case 2: value = 0x04; break;
                    case 3: value = 0x06; break;
                    case 4: value = 0x09; break;
                    case 5: value = 0x0a; break;
                    default:
                        return false;
                }
                paramSet.SetUInt(Define.ParameterIDs.Format.TextAlign, 4, value);
            }
            // With no text direction item, chartForm is -1 and the set is executed without
            // changes.
            return frame.ExecuteSetAction(ActionId, paramSet);
        }
    }
}
