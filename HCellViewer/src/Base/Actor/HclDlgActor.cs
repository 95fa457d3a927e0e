using BriraTor;
using Talretec.Office.Dlg;

namespace Hcl.Actor
{
    /// <summary>
    /// Actor whose Modify shows the command's parameter dialog on the action's defaults, through
    /// an optional converter between the engine set and the dialog set.
    /// </summary>
    public class HclDlgActor : HclParamActor
    {
        protected ParameterSetDlg Dlg { get; set; }

        protected IParameterSetConverter ParameterSetConverter { get; set; }

        /// <summary>
        /// The engine set the running dialog edits.
        /// </summary>
        protected TalretecParameterSet EngineSet { get; set; }

        /// <summary>
        /// Builds the dialog named in the command table for the document the actor works on.
        /// Without a dialog the actor still initialises, and Modify then cancels.
        /// </summary>
        protected override bool OnInit(HclCommand command)
        {
            if (IsInit)
            {
                return true;
            }
            if (!base.OnInit(command))
            {
                return false;
            }

            Dlg = HclDlgApp.CreateDlg(command.DlgName, Marker);
            ParameterSetConverter = OnCreateParameterSetConverter();
            return true;
        }

        protected override int OnModify(TalretecParameterSet set)
        {
            int result = OnPopup(set);
            if (Dlg != null && !Dlg.IsDisposed && !Dlg.IsModeless)
            {
                Dlg.Close();
                Dlg.Dispose();
            }
            return result;
        }

        /// <summary>
        /// OK (1) only when the dialog is accepted; the values it set are then written back into
        /// the engine set.
        /// </summary>
        protected virtual int OnPopup(TalretecParameterSet engineSet)
        {
            if (Dlg == null)
            {
                return (int)ModifyResult.CANCEL;
            }

            EngineSet = engineSet;
            if (engineSet == null)
            {
                Dlg.Set = new TalretecParameterSet(0);
            }
            else
            {
                Dlg.Set = ParameterSetConverter == null ? engineSet : ParameterSetConverter.ToDlgSet(engineSet);
            }
            OnUpdateDlgSet(Dlg.Set);

            if (Dlg.ShowDialog() != true)
            {
                if (engineSet != null && ParameterSetConverter == null)
                {
                    Dlg.Set = null;
                }
                return (int)ModifyResult.CANCEL;
            }

            if (engineSet != null)
            {
                if (ParameterSetConverter == null)
                {
                    // The dialog edited the engine set itself; it is detached so that disposing
                    // the dialog leaves it to the caller.
                    Dlg.Set = null;
                }
                else
                {
                    TalretecParameterSet converted = ParameterSetConverter.ToEngineSet(Dlg.Set);
                    engineSet.Merge(converted);
                    converted.Dispose();
                }
                OnUpdateEngineSet(engineSet);
            }
            return (int)ModifyResult.OK;
        }

        protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
        }

        protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
        }

        protected virtual IParameterSetConverter OnCreateParameterSetConverter()
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Dlg != null)
            {
                if (!Dlg.IsDisposed)
                {
                    Dlg.Dispose();
                }
                Dlg = null;
            }
            base.Dispose(disposing);
        }
    }
}
