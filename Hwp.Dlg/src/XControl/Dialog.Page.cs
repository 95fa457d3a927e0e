using System;
using System.Collections.Generic;

using Talretec.Controls.Widgets;

using BriraTor;
using Hwp.Dlg;

namespace Hwp.XControl
{
    /// <summary>
    /// The page form of the dialog: its logic is a DialogPage (a property sheet for a tabbed
    /// dialog) that the dialog hands its controls, binder and native invoker and drives from
    /// init to close. Its id is its class name, the name the dialog factory finds it by.
    /// </summary>
    public abstract partial class Dialog : IDialogPageOwner
    {
        private DialogPage m_Page;
        private NativeInvoker m_Native;
        private DialogSetting m_DialogSetting;
        private List<IDisposable> m_Disposer = new List<IDisposable>();

        public Dialog(Talretec.Controls.Engine engine, string uxXmlPath, DialogPage page)
            : this(engine, uxXmlPath, (string)null)
        {
            m_ID = GetType().Name;
            m_Page = page;

            ControlEventManager eventManager = new ControlEventManager(this, page);
            page.ControlEventManager = eventManager;
            page.AbstractControlGroup = new ControlGroup(this, eventManager);
            page.ParameterSetBinder = new ParameterSetBinder(this);
            page.Disposer = m_Disposer;
            page.Resource = engine.StringManager;
            page.Native = (NativeInvoker)Native;
            page.Engine = engine;
            page.Owner = this;
        }

        /// <summary>
        /// The page that holds the dialog's logic; null for a dialog driven by id alone.
        /// </summary>
        public DialogPage Page
        {
            get { return m_Page; }
        }

        /// <summary>
        /// The dialog's native code.
        /// </summary>
        public Native Native
        {
            get
            {
                if (m_Native == null)
                    m_Native = new NativeInvoker(this);
                return m_Native;
            }
        }

        /// <summary>
        /// A parameter set disposed with the dialog.
        /// </summary>
        public TalretecParameterSet CreateManagedParameterSet(int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            m_Disposer.Add(set);
            return set;
        }

        /// <summary>
        /// Exchanges the page's values with the parameter set; true for a dialog without page.
        /// </summary>
        public bool UpdateData(bool saveAndValidate)
        {
            return m_Page == null || m_Page.UpdateData(saveAndValidate);
        }

        /// <summary>
        /// Gives the dialog named presets of its parameter set, kept by the native code under
        /// this GUID: the layout's setting combo and button offer them.
        /// </summary>
        protected void SetDialogSettingGuid(uint a, ushort b, ushort c, byte d, byte e, byte f, byte g, byte h, byte i, byte j, byte k)
        {
            if (m_DialogSetting != null)
                m_DialogSetting.Dispose();
            m_DialogSetting = new DialogSetting(this, new Guid(a, b, c, d, e, f, g, h, i, j, k));
        }

        /// <summary>
        /// A preset was picked: its values replace the dialog's and the page shows them.
        /// </summary>
        public void OnDialogSettingChanged(TalretecParameterSet set)
        {
            Set.Merge(set);
            if (m_Page != null)
            {
                m_Page.UpdateData(false);
                m_Page.UpdateUI(DialogPage.DialogActivated);
            }
        }

        public IEnumerable<KeyValuePair<string, int>> GetGroupButtons()
        {
            return m_GroupButtons;
        }

        void IDialogPageOwner.SetTitle(string name)
        {
            SetCaption(name);
        }

        string IDialogPageOwner.GetName()
        {
            return m_ID;
        }

        /// <summary>
        /// Runs a method of the dialog's native code under the dialog's id.
        /// </summary>
        internal bool InvokeNative(string method, TalretecParameterSet args, TalretecParameterSet result)
        {
            if (m_Impl == null)
            {
                HwpControlEngine engine = Engine as HwpControlEngine;
                if (engine == null || engine.XDialogManager == null)
                    return false;
                m_Impl = engine.XDialogManager.GetXControlManager().CreateDialogImpl(m_ID, this);
            }
            return m_Impl.Invoke(m_ID, method, args, result);
        }

        private void InitDialogPage()
        {
            if (m_Page == null)
                return;

            PropertySheet sheet = m_Page as PropertySheet;
            if (sheet != null && m_PropertySheetTabID != null)
                sheet.Tab = FindControl(m_PropertySheetTabID) as Tab;

            if (m_DialogSetting != null)
                m_DialogSetting.Init();

            // Pages name their OK and Cancel buttons IDOK and IDCANCEL (a page enables IDOK by
            // its input); they end the dialog as the base dialog's own buttons do.
            DialogButton ok = Find("IDOK", true) as DialogButton;
            if (ok != null)
                ok.Commanding += new EventHandler(OnPageOkButton);
            DialogButton cancel = Find("IDCANCEL", true) as DialogButton;
            if (cancel != null)
                cancel.Commanding += new EventHandler(OnPageCancelButton);

            m_Page.InitPage();
        }

        private void OnPageOkButton(object sender, EventArgs e)
        {
            OnOK();
        }

        private void OnPageCancelButton(object sender, EventArgs e)
        {
            OnCancel();
        }

        /// <summary>
        /// True when the page placed the first focus.
        /// </summary>
        private bool InitDialogPageFocus()
        {
            return m_Page != null && m_Page.InitFocus();
        }

        protected override void OnOK()
        {
            if (m_Page != null && (!m_Page.CheckValidateValue() || !m_Page.OnOk()))
                return;
            base.OnOK();
        }

        protected override void OnCancel()
        {
            if (m_Page != null && !m_Page.OnCancel())
                return;
            base.OnCancel();
        }

        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();
            if (m_Page != null && m_Page.IsInit)
                m_Page.SizeChanged();
        }

        private void FiniDialogPage()
        {
            if (m_Page != null)
                m_Page.FiniPage();
        }

        private void DisposeDialogPage()
        {
            if (m_DialogSetting != null)
            {
                m_DialogSetting.Dispose();
                m_DialogSetting = null;
            }
            if (m_Page != null)
            {
                m_Page.Dispose();
                m_Page = null;
            }
            foreach (IDisposable item in m_Disposer)
                item.Dispose();
            m_Disposer.Clear();
            if (m_Native != null)
            {
                m_Native.Detach();
                m_Native = null;
            }
        }
    }
}
