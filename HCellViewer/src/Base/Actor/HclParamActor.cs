using BriraTor;
using HclAppModule;
using Talretec.Controls;

namespace Hcl.Actor
{
    /// <summary>
    /// Actor that drives the command's engine action in three steps on one parameter set: the
    /// action's defaults, the subclass's Modify (a dialog, where there is one), and Execute.
    /// It is also the actor of every command that has no actor class of its own.
    /// </summary>
    public class HclParamActor : HclFrameActor
    {
        /// <summary>
        /// What Modify decided: stop, run with the set as modified, or run with a new set that
        /// OnExecute fills itself.
        /// </summary>
        public enum ModifyResult
        {
            CANCEL = 0,
            OK = 1,
            CREATE_PARAMTER = 2,
        }

        /// <summary>
        /// The engine action of the running command; null for a command without one.
        /// </summary>
        protected TalretecAction Action { get; set; }

        protected override bool OnRun(RunEventArgs args)
        {
            OnSetRunEventArgs(args);

            if (ActionId != -1)
            {
                Action = HclActionManager.GetInstance().CreateAction(Marker, ActionId);
                if (Action == null)
                {
                    return false;
                }
            }

            TalretecParameterSet set = new TalretecParameterSet(GetSetId());
            bool result = false;
            if (OnGetDefault(set))
            {
                int modify = OnModify(set);
                if (modify == (int)ModifyResult.CREATE_PARAMTER)
                {
                    set.Dispose();
                    set = new TalretecParameterSet(GetSetId());
                }
                if (modify != (int)ModifyResult.CANCEL)
                {
                    result = OnExecute(set);
                }
            }

            if (set != null)
            {
                set.Dispose();
            }
            ReleaseAction();
            return result;
        }

        /// <summary>
        /// The command's set id, else the action's own.
        /// </summary>
        private int GetSetId()
        {
            if (SetId > 0 || Action == null)
            {
                return SetId;
            }
            return Action.GetSetId();
        }

        protected void ReleaseAction()
        {
            if (Action != null)
            {
                Action.Dispose();
                Action = null;
            }
        }

        /// <summary>
        /// Lets a subclass keep the run's arguments (sender, chat arguments) before the steps.
        /// </summary>
        protected virtual void OnSetRunEventArgs(RunEventArgs args)
        {
        }

        protected virtual bool OnGetDefault(TalretecParameterSet set)
        {
            return Action == null || Action.GetDefault(set);
        }

        protected virtual int OnModify(TalretecParameterSet set)
        {
            return (int)ModifyResult.OK;
        }

        protected virtual bool OnExecute(TalretecParameterSet set)
        {
            return Action != null && Action.Execute(set);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseAction();
            }
            base.Dispose(disposing);
        }
    }
}
