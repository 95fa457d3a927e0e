using System;
using System.Collections.Generic;

using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Hwp.Dlg
{
    /// <summary>
    /// The logic of a page-based dialog: the dialog hands its page the control group, the event
    /// manager, the binder and the native invoker, then drives it through init, data exchange, UI
    /// updates, OK/Cancel and fini. A property sheet is a page that drives pages of its own.
    /// </summary>
    public class DialogPage : IDisposable
    {
        /// <summary>
        /// The tag of the UI update run when the page is shown, which refreshes every state.
        /// </summary>
        public const string DialogActivated = "DialogActivated";

        private bool m_Disposed;

        public DialogPage()
        {
            DefaultUpdateUI = new ControlUpdateUI(UpdateUI);
            DefaultUpdatePreview = new ControlUpdateUI(UpdatePreview);
        }

        public ControlEventManager ControlEventManager { get; set; }

        public AbstractControlGroup AbstractControlGroup { get; set; }

        public ParameterSetBinder ParameterSetBinder { get; set; }

        /// <summary>
        /// The objects that live as long as the dialog (managed parameter sets); the dialog
        /// disposes them when it is disposed.
        /// </summary>
        public List<IDisposable> Disposer { get; set; }

        public StringManager Resource { get; set; }

        public NativeInvoker Native { get; set; }

        public Engine Engine { get; set; }

        public IDialogPageOwner Owner { get; set; }

        /// <summary>
        /// The dialog's parameter set.
        /// </summary>
        public TalretecParameterSet Set
        {
            get { return ParameterSetBinder.Set; }
        }

        /// <summary>
        /// True once InitPage has set the page up.
        /// </summary>
        public bool IsInit { get; private set; }

        /// <summary>
        /// The callbacks that UI and preview updates registered without their own fall back to.
        /// </summary>
        public ControlUpdateUI DefaultUpdateUI { get; private set; }

        public ControlUpdateUI DefaultUpdatePreview { get; private set; }

        /// <summary>
        /// The dialog's group buttons (id, group number): one checked button per group.
        /// </summary>
        public IEnumerable<KeyValuePair<string, int>> GroupButtons
        {
            get
            {
                Hwp.XControl.Dialog dialog = Owner as Hwp.XControl.Dialog;
                return dialog != null ? dialog.GetGroupButtons() : new Dictionary<string, int>();
            }
        }

        public bool IsGroupButton(string id)
        {
            foreach (KeyValuePair<string, int> item in GroupButtons)
            {
                if (item.Key == id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The page's id; a property sheet matches it against the ids of its tab items.
        /// </summary>
        public virtual string GetId()
        {
            return GetType().Name;
        }

        public virtual AbstractControl GetAbstractControl(string id)
        {
            return AbstractControlGroup.Get(id);
        }

        /// <summary>
        /// A parameter set disposed with the dialog.
        /// </summary>
        public TalretecParameterSet CreateManagedParameterSet(int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            Disposer.Add(set);
            return set;
        }

        #region drivers

        /// <summary>
        /// Sets the page up once: its controls and handlers, its bindings, the values from the
        /// parameter set, its own init, then a full UI update.
        /// </summary>
        public void InitPage()
        {
            if (IsInit)
                return;

            OnInitControls(ControlEventManager);
            ControlEventManager.AddHandler("Loaded", new ControlEventHandler(OnLoadedEvent));
            OnBindData(ParameterSetBinder);
            UpdateData(false);
            OnInitPage();
            IsInit = true;
            UpdateUI(DialogActivated);
        }

        /// <summary>
        /// True when the page placed the focus itself.
        /// </summary>
        public bool InitFocus()
        {
            return !OnInitFocus();
        }

        public bool UpdateData(bool saveAndValidate)
        {
            return OnUpdateData(saveAndValidate);
        }

        public void UpdateUI(string tag)
        {
            OnUpdateUI(tag);
        }

        public void UpdatePreview(string tag)
        {
            OnUpdatePreview(tag);
        }

        public void SizeChanged()
        {
            OnSizeChanged();
        }

        public bool CheckValidateValue()
        {
            return OnCheckValidateValue();
        }

        public void FiniPage()
        {
            if (IsInit)
                OnFiniPage();
        }

        public void Dispose()
        {
            if (m_Disposed)
                return;
            m_Disposed = true;
            OnDispose();
        }

        #endregion

        #region overridables

        protected virtual void OnInitControls(ControlEventManager eventManager)
        {
        }

        protected virtual void OnBindData(ParameterSetBinder binder)
        {
        }

        protected virtual void OnInitPage()
        {
        }

        /// <summary>
        /// False leaves the focus to the page; true lets the dialog place it.
        /// </summary>
        protected virtual bool OnInitFocus()
        {
            return true;
        }

        protected virtual bool OnUpdateData(bool saveAndValidate)
        {
            return ParameterSetBinder.UpdateData(saveAndValidate);
        }

        protected virtual void OnUpdateUI(string tag)
        {
        }

        protected virtual void OnUpdatePreview(string tag)
        {
        }

        protected virtual void OnSizeChanged()
        {
        }

        protected virtual bool OnCheckValidateValue()
        {
            return true;
        }

        /// <summary>
        /// A control of the page (an owner-drawn preview) has been loaded.
        /// </summary>
        protected virtual void OnControlLoaded(string id)
        {
        }

        protected virtual void OnFiniPage()
        {
        }

        protected virtual void OnDispose()
        {
            if (ControlEventManager != null)
                ControlEventManager.Dispose();
            if (AbstractControlGroup != null)
                AbstractControlGroup.Dispose();
            if (ParameterSetBinder != null)
                ParameterSetBinder.Dispose();
            ControlEventManager = null;
            AbstractControlGroup = null;
            ParameterSetBinder = null;
            Native = null;
            Owner = null;
        }

        /// <summary>
        /// OK: the controls' values go to the parameter set; false keeps the dialog open.
        /// </summary>
        public virtual bool OnOk()
        {
            return UpdateData(true);
        }

        public virtual bool OnCancel()
        {
            return true;
        }

        #endregion

        private void OnLoadedEvent(string id, string eventName)
        {
            OnControlLoaded(id);
        }
    }
}
