/*
 * Runs a template dialog and opens the template it returns. OnInit does its setup once: it stores
 * the command's action and set ids, creates the dialog and creates the parameter converter.
 * OnExecute reads a path from EngineSet and opens it, and Dispose frees EngineSet once.
 */
using Hcl.Dialog;
using BriraTor;

namespace Hcl.Actor.File
{
    internal class TemplateDlgActor : HclDlgActor
    {
        private bool disposed;

        protected override int OnModify(TalretecParameterSet set)
        {
            // A null set is replaced with an empty set of this actor's SetId before the base
            // modify runs.
            if (set == null)
            {
                set = new TalretecParameterSet(SetId);
            }

            return base.OnModify(set);
        }

        protected override bool OnInit(HclCommand command)
        {
            if (command == null)
            {
                return false;
            }

            // A second init returns true without creating another dialog.
            if (IsInit)
            {
                return true;
            }

            ActionId = command.ActionId;
            SetId = command.ParameterSetId;
            Dlg = HclDlgApp.CreateDlg(command.DlgName, Marker);

            ParameterSetConverter = OnCreateParameterSetConverter();

            IsInit = true;

            return true;
        }

        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (EngineSet == null)
            {
                return false;
            }

            // A missing EngineSet or an empty path returns false, so nothing is opened.
            string path = EngineSet.GetString(0x4001);
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            return HclFileManager.Instance.OpenDocument(null, path, 0, 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // EngineSet is disposed and cleared only on an explicit dispose, before the base
            // cleanup runs.
            if (disposing && EngineSet != null)
            {
                EngineSet.Dispose();
                EngineSet = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }
    }
}
