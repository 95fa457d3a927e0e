/*
 * Applies the vertical alignment picked in a list control to the selected objects. For horizontal
 * text the index becomes a VertAlign code. For either vertical direction it becomes a TextAlign
 * code. The set is then executed through the actor's action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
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

            int textDirection = -1;
            if (paramSet.ItemExist(Define.ParameterIDs.Format.TextDirection))
                textDirection = paramSet.GetInt(Define.ParameterIDs.Format.TextDirection);

            // The sender is expected to implement ITalretecSelectEditable. Its SelectedIndex is
            // read only inside a branch that matches the direction.
            ITalretecSelectEditable editable = args.Sender as ITalretecSelectEditable;
            int textAlign = 0;
            int vertAlign = 0;
            if (textDirection == (int)Define.HclDef.TextDirection.TEXTDIR_HORZ)
            {
                // Horizontal text accepts indices 0 to 2, mapped to VertAlign 1 to 3, e.g. index 2
                // stores 0x03. Any other index returns false before anything is executed.
                switch (editable.SelectedIndex)
                {
                    case 0: vertAlign = 0x01; break;
                    case 1: vertAlign = 0x02; break;
                    case 2: vertAlign = 0x03; break;
                    default:
                        return false;
                }
                paramSet.SetUInt(Define.ParameterIDs.Format.VertAlign, 4, vertAlign);
            }
            else if (textDirection == (int)Define.HclDef.TextDirection.TEXTDIR_VERT || textDirection == (int)Define.HclDef.TextDirection.TEXTDIR_VERT_MOJI)
            {
                // For vertical text, six indices map to TextAlign codes, e.g. index 4 stores 0x09.
                // The same list therefore has more valid positions here than for horizontal text.
                switch (editable.SelectedIndex)
                {
                    case 0: textAlign = 0x02; break;
                    case 1: textAlign = 0x03; break;
                    case 2: textAlign = 0x04; break;
                    case 3: textAlign = 0x06; break;
                    case 4: textAlign = 0x09; break;
                    case 5: textAlign = 0x0a; break;
                    default:
                        return false;
                }
                paramSet.SetUInt(Define.ParameterIDs.Format.TextAlign, 4, textAlign);
            }
            // With no text direction item, textDirection is -1 and the set is executed without
            // changes.
            return frame.ExecuteSetAction(ActionId, paramSet);
        }
    }
}
