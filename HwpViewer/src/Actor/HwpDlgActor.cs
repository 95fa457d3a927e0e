/*
 * Runs an engine action whose parameters are edited in a dialog. Run calls Init, creates the
 * action and its context, and fills a parameter set of SetId with the action's defaults when the
 * action takes parameters. It then calls OnPopup to show the dialog, and executes the action only
 * when a modal dialog is confirmed. OnPopup moves the set into the dialog, through the converter
 * if one exists, and moves the edited values back on OK. OnInit builds the dialog from DlgName
 * once, before Run reaches OnPopup.
 */
namespace Hwp.Actor 
{
    using Talretec.Controls;
    using BriraTor;
    using HwpEngineWrapper;

    /// <summary>
    /// Dialog Actor
    /// </summary>
    abstract class HwpDlgActor : HwpActor
    {
        /// <summary>
        /// Backing field for IsModeless, kept apart because the setter has a side effect.
        /// </summary>
        private bool isModeless; 
        
        protected Talretec.Office.Dlg.ParameterSetDlg Dlg
        {
            get;
            set;
        }

        protected int SetId
        {
            get;
            set;
        }
        
        public string DlgName
        {
            get;
            set;
        }

        protected Talretec.Office.Dlg.IParameterSetConverter ParameterSetConverter
        {
            get;
            set;
        }
       
        /// <summary>
        /// Setting true registers whatever Dlg holds at that moment with DlgManager and replaces
        /// Dlg with the returned object; setting false only records the flag.
        /// </summary>
        protected bool IsModeless
        {
            get
            {
                return this.isModeless;
            }
            set
            {
                this.isModeless = value;
                if (value == true)
                {
                    this.Dlg = HwpApp.ControlEngine.DlgManager.RegisterModeless(this.Dlg) as Talretec.Office.Dlg.ParameterSetDlg;
                }
            }
        }
       
        /// <summary>
        /// Holds the set passed to the most recent OnPopup call, which is null when Run loaded no
        /// defaults.
        /// </summary>
        protected TalretecParameterSet EngineSet
        {
            get;
            set;
        }

        /// <summary>
        /// -1 marks an actor with no engine action and no parameter set; the constructor leaves the
        /// dialog unregistered as modeless.
        /// </summary>
        protected HwpDlgActor()
            : base()
        {
            this.ActionId = -1;
            this.SetId = -1;
            this.IsModeless = false;
        }

        public override bool Run(RunEventArgs args)
        {
            if (args.Command == null && (args.Command as HwpCommand) == null)
            {
                return false;
            }
            
            if (this.Init(args.Command as HwpCommand) == false)
            {
                return false;
            }

            var engineSet = null as TalretecParameterSet;
            var action = new HwpAction(HwpActionManager.GetInstance());
            var context = new HwpActionContext(this.ActionId);
            // The action is created and defaults are loaded only when ActionId is not -1;
            // otherwise engineSet stays null and OnPopup gives the dialog a fresh set.
            if (this.ActionId != -1)
            {
                HwpActionManager.GetInstance().CreateAction(action, context);
                if (action == null)
                {
                    if (context != null)
                    {
                        context.Dispose();
                    }

                    return false;
                }

                // A parameter set is built only for actions that report parameters; if loading
                // defaults fails, a modal dialog is closed and everything created so far is
                // disposed.
                if (TalretecActionManager.GetInstance().HasParam(this.ActionId) == true)
                {
                    engineSet = new TalretecParameterSet(this.SetId);
                    if (engineSet != null && action.GetDefault(context, engineSet) == false)
                    {
                        // Modeless dialogs are left open because they stay on screen after Run
                        // returns.
                        if (this.Dlg != null && this.Dlg.IsDisposed == false && this.Dlg.IsModeless == false)
                        {
                            this.Dlg.Close();
                            this.Dlg.Dispose();
                        }

                        if (action != null)
                        {
                            action.Dispose();
                            action = null;
                        }

                        if (engineSet != null)
                        {
                            engineSet.Dispose();
                            engineSet = null;
                        }

                        if (context != null)
                        {
                            context.Dispose();
                            context = null;
                        }

                        return false;
                    }
                }
            }

            // OnPopup can replace engineSet through ref, for example with the set taken back from
            // the dialog or a converted set with another set ID.
            var ret2 = this.OnPopup(ref engineSet);
                           
            if (this.Dlg != null && this.Dlg.IsDisposed == false && this.Dlg.IsModeless == false)
            {
                this.Dlg.Close();
                this.Dlg.Dispose();
            }

            // OnPopup returns 0 when there is no dialog, when a modal dialog is cancelled, and for
            // every modeless dialog, so in those cases Run executes nothing and reports false.
            if (ret2 == 0)
            {
                if (action != null)
                {
                    action.Dispose();
                    action = null;
                }

                if (engineSet != null)
                {
                    engineSet.Dispose();
                    engineSet = null;
                }

                if (context != null)
                {
                    context.Dispose();
                    context = null;
                }

                return false;
            }

            // The action runs with the set produced by the dialog, which is null when no defaults
            // were loaded.
            action.Execute(context, engineSet);

            if (action != null)
            {
                action.Dispose();
                action = null;
            }

            if (engineSet != null)
            {
                engineSet.Dispose();
                engineSet = null;
            }

            if (context != null)
            {
                context.Dispose();
                context = null;
            }

            return true;
        }
        
        /// <summary>
        /// Returns 1 only when a modal dialog closes with OK; on that path engineSet may point to a
        /// different object on return.
        /// </summary>
        protected virtual int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (this.Dlg == null)
            {
                return 0;
            }
            
            var previous = true;
            if (engineSet == null)
            {
                previous = false;
            }
           
            this.EngineSet = engineSet;
            if (previous == true)
            {
                if (this.ParameterSetConverter == null)
                {
                    this.Dlg.Set = engineSet;
                }
                else
                {
                    // The converter maps the engine's set into the form the dialog edits; without
                    // one the dialog works directly on the engine set.
                    this.Dlg.Set = this.ParameterSetConverter.ToDlgSet(engineSet);
                }
            }
            else
            {
                this.Dlg.Set = new TalretecParameterSet(this.SetId);
            }
            
            // Lets subclasses adjust the dialog's set after it is assigned and before the dialog
            // is shown.
            this.OnUpdateDlgSet(this.Dlg.Set);

            var ret = 0;
            if (this.IsModeless == true)
            {
                // Show returns at once, so ret stays 0 and the dialog is neither disposed here nor
                // read back.
                this.Dlg.Show();
            }
            else
            {
                var r = this.Dlg.ShowDialog();
                if (r == true)
                {
                    // IsOk
                    ret = 1;
                    if (previous == true)
                    {
                        if (this.ParameterSetConverter == null)
                        {
                            // The dialog's set is handed to the caller's variable and detached
                            // from the dialog before the dialog is disposed.
                            engineSet = this.Dlg.Set;
                            this.Dlg.Set = null;
                        }
                        else
                        {
                            var newSet = this.ParameterSetConverter.ToEngineSet(this.Dlg.Set);
                            // If conversion yields a set with another set ID, it replaces
                            // engineSet. With the same ID, its values are merged into the existing
                            // set and the temporary set is disposed.
                            if (engineSet.GetSetID() != newSet.GetSetID())
                            {
                                engineSet = newSet;
                                newSet = null;
                            }
                            else
                            {
                                engineSet.Merge(newSet);
                                newSet.Dispose();
                                newSet = null;
                            }
                        }

                        this.OnUpdateEngineSet(engineSet);
                    }
                }
                
                // A modal dialog is disposed here, so the later IsDisposed checks in Run skip
                // closing it again.
                this.Dlg.Dispose();
            }

            return ret;
        }

        protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
        }

        protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
        }

        /// <summary>
        /// The IsInit check makes repeated calls reuse the dialog and converter created the first
        /// time.
        /// </summary>
        protected override bool OnInit(HwpCommand command)
        {
            if (this.IsInit != false)
            {
                return true;
            }

            if (base.OnInit(command) == false)
            {
                return false;
            }

            var factory = new Talretec.Office.Dlg.DlgFactory(HwpApp.ControlEngine);
            this.Dlg = factory.Create(this.DlgName);
            this.ParameterSetConverter = this.OnCreateParameterSetConverter();

            return true;
        }
        
        /// <summary>
        /// Subclasses override this to supply a converter; the default null makes OnPopup pass sets
        /// through unchanged.
        /// </summary>
        protected virtual Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return null;
        }
    }
}
