/*
 * Base actors that turn a command into an engine action. HwordActor.Run checks the command,
 * creates the action once per actor through Init, and, when the action manager reports parameters,
 * fills a parameter set with defaults. Modify may then edit or veto that set before Execute runs
 * it, and the set is disposed afterwards. Depending on the command's ActorFlag and the sender's
 * control type, Run then updates and refocuses the main view. HwordErrorMessageHandleActor warns
 * when that run fails. HwordDlgActor fills the Modify step with a dialog, and the edited set
 * returns to the engine only when a modal dialog is confirmed.
 */
using BriraTor;
using System;

using Talretec.Controls;
using HwordAppModule;
using Hword.Actor;
using System.Windows;
using System.Windows.Threading;
using Talretec.Foundation.Interface;
using Talretec.Frame.Dlg;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hword
{
    /// <summary>
    /// IsInit caches a successful OnInit, so one actor instance creates its action once and reuses
    /// it on later runs until it is disposed.
    /// </summary>
    internal class HwordActor : IHwordActor
    {
        private bool disposed;

        protected bool IsInit { get; set; }
        protected int ActionId { get; set; }
        protected int SetId { get; set; }
        protected TalretecAction Action { get; set; }

        #region Constructors

		public HwordActor()
        {
            this.IsInit = false;
            // ActionId and SetId start at -1 until OnInit takes them from the command.
            ActionId = -1;
            this.SetId = -1;
            this.Action = null;
        }
		
        #endregion Constructors

        #region Override Methods

        protected virtual FrameWindow.UpdatePriority OnGetUpdatePriority()
        {
            return FrameWindow.UpdatePriority.Loaded;
        }

		#endregion Override Methods

        #region Implement of IDisposable

        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion Implement of IDisposable

        #region Override of virtual Dispose method
        /// <summary>
        /// The owned action is released only by an explicit Dispose; the disposed flag makes
        /// repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                if (this.Action != null)
                {
                    this.Action.Dispose();
                    this.Action = null;
                }
            }

            disposed = true;
        }
        #endregion Override of virtual Dipose 

        #region Implement of IHwordActor

        public virtual bool Run(RunEventArgs args)
        {
            if (args.Command == null && !(args.Command is HwordCommand))
            {
                return false;
            }

            if (!Init(args.Command as HwordCommand))
            {
                return false;
            }

            // A command whose action id is not positive leaves Action null, so this base Run
            // returns false here.
            if (this.Action == null)
            {
                return false;
            }

            if (!IsEnabled(args.Command as HwordCommand))
            {
                return false;
            }

            // The DRM check runs before any parameter set is built, so a refusal allocates
            // nothing.
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
            {
                return false;
            }

            TalretecParameterSet engineSet = null;
            // The set is created with the action's own set id and filled with its defaults. On
            // failure it is disposed here, because Execute will never receive it.
            if (this.Action != null && HwordAppModule.HwordActionManager.GetInstance().HasParam(this.ActionId))
            {
                engineSet = new TalretecParameterSet(this.Action.GetSetId());
                if (!GetDefault(ref engineSet))
                {
                    if (engineSet != null)
                    {
                        engineSet.Dispose();
                    }
                    return false;
                }
            }

            // Commands with the default flag put the active view back into selection mouse mode
            // before the action runs.
            if((args.Command as HwordCommand).ActorFlag == ActorFlag.Default)
            {
                if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView != null)
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetMarkerProxy().SetMouseMode(HwordAppModule.MouseHandlerType.SelectionMode);
            }

            // A zero from Modify vetoes the run and nothing executes; HwordDlgActor returns zero
            // when its modal dialog is not confirmed.
            if (Modify(ref engineSet) == 0)
            {
                if (engineSet != null)
                {
                    engineSet.Dispose();
                }
                return false;
            }

            // Modify may have replaced the set through ref, and this replaced reference is the one
            // executed and then disposed.
            bool bRet = Execute(engineSet);

            if (engineSet != null)
            {
                engineSet.Dispose();
            }

            if ((args.Command as HwordCommand).ActorFlag == ActorFlag.ProhibitUpdateActiveTab)
            {
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.NoneMoveActiveTab = true;
            }

            // When the frame asks not to refocus, Run returns without the view update below.
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.IsNotSetFocusMainView)
            {
                return bRet;
            }

            // Unless the command forbids both, a successful run refreshes the frame. Focus then
            // goes back to the main view, except for ProhibitSetFocus commands and for spin,
            // slider and gradation-slider senders, which return before any refocus.
            if ((args.Command as HwordCommand).ActorFlag != ActorFlag.ProhibitUpdateAndFocus)
            {
                if (bRet)
                {
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Update(4, FrameWindow.UpdatePriority.Loaded);
                }
                if ((args.Command as HwordCommand).ActorFlag == ActorFlag.ProhibitSetFocus || (args.Sender is Spin) || (args.Sender is Slider)
                    || (args.Sender is GradationSlider) )
                {
                    return bRet;
                }

                // A Tab sender also gets a refocus queued at Normal priority, in addition to the
                // direct call below for command types that are not previous-type.
                if (args.Sender is Tab)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.SetFocusMainView();
                    }), DispatcherPriority.Normal);
                }

                if (!CommandTypeUtil.IsPrevious(args.CommandType))
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.SetFocusMainView();
            }

            return bRet;
        }

       

        public bool Init(HwordCommand command)
        {
            if (command == null)
            {
                return false;
            }

            return OnInit(command);
        }

        /// <summary>
        /// GetDefault, Modify and Execute all refuse to run before Init has succeeded; Modify
        /// signals this by returning 0.
        /// </summary>
        public bool GetDefault(ref TalretecParameterSet engineSet)
        {
            if (!this.IsInit)
            {
                return false;
            }

            return OnGetDefault(ref engineSet);
        }

        public int Modify(ref TalretecParameterSet engineSet)
        {
            if (!this.IsInit)
            {
                return 0;
            }

            return OnModify(ref engineSet);
        }

        public bool Execute(TalretecParameterSet engineSet)
        {
            if (!this.IsInit)
            {
                return false;
            }

            return OnExecute(engineSet);
        }

        #endregion Implement of IHwordActor

        /// <summary>
        /// An existing init is kept. The action is created only for a positive ActionId, and IsInit
        /// is set only after creation succeeds, so a failed CreateAction is attempted again on the
        /// next run.
        /// </summary>
        protected virtual bool OnInit(HwordCommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (this.IsInit)
            {
                return true;
            }

            this.ActionId = OnGetActionId(command);
            this.SetId = command.ParameterSetId;

            if (this.ActionId > 0)
            {
                TalretecAction action = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.CreateAction(this.ActionId);

                if (action == null)
                {
                    return false;
                }

                this.Action = action;
            }

            IsInit = true;
            return true;
        }

        /// <summary>
        /// Hook that lets a subclass map a command to a different action id.
        /// </summary>
        protected virtual int OnGetActionId(HwordCommand command)
        {
            return command.ActionId;
        }

        protected virtual bool OnGetDefault(ref TalretecParameterSet engineSet)
        {
            return this.Action.GetDefault(engineSet);
        }

        /// <summary>
        /// Returning 1 lets Run execute the set unchanged.
        /// </summary>
        protected virtual int OnModify(ref TalretecParameterSet engineSet)
        {
            return 1;
        }

        protected virtual bool OnExecute(TalretecParameterSet engineSet)
        {
            if (this.Action == null)
            {
                return false;
            }

            return this.Action.Execute(engineSet);
        }

        private bool IsEnabled(HwordCommand command)
        {
            if (command == null)
                return true;

            return command.IsEnabled;
        }
    }

    // Action이 처리되지 않았을 때 에러 메시지를 출력해주는 Actor 기반 클래스 
    internal abstract class HwordErrorMessageHandleActor : HwordActor
    {
        /// <summary>
        /// Resource key of the warning shown when the run fails; each subclass sets it.
        /// </summary>
        protected string ErrorMessageKey
        {
            get;
            set;
        }

        /// <summary>
        /// Any false from the base pipeline shows the warning, including a DRM refusal, a disabled
        /// command or a dialog that was not confirmed.
        /// </summary>
        public override bool Run(RunEventArgs args)
        {
            bool bResult = base.Run(args);

            if(!bResult)
            {
                HwordApp.Framework.WarningMessageUsingKey(ErrorMessageKey);
            }

            return bResult;
        }
    }

    // ActionId가 -1이 아닌 경우에는 Dlg와 연결된 Action의 실행을 위한
    // Base Class.
    // 하위 클래스에서는 다음 Method들을 재 정의 하여 사용한다.
    // OnGetDefault, OnUpdateDlgSet, OnModify, OnPopup, OnUpdateEngineSet, OnExcute
    // 각각의 재 정의된 함수는 정해진 순서대로 불리게 된다..
    internal abstract class HwordDlgActor : HwordActor
    {
        #region Properties
        protected Talretec.Office.Dlg.ParameterSetDlg Dlg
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
        /// The setter registers the dialog held at that moment, so setting it to true only works
        /// once Dlg exists; the constructor sets false, which registers nothing.
        /// </summary>
        private bool isModeless = false;
        protected bool IsModeless
        {
            get
            {
                return isModeless;
            }
            set
            {
                this.isModeless = value;
                if(value)
                {
                    Dlg = HwordApp.ControlEngine.DlgManager.RegisterModeless(Dlg) as Talretec.Office.Dlg.ParameterSetDlg;
                }
            }
        }        
        
        protected TalretecParameterSet EngineSet
        {
            get;
            set;
        }
        #endregion
        #region Constructors
        protected HwordDlgActor()
        {      
            ActionId = -1;
            SetId = -1;
            IsModeless = false; // Modal Dialog
        }
        #endregion
        #region overrided methods of parent class 'HwordActor'
        /// <summary>
        /// If defaults cannot be fetched, a modal dialog built by OnInit is closed and disposed,
        /// because Modify will never show it.
        /// </summary>
        protected override bool OnGetDefault(ref TalretecParameterSet engineSet)
        {
            bool solved = base.OnGetDefault(ref engineSet);
            if (!solved && Dlg != null && !Dlg.IsDisposed && !Dlg.IsModeless)
            {
                Dlg.Close();
                Dlg.Dispose();
            }

            return solved;
        }

        /// <summary>
        /// After the popup a modal dialog is closed and disposed, so the next OnInit sees
        /// IsDisposed and builds a fresh one; a modeless dialog stays open.
        /// </summary>
        protected override int OnModify(ref TalretecParameterSet engineSet)
        {
            int nRet = OnPopup(ref engineSet);

            if (Dlg != null && !Dlg.IsDisposed && !Dlg.IsModeless)
            {
                Dlg.Close();
                Dlg.Dispose();
            }
            
            return nRet;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Returns 1 only when a modal dialog is confirmed. A modeless show, a cancel or a missing
        /// dialog returns 0, so Run executes nothing.
        /// </summary>
        protected virtual int OnPopup(ref TalretecParameterSet engineSet)
        {
            if (this.Dlg == null)
            {
                return 0;
            }
            
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameWindow != null)
            {
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameWindow.Engine.Framework.HideToolTip();
            }

            bool exist = true;

            // Without an engine set the dialog gets an empty set with id 0, and a confirmed result
            // is not copied back.
            if (engineSet == null)
            {
                exist = false;
            }

            this.EngineSet = engineSet;

            if (exist)
            {
                // Without a converter the dialog edits the engine set object itself. With a
                // converter it works on a converted copy, and the original is disposed and nulled,
                // so the caller holds null until a confirmed result replaces it.
                if (ParameterSetConverter == null)
                {
                    this.Dlg.Set = engineSet;
                }
                else
                {
                    this.Dlg.Set = ParameterSetConverter.ToDlgSet(engineSet);

                    if(engineSet != null)
                    {
                        engineSet.Dispose();
                        engineSet = null;
                    }
                }
            }
            else
            {
                this.Dlg.Set = new TalretecParameterSet(0);
            }

            // The hook sees the dialog's set after it is in place and before the dialog is shown.
            OnUpdateDlgSet(this.Dlg.Set);

            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker != null)
            {
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker.ApplyInsertedInputFormat();
            }

            int nRet = 0;
            if (IsModeless)
            {
                Dlg.Show();
                // The open dialog keeps using its set, so the caller no longer releases it.
                engineSet = null;
            }
            else
            {
                // Example with a converter and OK pressed: the engine set was disposed before
                // display, ToEngineSet builds a fresh set, OnUpdateEngineSet adjusts it, and Run
                // executes and disposes it. Without a converter the dialog's own set is moved back
                // and detached from the dialog.
                bool? bSetFocus = Dlg.ShowDialog();
                if (bSetFocus.HasValue && bSetFocus.Value == true)
                {
                    nRet = 1;
                    if (exist)
                    {
                        if (ParameterSetConverter == null)
                        {
                            engineSet = Dlg.Set;
                            Dlg.Set = null;
                        }
                        else
                        {
                            engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);
                        }
                        OnUpdateEngineSet(engineSet);
                    }
                }

                // The converter is cleared after each modal popup and is created again together
                // with the next dialog.
                ParameterSetConverter = null;
                Dlg.Dispose();

                // Only an explicit false result refocuses the main view; a null result does not.
                if (bSetFocus.HasValue && bSetFocus.Value == false)
                {
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.SetFocusMainView();
                }
            }

            return nRet;
        }

        protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
        }

        protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
        }
        #endregion

        #region Override Methods of parent class 'HwordActor'
        #region OnInit
        protected override bool OnInit(HwordCommand command)
        {
            // An earlier init is reused only while its dialog is still alive. After the dialog is
            // disposed, base OnInit returns early because IsInit is set, and a new dialog and
            // converter are built.
            if (this.IsInit && (Dlg == null || !Dlg.IsDisposed))
            {
                return true;
            }

            if (!base.OnInit(command))
            {
                return false;
            }

            string name = command.DlgName;
            // The spelling dialog is built directly on the frame engine, and every other dialog
            // comes from the factory by its name.
            if (name == "SpellingDlg")
            {
                Dlg = new Talretec.Office.Dlg.SpellingDlg(HwordApp.Instance.FrameEngine);
            }
            else
            {
                Talretec.Office.Dlg.DlgFactory factory = new Talretec.Office.Dlg.DlgFactory(HwordApp.ControlEngine);

                this.Dlg = factory.Create(command.DlgName);
            }

            ParameterSetConverter = OnCreateParameterSetConverter();

            return true;
        }

        /// <summary>
        /// Returning null means the dialog works on the engine set directly, without conversion.
        /// </summary>
        protected virtual Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            return null;
        }
        #endregion
        #endregion
    }
}
