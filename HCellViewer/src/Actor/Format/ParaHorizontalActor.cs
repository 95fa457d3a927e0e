/*
 * Applies the horizontal alignment picked in a list control to the selected objects, and the
 * choice means different things depending on the objects' text direction. For horizontal text the
 * index becomes a TextAlign code. For either vertical direction the same index becomes a VertAlign
 * code. The set is then executed through the actor's action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class ParaHorizontalActor : HclSelectEditableActor
    {
        /// <summary>
        /// RunEventArgs 로 실행. [사용]
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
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

            // -1 marks a set without a TextDirection item. That value matches neither branch, so
            // the set is executed without changes.
            int textDirection = -1;
            if (paramSet.ItemExist(Define.ParameterIDs.Format.TextDirection))
                textDirection = paramSet.GetInt(Define.ParameterIDs.Format.TextDirection);

            // The sender is expected to implement ITalretecSelectEditable. SelectedIndex is read
            // only inside a branch that matches the direction.
            ITalretecSelectEditable editable = args.Sender as ITalretecSelectEditable;
            int vertAlign = 0;
            int textAlign = 0;
            if (textDirection == (int)Define.HclDef.TextDirection.TEXTDIR_HORZ)
            {
                // Six indices map to six TextAlign codes, e.g. index 3 stores 0x06.
                switch (editable.SelectedIndex)
                {
                    case 0: textAlign = 0x02; break;
                    case 1: textAlign = 0x03; break;
                    case 2: textAlign = 0x04; break;
                    case 3: textAlign = 0x06; break;
                    case 4: textAlign = 0x09; break;
                    case 5: textAlign = 0x0a; break;
                    default:
                        // An out-of-range index aborts without writing or executing.
                        return false;
                }
                paramSet.SetUInt(Define.ParameterIDs.Format.TextAlign, 6, textAlign);
            }
            else if (textDirection == (int)Define.HclDef.TextDirection.TEXTDIR_VERT || textDirection == (int)Define.HclDef.TextDirection.TEXTDIR_VERT_MOJI)
            {
                switch (editable.SelectedIndex)
                {
                    // Vertical text accepts only indices 0 to 2, mapped to VertAlign 1 to 3. Index
                    // 3 or higher returns false before anything is executed.
                    case 0: vertAlign = 0x01; break;
                    case 1: vertAlign = 0x02; break;
                    case 2: vertAlign = 0x03; break;
                    default: return false;
                }
                paramSet.SetUInt(Define.ParameterIDs.Format.VertAlign, 6, vertAlign);
            }
            return frame.ExecuteSetAction(ActionId, paramSet);
        }
    }
}
