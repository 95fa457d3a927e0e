/*
 * Shares the current document through the Talretec space service, and uploads it first when it is
 * not yet stored there. OnRun returns false if the feature is unusable, the user declines the
 * upload, the save fails, the saved document still has no space id, or sharing fails. When sharing
 * returns a non-empty output string, the document is closed and that string is passed to
 * Process.Start.
 */
using Talretec.Controls;
using Talretec.Office.Util;
using Hcl;


namespace Hcl.Actor
{
    class TalretecSpaceDocShareDlgActor : HclActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // DrmGeneration DocShare
            if (!TalretecSpaceDocShareUtil.IsUsable())
            {
                return false;
            }

            // Filled by IsExistTalretecSpace with the document's space id, which DocShare needs.
            var id = default(string);
            var docFullName = HclApp.Instance.Current.GetDocumentFullName();
            if (!TalretecSpaceDocShareUtil.IsExistTalretecSpace(docFullName, out id))
            {
                if (Talretec.Controls.MessageBox.Show(HclDlgApp.ControlEngine,
                                                                    HclDlgApp.ControlEngine.StringManager.GetString("IDS_NeedToUploadFileMessage"),
                                                                    HclDlgApp.ControlEngine.StringManager.AppName,
                                                                    Talretec.Controls.MessageBox.ButtonStyle.OkCancel,
                                                                    Talretec.Controls.MessageBox.IconStyle.Question,
                                                                    null, null, 0)
                                                                    != Talretec.Controls.MessageBox.Result.Ok)
                    return false;

                if (!TalretecSpaceDocShareUtil.DocSave(HclDlgApp.ControlEngine, docFullName))
                    return false;

                // Read again after DocSave so the second lookup uses the document's name after
                // saving.
                docFullName = HclApp.Instance.Current.GetDocumentFullName();
                if (!TalretecSpaceDocShareUtil.IsExistTalretecSpace(docFullName, out id))
                {
                    return false;
                }
            }

            // DocShare
            var outputMsg = string.Empty;
            if (!TalretecSpaceDocShareUtil.DocShare(HclDlgApp.ControlEngine, id, out outputMsg))
                return false;

            // The output string is opened only if the close succeeds, and OnRun returns true
            // either way.
            if (!string.IsNullOrEmpty(outputMsg))
            {
                // Close Document before open ReadOnly
                if (HclApp.Instance.Current.CloseDocument())
                    System.Diagnostics.Process.Start(outputMsg);
            }

            return true;
        }
    }
}
