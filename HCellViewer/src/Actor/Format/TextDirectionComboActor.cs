/*
 * Sets the text direction of the selection from a combo box. A selected chart form and ordinary
 * objects are handled separately, and both paths end by executing the actor's action with a
 * TextDirection value.
 */
using Hcl.Actor;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Hcl.Define;

namespace Hcl.Actor.Format
{
    internal class TextDirectionComboActor : HclSelectEditableActor
    {
        /// <summary>
        /// RunEventArgs 로 실행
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

            int textDirction = (int)Define.HclDef.TextDirection.TEXTDIR_HORZ;
            Combo sender = args.Sender as Combo;

            // GetSelectedChartForm returns -1 when no chart form is selected. In that case the
            // combo index is mapped to a direction constant, and any index outside 0 to 2 falls
            // back to horizontal.
            if (uiHelper.GetSelectedChartForm() == -1)
            {
                if (paramSet == null)
                    return false;
                else
                {
                    switch (sender.SelectedIndex)
                    {
                        case 0:
                            textDirction = (int)Define.HclDef.TextDirection.TEXTDIR_HORZ;
                            break;
                        case 1:
                            textDirction = (int)Define.HclDef.TextDirection.TEXTDIR_VERT;
                            break;
                        case 2:
                            textDirction = (int)Define.HclDef.TextDirection.TEXTDIR_VERT_MOJI;
                            break;
                        default:
                            textDirction = (int)Define.HclDef.TextDirection.TEXTDIR_HORZ;
                            break;
                    }
                }
            }
            else
            {
                // With a chart form selected, a new Author.Text set replaces the format set. The
                // combo index is written directly as the direction value, without the mapping
                // above.
                paramSet = new TalretecParameterSet(ParameterSetIDs.Author.Text);
                textDirction = sender.SelectedIndex;
            }
                
            paramSet.SetUInt(Define.ParameterIDs.Format.TextDirection, 4, textDirction);
            bool result = frame.ExecuteSetAction(ActionId, paramSet);
            // A set with the Author.Text ID, which is the ID of the set built in the chart branch,
            // is disposed once the action has run. The action's result is returned either way.
            if ((paramSet.GetSetID() == ParameterSetIDs.Author.Text) && paramSet != null)
            {
                paramSet.Dispose();
                paramSet = null;
            }
            return result;
        }
    }
}
