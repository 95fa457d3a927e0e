/*
 * Connects a dialog window to a separate implementation object, m_Impl, which receives named
 * events such as EventButtonClicked and named method calls packed in parameter sets. On the first
 * OnInitDialog, the implementation is created if none was supplied, and each control listed in the
 * dialog's ID table and its child tables is prepared and has its widget events hooked. Every
 * handler turns its sender back into a control ID through m_ObjectIDs before forwarding. Calls
 * coming the other way enter through Invoke, which either queues them on the UI dispatcher or runs
 * InvokeFunc; that filters forbidden methods, answers a few dialog-level methods itself and
 * otherwise hands the call to a cached per-control ViewHelper. Focus per page, group-button
 * membership, clone IDs, scroll positions and per-control properties live in dictionaries keyed by
 * control ID, and Dispose tears them down only when the dialog is not cacheable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Talretec.Util;

using XControl;

using Hwp.Dlg;
using BriraTor;
using HwpEngineWrapper;

namespace Hwp.XControl
{
    public abstract partial class Dialog : Talretec.Office.Dlg.ParameterSetDlg, IDialogUI
    {
        private bool disposed = false;
        /// <summary>
        /// Receives every forwarded event and method call. If SetImpl was not called first,
        /// OnInitDialog creates it from the engine's control manager. Dispose disposes it and
        /// clears it, which is why OnEdit and OnInnerEdit check it for null.
        /// </summary>
        private XControlDialogImpl m_Impl;
        private string m_ID;
        /// <summary>
        /// ID of the Tab control recorded during InitControls. It stays null when the dialog has no
        /// Tab, and that switches the focus rules in InitFocus and OnInitFocus. When several Tab
        /// controls are initialized, the last one assigned is kept.
        /// </summary>
        private string m_PropertySheetTabID;
        /// <summary>
        /// When false, InvokeFunc swallows a Dispose call addressed to the dialog's own ID and
        /// reports it as handled.
        /// </summary>
        private bool m_DynamicAllocation;
        /// <summary>
        /// Set on the first OnInitDialog so that controls, event handlers and dialog pages are set
        /// up only once per instance, even when a cached dialog is shown again.
        /// </summary>
        private bool m_XDialogInitialized;
        /// <summary>
        /// True from OnClosing until the next OnInitDialog. While it is set, OnMessage drops queued
        /// calls and OnTab and InitPageFocus return at once.
        /// </summary>
        private bool m_XDialogClosing;
        private bool m_WndProcRegistered;
        /// <summary>
        /// The delegate is kept in a field so the same instance can be passed to RemoveHook in
        /// UnregisterWndProc.
        /// </summary>
        private HwndSourceHook sourceHook;
        /// <summary>
        /// The Spin or SpinCombo that last got focus through OnSpin. OnSpin clears it when that
        /// same control loses focus, and the pending-value update reads it before arrow clicks and
        /// tab changes.
        /// </summary>
        private View m_FocusedCtrl;
        private Talretec.Controls.Views.ContextMenu m_ContextMenu;
        /// <summary>
        /// Element that had focus when a Ctrl+key tab switch was pressed, captured by OnTabKeyDown.
        /// The next tab SelectionChanged consumes it and stores it as the left page's focus target.
        /// </summary>
        private IInputElement m_LastKeyBoardFocusedElement;
        /// <summary>
        /// Maps a buddy picker (a group button's popup list or a color button's picker) to its
        /// owning button. It is filled during registration and read by OnGroupList and
        /// OnColorChanged.
        /// </summary>
        private Dictionary<object, object> m_ObjectBuddys = new Dictionary<object, object>();
        /// <summary>
        /// Maps View wrappers and their native elements to control IDs, so every handler can
        /// resolve its sender with GetObjectID. Buddy pickers and _NONE buttons map to their owning
        /// button's ID, so their events report under that ID.
        /// </summary>
        private Dictionary<object, string> m_ObjectIDs = new Dictionary<object, string>();
        /// <summary>
        /// Focus state per page ID. CommonPageID holds the state for controls whose ID has no page
        /// prefix, and GetInitFocusInfo creates entries on demand.
        /// </summary>
        private Dictionary<string, InitFocusInfo> m_PageInitFocus = new Dictionary<string, InitFocusInfo>();
        /// <summary>
        /// Keys are either a bare method name, which is forbidden for every control, or a control
        /// ID concatenated with a method name. The int values are only markers.
        /// </summary>
        private Dictionary<string, int> m_FobiddenMethods = new Dictionary<string, int>();
        /// <summary>
        /// This and the next three dictionaries act as sets keyed by base control ID, the part
        /// before any '#'. Their Add methods call Dictionary.Add directly, so registering the same
        /// ID twice throws.
        /// </summary>
        private Dictionary<string, int> m_NormalButtons = new Dictionary<string, int>();
        private Dictionary<string, int> m_GroupButtons = new Dictionary<string, int>();
        private Dictionary<string, int> m_VisibilityCollapseControls = new Dictionary<string, int>();
        private Dictionary<string, int> m_CloneControls = new Dictionary<string, int>();
        /// <summary>
        /// Last position seen per scroll control ID. OnScroll uses it to send only the change since
        /// the previous event.
        /// </summary>
        private Dictionary<string, int> m_ScrollBarLastPos = new Dictionary<string, int>();
        /// <summary>
        /// Data source and properties per control ID. GetControlInfo creates entries on first
        /// lookup, and Dispose disposes each one.
        /// </summary>
        private Dictionary<string, ControlInfo> m_ControlInfos = new Dictionary<string, ControlInfo>();
        /// <summary>
        /// Helper cache, so each View keeps one ViewHelper for the dialog's lifetime and its
        /// per-call settings are refreshed in InvokeFunc.
        /// </summary>
        private Dictionary<View, ViewHelper> m_ControlHelpers = new Dictionary<View, ViewHelper>();
        /// <summary>
        /// Shared by all dialogs. It holds the dialog that most recently received an active
        /// WM_ACTIVATE, and is cleared when that same dialog is deactivated.
        /// </summary>
        private static Dialog s_ActiveDialog = null;
        /// <summary>
        /// Page key for focus information about controls whose ID carries no page prefix.
        /// </summary>
        private static string CommonPageID = "CommonPanel_Of_Dialog";
        /// <summary>
        /// Marker ID. Registering it with AddVisibilityCollapseControl puts every control's helper
        /// into collapse mode.
        /// </summary>
        public static string AllControls = "AllControls";

        /// <summary>
        /// Stores the ID that dialog-level calls are addressed to and installs the default
        /// forbidden methods. The implementation object is not created here; that is deferred to
        /// OnInitDialog.
        /// </summary>
        public Dialog(Talretec.Controls.Engine engine, string uxXmlPath, string id) :
            base(engine, uxXmlPath)
        {
            m_ID = id;
            SetDefaultForbiddenMethod();
        }

        /// <summary>
        /// Runs the dialog modally by invoking on its own ID: DoModalEx when a parameter set is
        /// given, DoModal when set is null. The outcome is then read from RESULT_CODE in a fresh
        /// result set. Only a code of exactly 1 returns true, and the result set is disposed after
        /// reading.
        /// </summary>
        public bool ShowDialog(TalretecParameterSet set)
        {
            TalretecParameterSet result = new TalretecParameterSet((int)DialogParameter.RESULT_SET);
            this.Invoke(GetID(), set != null ? "DoModalEx" : "DoModal", ref set, ref result);

            bool isOk = result.GetInt((int)DialogParameter.RESULT_CODE) == 1;

            result.Dispose();
            return isOk;
        }

        /// <summary>
        /// Lets the owner supply the implementation before initialization, in which case
        /// OnInitDialog skips creating one.
        /// </summary>
        public void SetImpl(XControlDialogImpl impl)
        {
            m_Impl = impl;
        }

        public void SetDynamicAllocation(bool b)
        {
            m_DynamicAllocation = b;
        }

        public string GetID()
        {
            return m_ID;
        }

        //---------------------------------------------------------
        // Window
        //---------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Cacheable dialogs skip the whole teardown, so they keep their handlers, helpers and
            // implementation and can be shown again. For the others, the disposed flag turns a
            // second call into a no-op.
            if (IsCacheable == false) {
                if (!this.disposed) {
                    if (disposing) {
                        // Pages and event handlers are detached first, while FindControl and the
                        // ID tables can still resolve controls and before base.Dispose runs. The
                        // caches are cleared and the implementation is disposed after that.
                        DisposeDialogPage();

                        UnRegisterDialogEventHandler();
                        UnRegisterControlEventHandler();

                        // Each ControlInfo is disposed before the map is cleared and dropped.
                        if (m_ControlInfos != null) {
                            foreach (KeyValuePair<string, ControlInfo> info in m_ControlInfos) {
                                info.Value.Dispose();
                            }
                            m_ControlInfos.Clear();
                            m_ControlInfos = null;
                        }

                        if (m_ControlHelpers != null) {
                            m_ControlHelpers.Clear();
                            m_ControlHelpers = null;
                        }

                        if (m_ObjectIDs != null) {
                            m_ObjectIDs.Clear();
                            m_ObjectIDs = null;
                        }

                        if (m_Impl != null) {
                            m_Impl.Dispose();
                            m_Impl = null;
                        }

                        m_FocusedCtrl = null;
                    }

                    base.Dispose(disposing);
                    this.disposed = true;
                }
            }
        }

        /// <summary>
        /// Runs every time the dialog is shown. It performs base initialization on first use,
        /// clears closing state left over from a previous close, makes sure an implementation
        /// exists, does the one-time control and page setup, and hooks the window procedure.
        /// </summary>
        private void OnInitDialog(bool onlyBase)
        {
            // IsInit keeps the base initialization from repeating when a cached dialog is
            // reopened.
            if (!IsInit)
                base.OnInitDialog();

            // Drops any Ctrl+key focus element captured during an earlier showing, so it cannot
            // leak into the first tab change.
            m_LastKeyBoardFocusedElement = null;

            // A cached dialog shown again leaves the closing state set by OnClosing.
            if (m_XDialogClosing) {
                m_XDialogClosing = false;
                // Removes the four global entries that OnClosing added, so Close, OnCancel,
                // UpdateWindow and Invalidate reach the helpers again.
                RemoveForbiddenMethod("Close");
                RemoveForbiddenMethod("OnCancel");
                RemoveForbiddenMethod("UpdateWindow");
                RemoveForbiddenMethod("Invalidate");
            }

            // Asks the engine's control manager for an implementation keyed by this dialog's ID.
            // Engine is expected to be an HwpControlEngine here; the as-cast gives null for any
            // other engine type.
            if (m_Impl == null)
                m_Impl = ((Engine as HwpControlEngine).XDialogManager.
                                                GetXControlManager().CreateDialogImpl(m_ID, this));

            if (!m_XDialogInitialized) {
                m_XDialogInitialized = true;

                // InitControls runs before the implementation's OnInitDialog (OnInitDialogOnlyBase
                // when onlyBase is set), so X controls already hold m_Impl and the Tab ID is
                // recorded. Event handlers are attached only afterwards, so changes made during
                // that init do not raise forwarded events.
                InitControls();
                m_Impl.Invoke(m_ID, onlyBase ? "OnInitDialogOnlyBase" : "OnInitDialog", Set, null);
                InitDialogPage();

                RegisterControlEventHandler();
                RegisterDialogEventHandler();
            }

            // Until the window has a handle, the hook cannot be installed. A synthetic WM_ACTIVATE
            // with WA_ACTIVE is then sent straight to WndProc, so this dialog becomes the active
            // dialog and the implementation still sees an activation. OnLoaded retries the hook
            // later.
            if (!RegisterWndProc()) {
                bool handled = false;
                WndProc(IntPtr.Zero, Native.WM_ACTIVATE, new IntPtr(Native.WA_ACTIVE), new IntPtr(1), ref handled);
            }
        }

        // InitControl 함수(컨트롤 생성)에서 호출되며,
        // 각 컨트롤 생성시 특화된 초기화가 필요할 경우 사용됨
        protected virtual void OnInitControl(View view)
        {
        }

        //---------------------------------------------------------
        // Focus
        //---------------------------------------------------------
        private bool InitFocus(InitFocusInfo info)
        {
            // The return value tells OnInitFocus whether focus was settled; when it is false, the
            // base focus logic runs. On a page's first visit with no recorded control, focus moves
            // to the first element and, if that is a tab header, on into the selected page. A
            // group button then passes focus to its checked member, and an edit gets its text
            // selected. On later visits, the element saved when the page was left is restored.
            if (info == null)
                return false;

            bool callBaseFocus = true;
            // initCount counts the initializations of this page's focus. It returns to a fresh
            // entry only when ResetInitFocusInfo removes the page.
            if (info.initCount == 0) {
                if (info.ControlID == null) {
                    Tab tab = null;
                    bool groupButtonFocusSet = false;

                    GetNativeImpl().MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

                    if (m_PropertySheetTabID != null) {
                        tab = FindControl(m_PropertySheetTabID) as Tab;
                        // If a tab header took focus, the tab strip comes first in tab order, so
                        // focus moves one step further into the selected page's content.
                        if (tab != null && FocusManager.GetFocusedElement(GetNativeImpl()) is System.Windows.Controls.TabItem) {
                            tab.Children[tab.SelectedIndex].GetNativeImpl().MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }
                    }

                    IInputElement focusedElement = FocusManager.GetFocusedElement(GetNativeImpl());

                    if (focusedElement is ButtonImpl) {
                        string objId = GetObjectID((focusedElement as ButtonImpl));
                        if (IsGroupButton(objId)) {
                            SetFocusToSelectedItemInGroup(objId);
                            groupButtonFocusSet = true;
                        }
                    }
                    else if (focusedElement is RadioButtonImpl) {
                    }
                    else if (focusedElement is EditImpl) {
                        (focusedElement as EditImpl).SelectAll();
                    }

                    // With no Tab, the result is true only when a group button took focus, so in
                    // every other first-visit case OnInitFocus falls back to base focus. With a
                    // Tab, the result stays true.
                    if (m_PropertySheetTabID == null) {
                        callBaseFocus = groupButtonFocusSet;
                    }
                }
                else {
                    // A recorded control that belongs to a button group is not focused directly;
                    // the group's checked member gets focus instead.
                    if (IsGroupButton(info.ControlID)) {
                        SetFocusToSelectedItemInGroup(info.ControlID);
                    }
                    else {
                        SetFocus(info.ControlID, true);
                    }
                }
            }
            else {
                // Restores the element OnTab saved when this page was left. If none was saved,
                // nothing is focused and true is still returned.
                if (info.LastFocusedElement != null)
                    info.LastFocusedElement.Focus();
            }

            // The count is increased after either branch, so every call after the first takes the
            // restore path.
            info.initCount++;
            return callBaseFocus;
        }

        private void InitPageFocus()
        {
            // This runs deferred at ContextIdle after a tab change, so the dialog may already be
            // closing when it executes. Focus for the newly selected page goes through the
            // overridable OnInitFocus(pageId).
            if (m_XDialogClosing)
                return;

            Tab tab = FindControl(m_PropertySheetTabID) as Tab;
            OnInitFocus(Utility.GetPageId(tab, tab.SelectedIndex));
        }

        protected virtual void OnInitFocus(string pageId)
        {
            // Subclasses can override this to pick their own control. A null or empty page ID
            // yields no info, and InitFocus then does nothing.
            InitFocus(GetInitFocusInfo(pageId));
        }

        protected override void OnInitDialog()
        {
            OnInitDialog(false);
        }

        protected override void OnInitFocus()
        {
            // Page-based focus from InitDialogPageFocus takes priority. Next comes a non-empty
            // DefaultTabStop, which the base class handles; only then does the common-page and tab
            // logic below run.
            if (InitDialogPageFocus())
                return;

            if (DefaultTabStop != null && DefaultTabStop != "") {
                base.OnInitFocus();
                return;
            }

            // With a property sheet, the selected index is saved first because the common-page
            // step moves focus through the dialog, and that may change the selection; the index is
            // restored afterwards.
            Tab tab = null;
            int prevTabIndex = -1;

            if (m_PropertySheetTabID != null) {
                tab = FindControl(m_PropertySheetTabID) as Tab;
                prevTabIndex = tab.SelectedIndex;
            }

            if (InitFocus(GetInitFocusInfo(CommonPageID)) == false)
                base.OnInitFocus();

            // The saved selection is put back and then the selected page's own focus info is
            // applied. A tabbed dialog therefore ends on that page's first element or on its
            // remembered element.
            if (tab != null && prevTabIndex >= 0) {
                tab.SelectedIndex = prevTabIndex;
                InitFocus(GetInitFocusInfo(Utility.GetPageId(tab, tab.SelectedIndex)));
            }
        }

        /// <summary>
        /// Lets external code start initialization. onlyBase chooses between the implementation's
        /// OnInitDialogOnlyBase and OnInitDialog calls on the first run.
        /// </summary>
        public void InitDialog(bool onlyBase)
        {
            OnInitDialog(onlyBase);
        }

        //---------------------------------------------------------
        // Event Handling
        //---------------------------------------------------------
        private void OnLoaded(object sender, EventArgs e)
        {
            // Second chance to install the window hook once the window has a handle.
            // RegisterWndProc does nothing if the hook is already installed.
            RegisterWndProc();
        }

        protected void OnSizeChanged(object sender, RoutedEventArgs e)
        {
            // Size changes are forwarded as EventSizeChanged with no parameters.
            // RegisterDialogEventHandler attaches this handler during first initialization.
            m_Impl.Invoke(m_ID, "EventSizeChanged", null, null);
        }

        protected virtual bool OnUserDefinedMethod(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            // Subclass hook that InvokeFunc consults right after the forbidden check. Returning
            // true marks the call handled and skips the helper.
            return false;
        }

        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Looks only at WM_ACTIVATE. It always returns IntPtr.Zero and never sets handled, so
            // every message continues through normal processing.
            if (msg == Native.WM_ACTIVATE) {
                // Every activation change, active or inactive, is first offered to the
                // implementation through PreTranslateMessage; its answer is ignored here.
                PreTranslateMessage(msg, wParam, lParam);

                if (wParam.ToInt32() == Native.WA_ACTIVE || wParam.ToInt32() == Native.WA_CLICKACTIVE) {
                    s_ActiveDialog = this;
                }
                else if (wParam.ToInt32() == Native.WA_INACTIVE) {
                    // Only the dialog currently recorded as active clears the shared record, so a
                    // deactivation of some other dialog cannot erase it. For WA_INACTIVE, lParam
                    // is the window being activated, which the modeless-dialog logic examines.
                    if (s_ActiveDialog == this) {
                        Dialog.OnFrameDeactivated_for_ModelessDialog(Engine, lParam);
                        s_ActiveDialog = null;
                    }
                }
            }

            return IntPtr.Zero;
        }

        protected bool PreTranslateMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            // Packs the message, wParam and lParam as 32-bit ints at items 1 to 3 and asks the
            // implementation. It returns true only when the result set contains a nonzero Result
            // item.
            TalretecParameterSet inSet = new TalretecParameterSet((int)Args.Set);
            inSet.SetInt(1, (int)ScriptType.Int32, msg);
            inSet.SetInt(2, (int)ScriptType.Int32, wParam.ToInt32());
            inSet.SetInt(3, (int)ScriptType.Int32, lParam.ToInt32());

            TalretecParameterSet outSet = new TalretecParameterSet((int)DialogParameter.RESULT_SET);

            m_Impl.Invoke(m_ID, "PreTranslateMessage", inSet, outSet);

            bool isTranslated = outSet.ItemExist((int)Args.Result)
                && outSet.GetInt((int)Args.Result) != 0;

            // Both sets are disposed before returning, so the Result item has to be read first.
            inSet.Dispose();
            outSet.Dispose();

            return isTranslated;
        }

        /// <summary>
        /// Entry point for native code to run the dialog's normal OK path; OnCancelByNative does
        /// the same for cancel.
        /// </summary>
        public void OnOkByNative()
        {
            OnOK();
        }

        protected override bool OnCheckValidateValue()
        {
            // The implementation's UpdateData writes its verdict to item 1. If that Invoke returns
            // false, the page value counts as valid; otherwise item 1 must be nonzero. Base
            // validation always runs too, and both checks must pass.
            TalretecParameterSet set = new TalretecParameterSet((int)DialogParameter.RESULT_SET);
            bool isValidatePageValue
                = !m_Impl.Invoke(m_ID, "UpdateData", null, set)
                    || set.GetInt(1) != 0;

            bool isValidatedDefValue = base.OnCheckValidateValue();
            set.Dispose();

            return isValidatePageValue && isValidatedDefValue;
        }

        public void OnCancelByNative()
        {
            OnCancel();
        }

        protected override void OnClosed()
        {
            // Runs after base closing. Dialog pages are finalized before the implementation
            // receives PostNcDestroy.
            base.OnClosed();
            FiniDialogPage();

            if (m_Impl != null) {
                m_Impl.Invoke(m_ID, "PostNcDestroy", null, null);
            }
        }

        protected override void OnClosing()
        {
            // From here until the next OnInitDialog, InvokeFunc swallows Close, OnCancel,
            // UpdateWindow and Invalidate for every control ID. They are added before OnClose is
            // invoked, so such calls made during OnClose are swallowed as well.
            base.OnClosing();

            AddForbiddenMethod("Close");
            AddForbiddenMethod("OnCancel");
            AddForbiddenMethod("UpdateWindow");
            AddForbiddenMethod("Invalidate");

            if (m_Impl != null) {
                m_Impl.Invoke(m_ID, "OnClose", null, null);
            }

            // Set after OnClose returns. From then on OnMessage discards queued calls and tab
            // changes no longer move focus.
            m_XDialogClosing = true;
        }

        public void OnMessage(Message message)
        {
            // Runs on the UI dispatcher for calls queued by PostMessage. It goes to _Invoke rather
            // than Invoke, so a queued call is never queued again. The message is disposed whether
            // or not the call ran.
            if (m_XDialogClosing == false) {
                TalretecParameterSet outSet = new TalretecParameterSet((int)DialogParameter.RESULT_SET);
                _Invoke(message.ControlID, message.Method, ref message.Args, ref outSet);
                outSet.Dispose();
            }

            message.Dispose();
        }

        //---------------------------------------------------------
        // Setting About Native Dialog
        //---------------------------------------------------------
        private void SetDefaultForbiddenMethod()
        {
            // These two methods are swallowed for every control ID unless RemoveForbiddenMethod is
            // called for them.
            AddForbiddenMethod("InsertColumn");
            AddForbiddenMethod("SetColumnWidth");
        }

        //---------------------------------------------------------
        // Setting About Native Dialog
        //---------------------------------------------------------
        private void RegisterDialogEventHandler()
        {
            (GetNativeImpl() as Window).Loaded += new RoutedEventHandler(OnLoaded);
            (GetNativeImpl() as Window).SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
        }

        /// <summary>
        /// Subtracting newly built delegates removes the earlier handlers because delegate equality
        /// compares the target and the method. The same holds for every unsubscription in this
        /// class.
        /// </summary>
        private void UnRegisterDialogEventHandler()
        {
            (GetNativeImpl() as Window).Loaded -= new RoutedEventHandler(OnLoaded);
            (GetNativeImpl() as Window).SizeChanged -= new SizeChangedEventHandler(OnSizeChanged);
        }

        //---------------------------------------------------------
        // Setting About Child Controls
        //---------------------------------------------------------
        private void RegisterControlEventHandler(string ctrlID)
        {
            // Clone controls are scanned at indexes 1 to 5, which FindControl turns into #1 to #5
            // suffixes; index 0 is not scanned for them. Ordinary controls are scanned only at
            // index 0. Missing copies are skipped.
            bool isCloneControl = IsCloneControl(ctrlID);
            int minIndex = isCloneControl ? 1 : 0;
            int maxIndex = isCloneControl ? 5 : 0;

            for (int i = minIndex; i <= maxIndex; i++) {
                View ctrl = FindControl(ctrlID, i);
                if (ctrl == null)
                    continue;

                // The wrapper and its native element both map to the same ID, because several
                // handlers below are attached to the native element and receive it as sender.
                AddObjectID(ctrl, ctrl.Id);
                AddObjectID(ctrl.GetNativeImpl(), ctrl.Id);

                Type ctrlType = ctrl.GetType();

                // Types are compared for exact equality rather than with is, so a subclass of a
                // listed widget gets no handlers unless it has its own branch.
                if (typeof(Talretec.Controls.Widgets.Button) == ctrlType
                    || typeof(Talretec.Controls.Widgets.DialogButton) == ctrlType
                    || typeof(XButton) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.Button).Commanding += new EventHandler(OnButton);
                    (ctrl as Talretec.Controls.Widgets.Button).SubmenuOpened += new RoutedEventHandler(OnSubmenuOpened);
                }
                else if (typeof(XGroupButton) == ctrlType) {
                    // The group button's popup list is found by the ID plus _PICKER at the same
                    // clone index. Its picks are then reported under the group button's ID.
                    string ctrlID2 = ctrl.Id + "_PICKER";
                    List list = FindControl(ctrlID2, i) as List;
                    if (list != null) {
                        AddObjectID(list, ctrl.Id);
                        AddObjectID(list.GetNativeImpl(), ctrl.Id);

                        // Dictionary.Add throws if the same list is recorded twice, so
                        // registration must run once per dialog. m_XDialogInitialized ensures that
                        // on the OnInitDialog path.
                        m_ObjectBuddys.Add(list, ctrl);
                        list.Commanding += new EventHandler(OnGroupList);
                    }
                }
                else if (typeof(ColorButton) == ctrlType) {
                    (ctrl as ColorButton).Commanding += new EventHandler(OnButton);

                    // A color button can have two optional buddies found by suffix: a _PICKER
                    // color picker and a _NONE button. Both report under the color button's ID.
                    string ctrlID2 = ctrl.Id + "_PICKER";
                    ColorPicker colorPicker = FindControl(ctrlID2, i) as ColorPicker;
                    if (colorPicker != null) {
                        AddObjectID(colorPicker, ctrl.Id);
                        AddObjectID(colorPicker.GetNativeImpl(), ctrl.Id);

                        m_ObjectBuddys.Add(colorPicker, ctrl);
                        colorPicker.CurrentColorChanged += new EventHandler(OnColorChanged);
                    }

                    ctrlID2 = ctrl.Id + "_NONE";
                    Talretec.Controls.Widgets.Button button = FindControl(ctrlID2, i) as Talretec.Controls.Widgets.Button;
                    if (button != null) {
                        AddObjectID(button, ctrl.Id);
                        button.Commanding += new EventHandler(OnColorNone);
                    }
                }
                else if (typeof(Radio) == ctrlType) {
                    (ctrl as Radio).Commanding += new EventHandler(OnRadio);
                }
                else if (typeof(Check) == ctrlType) {
                    (ctrl as Check).Commanding += new EventHandler(OnCheck);
                }
                else if (typeof(Spin) == ctrlType) {
                    // Spin events come from the wrapper (commands, text, arrow buttons) and from
                    // the native element (focus). OnSpin tells them apart by event name.
                    Spin spin = (Spin)ctrl;
                    SpinImpl spinImpl = (SpinImpl)spin.GetNativeImpl();
                    spin.Commanding += new EventHandler(OnSpin);
                    spin.TextChanged += new TextChangedEventHandler(OnSpin);
                    spin.ButtonDownClicked += new RoutedEventHandler(OnSpin);
                    spin.ButtonUpClicked += new RoutedEventHandler(OnSpin);
                    spinImpl.GotFocus += new RoutedEventHandler(OnSpin);
                    spinImpl.LostFocus += new RoutedEventHandler(OnSpin);
                }
                else if (typeof(Talretec.Controls.Widgets.SpinCombo) == ctrlType) {
                    SpinCombo spinCombo = (Talretec.Controls.Widgets.SpinCombo)ctrl;
                    SpinComboImpl spinComboImpl = (SpinComboImpl)spinCombo.GetNativeImpl();
                    spinCombo.Commanding += new EventHandler(OnSpin);
                    spinCombo.TextChanged += new TextChangedEventHandler(OnSpin);
                    spinComboImpl.GotFocus += new RoutedEventHandler(OnSpin);
                    spinComboImpl.LostFocus += new RoutedEventHandler(OnSpin);
                }
                else if (typeof(XLineStyleCombo) == ctrlType) {
                    (ctrl as XLineStyleCombo).Commanding += new EventHandler(OnCombo);
                    (ctrl as XLineStyleCombo).TextChanged += new TextChangedEventHandler(OnCombo);
                    (ctrl as XLineStyleCombo).DropDownOpened += new EventHandler(OnComboDropDownOpened);
                }
                else if (typeof(XArrowSizeCombo) == ctrlType) {
                    (ctrl as XArrowSizeCombo).Commanding += new EventHandler(OnCombo);
                    (ctrl as XArrowSizeCombo).TextChanged += new TextChangedEventHandler(OnCombo);
                    (ctrl as XArrowSizeCombo).DropDownOpened += new EventHandler(OnComboDropDownOpened);
                }
                else if (typeof(Combo) == ctrlType) {
                    (ctrl as Combo).Commanding += new EventHandler(OnCombo);
                    (ctrl as Combo).TextChanged += new TextChangedEventHandler(OnCombo);
                    (ctrl as Combo).DropDownOpened += new EventHandler(OnComboDropDownOpened);
                    (ctrl as Combo).PreviewKeyDown += new KeyEventHandler(OnComboPreviewKeyDown);
                }
                else if (typeof(IncSearchCombo) == ctrlType) {
                    (ctrl as IncSearchCombo).Commanding += new EventHandler(OnCombo);
                    (ctrl as IncSearchCombo).TextChanged += new TextChangedEventHandler(OnCombo);
                    (ctrl as IncSearchCombo).DropDownOpened += new EventHandler(OnComboDropDownOpened);
                }
                else if (typeof(Talretec.Controls.Widgets.Edit) == ctrlType) {
                    // InnerTextChanged goes to OnInnerEdit, which forwards only while the edit's
                    // IsEventLock is set. PreviewKeyDown reports every key before the edit handles
                    // it.
                    Talretec.Controls.Widgets.Edit edit = (Talretec.Controls.Widgets.Edit)ctrl;
                    EditImpl editImpl = (EditImpl)edit.GetNativeImpl();
                    edit.Commanding += new EventHandler(OnEdit);
                    edit.TextChanged += new TextChangedEventHandler(OnEdit);
                    edit.InnerTextChanged += new TextChangedEventHandler(OnInnerEdit);
                    edit.PreviewKeyDown += new KeyEventHandler(OnEdit);
                    editImpl.GotFocus += new RoutedEventHandler(OnEdit);
                    editImpl.LostFocus += new RoutedEventHandler(OnEdit);
                }
                else if (typeof(RichEdit) == ctrlType) {
                    RichEdit edit = (RichEdit)ctrl;
                    RichEditImpl editImpl = (RichEditImpl)edit.GetNativeImpl();
                    edit.Commanding += new EventHandler(OnEdit);
                    edit.TextChanged += new TextChangedEventHandler(OnEdit);
                    editImpl.GotFocus += new RoutedEventHandler(OnEdit);
                    editImpl.LostFocus += new RoutedEventHandler(OnEdit);
                }
                else if (typeof(Password) == ctrlType) {
                    // Password changes are watched on the native PasswordBox, which raises
                    // PasswordChanged rather than TextChanged. OnEdit treats both names as a text
                    // change.
                    Password edit = (Password)ctrl;
                    PasswordBox passwordBox = (PasswordBox)edit.GetNativeImpl();
                    edit.Commanding += new EventHandler(OnEdit);
                    passwordBox.PasswordChanged += new RoutedEventHandler(OnEdit);
                    passwordBox.GotFocus += new RoutedEventHandler(OnEdit);
                    passwordBox.LostFocus += new RoutedEventHandler(OnEdit);
                }
                else if (typeof(List) == ctrlType || typeof(XPrinterList) == ctrlType) {
                    (ctrl as List).Commanding += new EventHandler(OnList);
                    (ctrl as List).GetNativeImpl().MouseRightButtonUp += new MouseButtonEventHandler(OnList);
                    (ctrl as List).CheckStateChanged += new ItemEventHandler<int>(OnListCheckStateChanged);
                    (ctrl as List).ItemDoubleClick += new MouseButtonEventHandler(OnListItemDbClicked);
                    (ctrl as List).KeyDown += new KeyEventHandler(OnList);
                }
                else if (typeof(Talretec.Controls.Widgets.ListView) == ctrlType || typeof(XStyleListView) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.ListView).HeaderDbClicked += new RoutedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).ItemClicked += new RoutedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).ItemDbClicked += new RoutedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).KeyDown += new KeyEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).MouseRightButtonUp += new MouseButtonEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).GotFocus += new RoutedEventHandler(OnListView);
                }
                else if (typeof(Tab) == ctrlType) {
                    (ctrl as Tab).Commanding += new EventHandler(OnTab);
                    (ctrl as Tab).KeyDown += new KeyEventHandler(OnTabKeyDown);
                }
                else if (typeof(MenuItemBase) == ctrlType) {
                    (ctrl as MenuItemBase).Commanding += new EventHandler(OnMenu);
                }
                else if (typeof(Talretec.Controls.Widgets.Slider) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.Slider).Commanding += new EventHandler(OnSlider);
                }
                else if (typeof(ScrollBar) == ctrlType) {
                    (ctrl.GetNativeImpl() as ScrollBarImpl).Scroll += new System.Windows.Controls.Primitives.ScrollEventHandler(OnScroll);
                }
                else if (typeof(Scroll) == ctrlType) {
                    (ctrl.GetNativeImpl() as ScrollImpl).ScrollChanged += new ScrollChangedEventHandler(OnScroll);
                }
                else if (typeof(XCanvas) == ctrlType) {
                    (ctrl as XCanvas).ParentDialog = this;
                    (ctrl as XCanvas).Loaded += new RoutedEventHandler(OnCanvas);
                    (ctrl as XCanvas).Clicked += new RoutedEventHandler(OnCanvas);
                }
                else if (typeof(XTreeView) == ctrlType) {
                    (ctrl.GetNativeImpl() as TreeViewImpl).SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(OnTree);
                    (ctrl.GetNativeImpl() as TreeViewImpl).MouseRightButtonUp += new MouseButtonEventHandler(OnTree);
                    (ctrl.GetNativeImpl() as TreeViewImpl).KeyDown += new KeyEventHandler(OnTree);
                }
                else if (typeof(Talretec.Controls.Widgets.DatePicker) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.DatePicker).Commanding += new EventHandler(OnDate);
                }
            }
        }

        /// <summary>
        /// Walks one ID table. Entries whose string ID is empty name no control and are skipped.
        /// </summary>
        private void RegisterControlEventHandler(DialogIDTable table)
        {
            if (table == null)
                return;

            for (int i = 0; i < table.GetCount(); i++) {
                string ctrlID = table.GetID(i).GetStringID();
                if (ctrlID.Length == 0)
                    continue;

                RegisterControlEventHandler(ctrlID);
            }
        }

        /// <summary>
        /// Covers the dialog's own table first, then its child tables in increasing index order
        /// until the first null. GetDialogIdTable must return a table here, since its child tables
        /// are read without a check.
        /// </summary>
        private void RegisterControlEventHandler()
        {
            DialogIDTable table = (Engine as HwpControlEngine).XDialogManager.GetXControlManager().
                                                                        GetDialogIdTable(m_ID);
            RegisterControlEventHandler(table);

            for (int i = 0;; i++) {
                DialogIDTable childTable = table.GetChildTableByIndex(i);
                if (childTable == null)
                    break;

                RegisterControlEventHandler(childTable);
            }
        }

        /// <summary>
        /// Mirrors the registration scan, including the clone indexes, and detaches handlers by
        /// control type. Object-ID entries stay in place until Dispose clears them.
        /// </summary>
        private void UnRegisterControlEventHandler(string ctrlID)
        {
            bool isCloneControl = IsCloneControl(ctrlID);
            int minIndex = isCloneControl ? 1 : 0;
            int maxIndex = isCloneControl ? 5 : 0;

            for (int i = minIndex; i <= maxIndex; i++) {
                View ctrl = FindControl(ctrlID, i);
                if (ctrl == null)
                    continue;

                Type ctrlType = ctrl.GetType();

                if (typeof(Talretec.Controls.Widgets.Button) == ctrlType
                    || typeof(Talretec.Controls.Widgets.DialogButton) == ctrlType
                    || typeof(XButton) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.Button).Commanding -= new EventHandler(OnButton);
                    (ctrl as Talretec.Controls.Widgets.Button).SubmenuOpened -= new RoutedEventHandler(OnSubmenuOpened);
                }
                else if (typeof(XGroupButton) == ctrlType) {
                    string ctrlID2 = ctrl.Id + "_PICKER";
                    List list = FindControl(ctrlID2, i) as List;
                    if (list != null)
                        list.Commanding -= new EventHandler(OnGroupList);
                }
                else if (typeof(ColorButton) == ctrlType) {
                    (ctrl as ColorButton).Commanding -= new EventHandler(OnButton);

                    string ctrlID2 = ctrl.Id + "_PICKER";
                    ColorPicker colorPicker = FindControl(ctrlID2, i) as ColorPicker;
                    if (colorPicker != null)
                        colorPicker.CurrentColorChanged -= new EventHandler(OnColorChanged);

                    ctrlID2 = ctrl.Id + "_NONE";
                    Talretec.Controls.Widgets.Button button = FindControl(ctrlID2, i) as Talretec.Controls.Widgets.Button;
                    if (button != null)
                        button.Commanding -= new EventHandler(OnColorNone);
                }
                else if (typeof(Radio) == ctrlType) {
                    (ctrl as Radio).Commanding -= new EventHandler(OnRadio);
                }
                else if (typeof(Check) == ctrlType) {
                    (ctrl as Check).Commanding -= new EventHandler(OnCheck);
                }
                else if (typeof(Spin) == ctrlType) {
                    Spin spin = (Spin)ctrl;
                    SpinImpl spinImpl = (SpinImpl)spin.GetNativeImpl();
                    spin.Commanding -= new EventHandler(OnSpin);
                    spin.TextChanged -= new TextChangedEventHandler(OnSpin);
                    spin.ButtonDownClicked -= new RoutedEventHandler(OnSpin);
                    spin.ButtonUpClicked -= new RoutedEventHandler(OnSpin);
                    spinImpl.GotFocus -= new RoutedEventHandler(OnSpin);
                    spinImpl.LostFocus -= new RoutedEventHandler(OnSpin);
                }
                else if (typeof(Talretec.Controls.Widgets.SpinCombo) == ctrlType) {
                    Talretec.Controls.Widgets.SpinCombo spinCombo = (Talretec.Controls.Widgets.SpinCombo)ctrl;
                    SpinComboImpl spinComboImpl = (SpinComboImpl)spinCombo.GetNativeImpl();
                    spinCombo.Commanding -= new EventHandler(OnSpin);
                    spinCombo.TextChanged -= new TextChangedEventHandler(OnSpin);
                    spinComboImpl.GotFocus -= new RoutedEventHandler(OnSpin);
                    spinComboImpl.LostFocus -= new RoutedEventHandler(OnSpin);
                }
                else if (typeof(XLineStyleCombo) == ctrlType) {
                    (ctrl as XLineStyleCombo).Commanding -= new EventHandler(OnCombo);
                    (ctrl as XLineStyleCombo).TextChanged -= new TextChangedEventHandler(OnCombo);
                    (ctrl as XLineStyleCombo).DropDownOpened -= new EventHandler(OnComboDropDownOpened);
                }
                else if (typeof(XArrowSizeCombo) == ctrlType) {
                    (ctrl as XArrowSizeCombo).Commanding -= new EventHandler(OnCombo);
                    (ctrl as XArrowSizeCombo).TextChanged -= new TextChangedEventHandler(OnCombo);
                    (ctrl as XArrowSizeCombo).DropDownOpened -= new EventHandler(OnComboDropDownOpened);
                }
                else if (typeof(Combo) == ctrlType) {
                    (ctrl as Combo).Commanding -= new EventHandler(OnCombo);
                    (ctrl as Combo).TextChanged -= new TextChangedEventHandler(OnCombo);
                    (ctrl as Combo).DropDownOpened -= new EventHandler(OnComboDropDownOpened);
                    (ctrl as Combo).PreviewKeyDown -= new KeyEventHandler(OnComboPreviewKeyDown);
                }
                else if (typeof(IncSearchCombo) == ctrlType) {
                    (ctrl as IncSearchCombo).Commanding -= new EventHandler(OnCombo);
                    (ctrl as IncSearchCombo).TextChanged -= new TextChangedEventHandler(OnCombo);
                    (ctrl as IncSearchCombo).DropDownOpened -= new EventHandler(OnComboDropDownOpened);
                }
                else if (typeof(Talretec.Controls.Widgets.Edit) == ctrlType) {
                    Talretec.Controls.Widgets.Edit edit = (Talretec.Controls.Widgets.Edit)ctrl;
                    EditImpl editImpl = (EditImpl)edit.GetNativeImpl();
                    edit.Commanding -= new EventHandler(OnEdit);
                    edit.TextChanged -= new TextChangedEventHandler(OnEdit);
                    edit.PreviewKeyDown -= new KeyEventHandler(OnEdit);
                    editImpl.GotFocus -= new RoutedEventHandler(OnEdit);
                    editImpl.LostFocus -= new RoutedEventHandler(OnEdit);
                }
                else if (typeof(RichEdit) == ctrlType) {
                    RichEdit edit = (RichEdit)ctrl;
                    RichEditImpl editImpl = (RichEditImpl)edit.GetNativeImpl();
                    edit.Commanding -= new EventHandler(OnEdit);
                    edit.TextChanged -= new TextChangedEventHandler(OnEdit);
                    editImpl.GotFocus -= new RoutedEventHandler(OnEdit);
                    editImpl.LostFocus -= new RoutedEventHandler(OnEdit);
                }
                else if (typeof(Password) == ctrlType) {
                    Password edit = (Password)ctrl;
                    PasswordBox passwordBox = (PasswordBox)edit.GetNativeImpl();
                    edit.Commanding -= new EventHandler(OnEdit);
                    passwordBox.PasswordChanged -= new RoutedEventHandler(OnEdit);
                    passwordBox.GotFocus -= new RoutedEventHandler(OnEdit);
                    passwordBox.LostFocus -= new RoutedEventHandler(OnEdit);
                }
                else if (typeof(List) == ctrlType || typeof(XPrinterList) == ctrlType) {
                    (ctrl as List).Commanding -= new EventHandler(OnList);
                    (ctrl as List).GetNativeImpl().MouseRightButtonUp -= new MouseButtonEventHandler(OnList);
                    (ctrl as List).CheckStateChanged -= new ItemEventHandler<int>(OnListCheckStateChanged);
                    (ctrl as List).ItemDoubleClick -= new MouseButtonEventHandler(OnListItemDbClicked);
                }
                else if (typeof(Talretec.Controls.Widgets.ListView) == ctrlType || typeof(XStyleListView) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.ListView).HeaderDbClicked -= new RoutedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).ItemClicked -= new RoutedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).ItemDbClicked -= new RoutedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).KeyDown -= new KeyEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).MouseRightButtonUp -= new MouseButtonEventHandler(OnListView);
                    (ctrl as Talretec.Controls.Widgets.ListView).GotFocus -= new RoutedEventHandler(OnListView);
                }
                else if (typeof(Tab) == ctrlType) {
                    (ctrl as Tab).Commanding -= new EventHandler(OnTab);
                }
                else if (typeof(MenuItemBase) == ctrlType) {
                    (ctrl as MenuItemBase).Commanding -= new EventHandler(OnMenu);
                }
                else if (typeof(Talretec.Controls.Widgets.Slider) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.Slider).Commanding -= new EventHandler(OnSlider);
                }
                else if (typeof(ScrollBar) == ctrlType) {
                    (ctrl.GetNativeImpl() as ScrollBarImpl).Scroll -= new System.Windows.Controls.Primitives.ScrollEventHandler(OnScroll);
                }
                else if (typeof(Scroll) == ctrlType) {
                    (ctrl.GetNativeImpl() as ScrollImpl).ScrollChanged -= new ScrollChangedEventHandler(OnScroll);
                }
                else if (typeof(XCanvas) == ctrlType) {
                    (ctrl as XCanvas).Loaded -= new RoutedEventHandler(OnCanvas);
                    (ctrl as XCanvas).Clicked -= new RoutedEventHandler(OnCanvas);
                }
                else if (typeof(XTreeView) == ctrlType) {
                    (ctrl.GetNativeImpl() as TreeViewImpl).SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(OnTree);
                    (ctrl.GetNativeImpl() as TreeViewImpl).MouseRightButtonUp -= new MouseButtonEventHandler(OnTree);
                    (ctrl.GetNativeImpl() as TreeViewImpl).KeyDown -= new KeyEventHandler(OnTree);
                }
                else if (typeof(Talretec.Controls.Widgets.DatePicker) == ctrlType) {
                    (ctrl as Talretec.Controls.Widgets.DatePicker).Commanding -= new EventHandler(OnDate);
                }
            }
        }

        private void UnRegisterControlEventHandler(DialogIDTable table)
        {
            if (table == null)
                return;

            for (int i = 0; i < table.GetCount(); i++) {
                string ctrlID = table.GetID(i).GetStringID();
                if (ctrlID.Length == 0)
                    continue;

                UnRegisterControlEventHandler(ctrlID);
            }
        }

        /// <summary>
        /// Walks the same tables in the same order as registration, so every control that got
        /// handlers is visited again.
        /// </summary>
        private void UnRegisterControlEventHandler()
        {
            DialogIDTable table = (Engine as HwpControlEngine).XDialogManager.GetXControlManager().
                                                                        GetDialogIdTable(m_ID);
            UnRegisterControlEventHandler(table);

            for (int i = 0;; i++) {
                DialogIDTable childTable = table.GetChildTableByIndex(i);
                if (childTable == null)
                    break;

                UnRegisterControlEventHandler(childTable);
            }
        }

        /// <summary>
        /// Idempotent. The hook is installed once, and only after GetHandle returns a real window
        /// handle. The return value, whether the hook is now installed, tells OnInitDialog whether
        /// to send a synthetic activation.
        /// </summary>
        private bool RegisterWndProc()
        {
            if (!m_WndProcRegistered) {
                IntPtr hWnd = GetHandle();
                if (hWnd != IntPtr.Zero) {
                    sourceHook = new HwndSourceHook(WndProc);
                    HwndSource source = HwndSource.FromHwnd(hWnd);
                    source.AddHook(sourceHook);
                    m_WndProcRegistered = true;
                }
            }

            return m_WndProcRegistered;
        }

        /// <summary>
        /// Removes the exact delegate instance kept in sourceHook. If the handle is already gone,
        /// nothing is removed and the registered flag stays true.
        /// </summary>
        private void UnregisterWndProc()
        {
            if (m_WndProcRegistered) {
                IntPtr hWnd = GetHandle();
                if (hWnd != IntPtr.Zero) {
                    HwndSource source = HwndSource.FromHwnd(hWnd);
                    source.RemoveHook(sourceHook);
                    m_WndProcRegistered = false;
                    sourceHook = null;
                }
            }
        }

        /// <summary>
        /// Per-control setup that runs before the implementation's init. It gives X widgets a
        /// reference to m_Impl, links group buttons to their picker lists, prepares scroll and
        /// color-button properties and records the Tab ID, then calls OnInitControl for every copy
        /// found.
        /// </summary>
        private void InitControl(string ctrlID)
        {
            bool isCloneControl = IsCloneControl(ctrlID);
            int minIndex = isCloneControl ? 1 : 0;
            int maxIndex = isCloneControl ? 5 : 0;

            for (int i = minIndex; i <= maxIndex; i++) {
                View ctrl = FindControl(ctrlID, i);
                if (ctrl == null)
                    continue;

                Type ctrlType = ctrl.GetType();

                if (typeof(XLineStyleCombo) == ctrlType) {
                    (ctrl as XLineStyleCombo).XControlImpl = m_Impl;
                }
                if (typeof(XArrowSizeCombo) == ctrlType) {
                    (ctrl as XArrowSizeCombo).XControlImpl = m_Impl;
                }
                else if (typeof(XTreeView) == ctrlType) {
                    (ctrl as XTreeView).XControlImpl = m_Impl;
                }
                else if (typeof(XStyleListView) == ctrlType) {
                    (ctrl as XStyleListView).XControlImpl = m_Impl;
                }
                else if (typeof(XCanvas) == ctrlType) {
                    (ctrl as XCanvas).XControlImpl = m_Impl;
                }
                else if (typeof(XGroupButton) == ctrlType) {
                    string ctrlID2 = ctrl.Id + "_PICKER";
                    List pickerList = FindControl(ctrlID2, i) as List;
                    (ctrl as XGroupButton).PopupList = pickerList;
                }
                else if (typeof(XPrinterList) == ctrlType) {
                    (ctrl as XPrinterList).Init(m_Impl);
                }
                else if (typeof(Scroll) == ctrlType) {
                    // OnScroll reads this ScrollData from Data1 to get the current position, so
                    // every Scroll control must pass through here before its scroll events arrive.
                    GetControlProperties(ctrl.Id).Data1 = new ScrollData(this, ctrl.Id);
                }
                else if (typeof(Tab) == ctrlType) {
                    m_PropertySheetTabID = ctrl.Id;
                }
                else if (typeof(ColorButton) == ctrlType) {
                    string ctrlID2 = ctrl.Id + "_PICKER";
                    ColorPicker colorPicker = FindControl(ctrlID2, i) as ColorPicker;
                    // Color buttons keep their picker in Data1 and their _NONE button in Data2 of
                    // their properties. Either is left unset when that buddy does not exist.
                    if (colorPicker != null)
                        GetControlProperties(ctrl.Id).Data1 = colorPicker;

                    ctrlID2 = ctrl.Id + "_NONE";
                    Talretec.Controls.Widgets.Button button = FindControl(ctrlID2, i) as Talretec.Controls.Widgets.Button;
                    if (button != null)
                        GetControlProperties(ctrl.Id).Data2 = button;
                }

                OnInitControl(ctrl);
            }
        }

        private void InitControls(DialogIDTable table)
        {
            if (table == null)
                return;

            for (int i = 0; i < table.GetCount(); i++) {
                string ctrlID = table.GetID(i).GetStringID();
                if (ctrlID.Length == 0)
                    continue;

                InitControl(ctrlID);
            }
        }

        /// <summary>
        /// Same table walk as the event registration, so the controls that get handlers afterwards
        /// are exactly those initialized here.
        /// </summary>
        private void InitControls()
        {
            DialogIDTable table = (Engine as HwpControlEngine).XDialogManager.GetXControlManager().
                                                                        GetDialogIdTable(m_ID);
            InitControls(table);

            for (int i = 0;; i++) {
                DialogIDTable childTable = table.GetChildTableByIndex(i);
                if (childTable == null)
                    break;

                InitControls(childTable);
            }
        }

        //---------------------------------------------------------
        // Menu (Button, ContextMenu, ...)
        //---------------------------------------------------------
        public void UpdateControl(string id)
        {
            // Calls _Invoke directly, so UpdateWindow is never queued. It runs on the UI
            // dispatcher and is still subject to the forbidden list, which swallows it while the
            // dialog is closing.
            TalretecParameterSet set0 = null;
            TalretecParameterSet set1 = null;
            _Invoke(id, "UpdateWindow", ref set0, ref set1);
        }

        /// <summary>
        /// Only one context menu is tracked at a time, so an open one is first detached as though
        /// it had closed. The new menu's Id holds the requesting control's numeric ID, which OnMenu
        /// later parses. Returns whether a menu was loaded.
        /// </summary>
        public bool PopupContextMenu(int ctrlId, string menuName)
        {
            if (m_ContextMenu != null) {
                OnContextMenuClosed(null, null);
            }

            m_ContextMenu = Engine.ContextMenuManager.Load(menuName, true);
            if (m_ContextMenu != null) {
                m_ContextMenu.Id = ctrlId.ToString();
                m_ContextMenu.Closed += new RoutedEventHandler(OnContextMenuClosed);
                m_ContextMenu.IsOpen = true;

                DialogIDTable table = (Engine as HwpControlEngine).XDialogManager.GetXControlManager().
                                                                            GetDialogIdTable(m_ID);
                // The set carries the control ID at CtrlId and, from Item_0 upward, the numeric ID
                // of each named menu item as given by the dialog's ID table. For example, three
                // named items fill Item_0, Item_0 + 1 and Item_0 + 2; items with an empty Id are
                // skipped and do not use a slot.
                TalretecParameterSet set = new TalretecParameterSet((int)UItem.Count);

                int nIndex = (int)UItem.Item_0;
                set.SetInt((int)UItem.CtrlId, (int)ScriptType.Int32, ctrlId);
                foreach (View item in m_ContextMenu.Children) {
                    if (item == null || item.Id == "")
                        continue;

                    MenuItemBase menuItem = item as MenuItemBase;
                    if (menuItem != null) {
                        menuItem.Commanding += new EventHandler(OnMenu);
                    }

                    set.SetUInt(nIndex, (int)ScriptType.Unum, (int)table.GetNumericID(item.Id));
                    nIndex++;
                }

                if (set.GetItemCount() > 0) {
                    m_Impl.Invoke(m_ID, "UpdateMenu", set, null);
                }

                set.Dispose();
            }

            return m_ContextMenu != null;
        }

        /// <summary>
        /// The button whose ID is DialogSettingButtonID is validated first and does nothing more
        /// when validation fails. Any other button registered in a group becomes the only checked
        /// member of that group.
        /// </summary>
        private void OnButton(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button button = (Talretec.Controls.Widgets.Button)sender;

            if (button.Id == "DialogSettingButtonID") { // 중요대화상자 모드 사용을 위해
                if (!OnCheckValidateValue()) {
                    return;
                }
            }
            else {
                if (IsGroupButton(button.Id)) {
                    CheckGroupButtons(button.Id);
                }
            }

            // The don't-care state is cleared before the action check, so it is cleared even when
            // that check then stops the event.
            string id = GetObjectID(sender);
            SetDontcare(id, false);

            // UIFilter의 Action 적용 판단
            if (HwpDRMManagerCli.Instance.CheckActionExecute(id, GetHandle()) == false)
                return;

            m_Impl.Invoke(id, "EventButtonClicked", null, null);
        }

        /// <summary>
        /// Only recorded picker buddies react. The picker's ARGB color is applied to the owning
        /// color button and its properties, then EventColorChanged is raised under the picker's
        /// mapped ID, which is the button's ID.
        /// </summary>
        private void OnColorChanged(object sender, EventArgs e)
        {
            object buttonTmp;
            if (m_ObjectBuddys.TryGetValue(sender, out buttonTmp)) {
                ColorPicker colorPicker = sender as ColorPicker;
                ColorButton button = buttonTmp as ColorButton;
                if (button != null) {
                    ColorButtonHelper.SetColorToColorButton(colorPicker.CurrentColor.Argb.ToColor(), button, GetControlProperties(button.Id));
                    m_Impl.Invoke(GetObjectID(sender), "EventColorChanged", null, null);
                }
            }
        }

        /// <summary>
        /// The _NONE button maps to its color button's ID, and that ID finds the color button. The
        /// button is set to HCW_COLOR_NONE before the change is reported. An unmapped sender
        /// resolves to an empty ID and returns early.
        /// </summary>
        private void OnColorNone(object sender, EventArgs e)
        {
            ColorButton colorButton = FindControl(GetObjectID(sender)) as ColorButton;
            if (colorButton == null)
                return;

            ColorButtonHelper.SetColorToColorButton((int)Native.HCW_COLOR_NONE, colorButton, GetControlProperties(colorButton.Id));
            m_Impl.Invoke(colorButton.Id, "EventColorChanged", null, null);
        }

        /// <summary>
        /// Before a button's submenu appears, sends the numeric IDs of its named children from
        /// Item_0 upward so the implementation can update them. A button without children sends
        /// nothing.
        /// </summary>
        private void OnSubmenuOpened(object sender, RoutedEventArgs e)
        {
            Talretec.Controls.Widgets.Button button = sender as Talretec.Controls.Widgets.Button;
            if (button == null || button.Children.Count <= 0)
                return;

            DialogIDTable table = (Engine as HwpControlEngine).XDialogManager.GetXControlManager().
                                                                        GetDialogIdTable(m_ID);
            TalretecParameterSet set = new TalretecParameterSet((int)UItem.Count);

            int nIndex = (int)UItem.Item_0;
            foreach (Widget item in button.Children) {
                if (item == null || item.Id == "")
                    continue;

                set.SetUInt(nIndex, (int)ScriptType.Unum, (int)table.GetNumericID(item.Id));
                nIndex++;
            }

            if (set.GetItemCount() > 0) {
                m_Impl.Invoke(GetObjectID(sender), "UpdateMenu", set, null);
            }

            set.Dispose();
        }

        /// <summary>
        /// Group bookkeeping runs before the event, so the implementation already sees the new
        /// checked state across the group. Unlike OnButton, radios skip the don't-care reset and
        /// the action check.
        /// </summary>
        private void OnRadio(object sender, EventArgs e)
        {
            Radio radio = (Radio)sender;
            
            if (IsGroupButton(radio.Id)) {
                CheckGroupButtons(radio.Id);
            }

            m_Impl.Invoke(GetObjectID(sender), "EventButtonClicked", null, null);
        }

        /// <summary>
        /// For a check registered with AddNormalButton, IsChecked is inverted here, with null
        /// staying null. After that the same don't-care reset and action check as OnButton apply.
        /// </summary>
        private void OnCheck(object sender, EventArgs e)
        {
            Check check = (Check)sender;

            if (IsNormalButton(check.Id)) {
                check.IsChecked = check.IsChecked == null ? null : !check.IsChecked;
            }

            string id = GetObjectID(sender);
            SetDontcare(id, false);

            // UIFilter의 Action 적용 판단
            if (HwpDRMManagerCli.Instance.CheckActionExecute(id, GetHandle()) == false)
                return;

            m_Impl.Invoke(id, "EventButtonClicked", null, null);
        }

        /// <summary>
        /// Dispatches on the event name from EventUtil. Focus events track m_FocusedCtrl, arrow
        /// clicks report position and direction, and text edits report a text change. A null event
        /// argument reports EventSpinPosChanged with no parameters.
        /// </summary>
        private void OnSpin(object sender, EventArgs e)
        {
            string eventName = EventUtil.GetEventName(e);
            string id = GetObjectID(sender);

            if (e != null && eventName == "GotFocus") {
                m_FocusedCtrl = FindControl(id);
                m_Impl.Invoke(id, "EventGotFocus", null, null);
            }
            else if (e != null && eventName == "LostFocus") {
                // Clears the tracked control only if it is the one losing focus, so a LostFocus
                // from a different control does not drop the current one.
                if (FindControl(id) == m_FocusedCtrl)
                    m_FocusedCtrl = null;

                m_Impl.Invoke(id, "EventLostFocus", null, null);
            }
            else if (e != null && (eventName == "ButtonUpClicked" || eventName == "ButtonDownClicked")) {
                View ctrl = FindControl(id);
                TalretecParameterSet param = null;

                // When the spin shows no edit box, any value still typed into the previously
                // focused spin or spin-combo is committed before the arrow's position is reported.
                if (ctrl is Spin && !(ctrl as Spin).EditVisibility)
                    UpdateValueOfFocusedControl_for_HWP10_3362();

                Spin spin = sender as Spin;
                if (spin != null) {
                    param = new TalretecParameterSet((int)UItem.Count);
                    // Pos carries the current value, and Dir is 1 for the up arrow and -1 for the
                    // down arrow. A sender that is not a Spin sends a null parameter set.
                    param.SetDouble((int)UItem.Pos, (int)ScriptType.Double, spin.Cur);
                    param.SetInt((int)UItem.Dir, (int)ScriptType.Int32, eventName == "ButtonUpClicked" ? 1 : -1);
                }

                m_Impl.Invoke(id, "EventSpinPosChanged", param, null);

                if (param != null) {
                    param.Dispose();
                }
            }
            else if (e != null && eventName == "TextChanged") {
                // Data2 of the control's properties is true only for the duration of the forwarded
                // text-change call and is set back to false afterwards.
                Properties prop = GetControlProperties(id);
                prop.Data2 = true;

                m_Impl.Invoke(id, "EventSpinTextChanged", null, null);

                prop.Data2 = false;
            }
            else if (e == null) {
                m_Impl.Invoke(id, "EventSpinPosChanged", null, null);
            }
        }

        /// <summary>
        /// Commanding and TextChanged share this handler. Only the event names TextChanged and
        /// SelectionChanged lead to calls, and text changes get the same Data2 bracket as OnSpin.
        /// </summary>
        private void OnCombo(object sender, EventArgs e)
        {
            string eventName = EventUtil.GetEventName(e);
            string id = GetObjectID(sender);

            if (eventName == "TextChanged") {
                Properties prop = GetControlProperties(id);

                prop.Data2 = true;
                m_Impl.Invoke(GetObjectID(sender), "EventComboTextChanged", null, null);
                prop.Data2 = false;
            }
            else if (eventName == "SelectionChanged") {
                m_Impl.Invoke(id, "EventComboSelChanged", null, null);
            }
        }

        private void OnComboDropDownOpened(object sender, EventArgs e)
        {
            m_Impl.Invoke(GetObjectID(sender), "EventComboDropDownOpened", null, null);
        }

        /// <summary>
        /// Only Return is translated. The implementation first gets SetFocus for the combo, then
        /// the key goes through PreTranslateMessage as message 256 with VK_RETURN. If the
        /// implementation consumes it, e.Handled stops the combo's own handling.
        /// </summary>
        private void OnComboPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e != null) {
                int virtualKeyCode = 0;

                if (e.Key == Key.Return)
                    virtualKeyCode = Native.VK_RETURN;

                if (virtualKeyCode != 0) {
                    m_Impl.Invoke(GetObjectID(sender), "SetFocus", null, null);

                    if (PreTranslateMessage(256, new IntPtr(virtualKeyCode), new IntPtr(0)))
                        e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Events that arrive once the implementation has been cleared are ignored. Focus, text and
        /// password changes each map to one event name; see PreviewKeyDown below for keys.
        /// </summary>
        private void OnEdit(object sender, EventArgs e)
        {
            if (m_Impl == null)
                return;

            string eventName = EventUtil.GetEventName(e);

            if (eventName == "GotFocus") {
                m_Impl.Invoke(GetObjectID(sender), "EventGotFocus", null, null);
            }
            else if (eventName == "LostFocus") {
                m_Impl.Invoke(GetObjectID(sender), "EventLostFocus", null, null);
            }
            else if (eventName == "TextChanged" || eventName == "PasswordChanged") {
                m_Impl.Invoke(GetObjectID(sender), "EventEditTextChanged", null, null);
            }
            else if (eventName == "PreviewKeyDown") {
                TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
                KeyEventArgs keyEvent = e as KeyEventArgs;
                // Key.System is replaced by SystemKey so Alt combinations report the real key. The
                // virtual-key code is sent under EventListKeyDown, the same name lists use.
                int keyCode = KeyInterop.VirtualKeyFromKey(keyEvent.Key == Key.System ? keyEvent.SystemKey : keyEvent.Key);
                param.SetInt((int)UItem.KeyCode, (int)ScriptType.Int32, keyCode);

                m_Impl.Invoke(GetObjectID(sender), "EventListKeyDown", param, null);

                param.Dispose();
            }
        }

        /// <summary>
        /// Forwards inner text changes only while the edit's IsEventLock is set; otherwise they are
        /// left to the normal TextChanged path.
        /// </summary>
        private void OnInnerEdit(object sender, EventArgs e)
        {
            if (m_Impl == null)
                return;

            Edit edit = sender as Edit;
            if (edit == null || edit.IsEventLock == false)
                return;

            m_Impl.Invoke(GetObjectID(sender), "EventEditTextChanged", null, null);
        }

        /// <summary>
        /// Right-button release is subscribed on the native element, so that sender is the native
        /// list and resolves through the native-to-ID entry added at registration. Key events send
        /// the virtual-key code at KeyCode.
        /// </summary>
        private void OnList(object sender, EventArgs e)
        {
            string eventName = EventUtil.GetEventName(e);
            string eventID = GetObjectID(sender);

            if (eventName == "SelectionChanged") {
                m_Impl.Invoke(eventID, "EventListSelChanged", null, null);

            }
            else if (eventName == "MouseRightButtonUp") {
                m_Impl.Invoke(eventID, "EventMouseRButtonUp", null, null);
            }
            else if (eventName == "CheckStateChanged") {
                m_Impl.Invoke(eventID, "EventListCheckChanged", null, null);
            }
            else if (eventName == "KeyDown") {
                TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
                KeyEventArgs keyEvent = e as KeyEventArgs;
                int keyCode = KeyInterop.VirtualKeyFromKey(keyEvent.Key == Key.System ? keyEvent.SystemKey : keyEvent.Key);
                param.SetInt((int)UItem.KeyCode, (int)ScriptType.Int32, keyCode);

                m_Impl.Invoke(eventID, "EventListKeyDown", param, null);

                param.Dispose();
            }
        }

        /// <summary>
        /// Reports the toggled item's index at Index, then selects that row. Any selection change
        /// this triggers therefore happens after EventListCheckChanged.
        /// </summary>
        private void OnListCheckStateChanged(object sender, ItemEventArgs<int> e)
        {
            TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
            param.SetInt((int)UItem.Index, (int)ScriptType.Int32, e.EventData);
            m_Impl.Invoke(GetObjectID(sender), "EventListCheckChanged", param, null);

            if (sender as List != null)
                (sender as List).SelectedIndex = e.EventData;

            param.Dispose();
        }

        private void OnListItemDbClicked(object sender, MouseButtonEventArgs e)
        {
            m_Impl.Invoke(GetObjectID(sender), "EventListItemDbClicked", null, null);
        }

        /// <summary>
        /// A pick in the popup list clears the group's don't-care state and refreshes the group
        /// button's content. No event is sent to the implementation here.
        /// </summary>
        private void OnGroupList(object sender, EventArgs e)
        {
            object buttonTmp;
            if (m_ObjectBuddys.TryGetValue(sender, out buttonTmp)) {
                List list = sender as List;
                XGroupButton button = buttonTmp as XGroupButton;
                if (button != null && list != null && list.SelectedItem != null) {
                    
                    string id = GetObjectID(sender);
                    SetDontcare(id, false);

                    button.UpdateContent();
                }
            }
        }

        /// <summary>
        /// Every event carries the first selected index at Index, or -1 when nothing is selected.
        /// Key events add the virtual-key code at item 2.
        /// </summary>
        private void OnListView(object sender, RoutedEventArgs e)
        {
            string eventName = EventUtil.GetEventName(e);
            string eventID = GetObjectID(sender);
            Talretec.Controls.Widgets.ListView listView = (Talretec.Controls.Widgets.ListView)sender;
            TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
            param.SetInt((int)UItem.Index, (int)ScriptType.Int32, listView.SelectedIndexes.Count > 0 ? listView.SelectedIndexes[0] : -1);

            if (eventName == "SelectionChanged") {
                m_Impl.Invoke(eventID, "EventListViewSelChanged", param, null);
            }
            else if (eventName == "ItemClicked") {
                m_Impl.Invoke(eventID, "EventListViewItemClicked", param, null);
            }
            else if (eventName == "ItemDbClicked") {
                m_Impl.Invoke(eventID, "EventListViewItemDbClicked", param, null);
            }
            else if (eventName == "HeaderDbClicked") {
                m_Impl.Invoke(eventID, "EventListViewHeaderDbClicked", param, null);
            }
            else if (eventName == "KeyDown") {
                KeyEventArgs keyEvent = e as KeyEventArgs;
                int keyCode = KeyInterop.VirtualKeyFromKey(keyEvent.Key == Key.System ? keyEvent.SystemKey : keyEvent.Key);
                param.SetInt(2, (int)ScriptType.Int32, keyCode);

                m_Impl.Invoke(eventID, "EventListViewKeyDown", param, null);
            }
            else if (eventName == "PreviewMouseRightButtonUp") {
                m_Impl.Invoke(eventID, "EventListViewMouseRButtonUp", param, null);
            }
            else if (eventName == "GotFocus") {
                m_Impl.Invoke(eventID, "EventGotFocus", param, null);
            }

            param.Dispose();
        }

        private void OnSlider(object sender, EventArgs e)
        {
            m_Impl.Invoke(GetObjectID(sender), "EventSliderPosChanged", null, null);
        }

        /// <summary>
        /// For presses with only Ctrl held and a key in either listed range, the focused element is
        /// remembered before the tab switches, so OnTab can store it as the left page's focus
        /// target.
        /// </summary>
        private void OnTabKeyDown(object sender, KeyEventArgs e)
        {
            Tab tab = FindControl(m_PropertySheetTabID) as Tab;
            if (tab != null && EventUtil.GetEventName(e) == "KeyDown") {
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Control
                    && ((35 <= (int)e.Key && (int)e.Key <= 43) || (75 <= (int)e.Key && (int)e.Key <= 83))) {
                    if (tab.SelectedTabItem != null) {
                        m_LastKeyBoardFocusedElement = FocusManager.GetFocusedElement(GetNativeImpl());
                    }
                }
            }
        }

        /// <summary>
        /// On a tab change, the page being left records which element had focus: the one captured
        /// by OnTabKeyDown if there is one, otherwise the current one. Pending spin input is then
        /// committed, EventTabSelChanged is sent, and focus for the new page is applied later at
        /// ContextIdle, after the dispatcher finishes higher-priority work such as layout.
        /// </summary>
        private void OnTab(object sender, EventArgs e)
        {
            if (m_XDialogClosing)
                return;

            string eventName = EventUtil.GetEventName(e);
            Tab tab = FindControl(m_PropertySheetTabID) as Tab;
            if (tab != null) {

                if (eventName == "SelectionChanged") {
                    const int useDispachFocusWithNativeSelectionChangedFunc = 1;
                    if (useDispachFocusWithNativeSelectionChangedFunc != 0) {
                        // PrevSelectedTabItem is null on the first selection, and then no info is
                        // taken.
                        InitFocusInfo info = tab.PrevSelectedTabItem != null ? GetInitFocusInfo(tab.PrevSelectedTabItem.Id) : null;
                        // A captured Ctrl+key element takes precedence over whatever has focus
                        // now, and it is consumed once it has been stored.
                        if (m_LastKeyBoardFocusedElement != null && info != null) {
                            info.LastFocusedElement = m_LastKeyBoardFocusedElement;
                            m_LastKeyBoardFocusedElement = null;
                        }
                        else {
                            if (tab.PrevSelectedTabItem != null && info != null)
                                info.LastFocusedElement = FocusManager.GetFocusedElement(GetNativeImpl());
                        }
                    }

                    // Commits pending spin input before the implementation reacts to the page
                    // change.
                    UpdateValueOfFocusedControl_for_HWP10_3362();

                    m_Impl.Invoke(GetObjectID(sender), "EventTabSelChanged", null, null);

                    if (useDispachFocusWithNativeSelectionChangedFunc != 0) {
                        Dispatcher.CurrentDispatcher.BeginInvoke(
                            DispatcherPriority.ContextIdle, new Action(() => { InitPageFocus(); }));
                    }
                }
            }
        }

        /// <summary>
        /// When a context menu opened by PopupContextMenu has a positive control ID, the click is
        /// reported as EventCtrlMenuItemClicked with that ID at item 1. Otherwise, including IDs of
        /// 0 or below, it is a plain EventMenuItemClicked. Menu items that are not mapped resolve
        /// to their own Id through GetObjectID.
        /// </summary>
        private void OnMenu(object sender, EventArgs e)
        {
            if (m_ContextMenu != null) {
                int ctrlId = int.Parse(m_ContextMenu.Id);
                if (ctrlId > 0) {
                    TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
                    param.SetInt(1, (int)ScriptType.Int32, ctrlId);

                    m_Impl.Invoke(GetObjectID(sender), "EventCtrlMenuItemClicked", param, null);

                    param.Dispose();
                    return;
                }
            }

            m_Impl.Invoke(GetObjectID(sender), "EventMenuItemClicked", null, null);
        }

        /// <summary>
        /// Detaches every named item's handler and the Closed handler, then forgets the menu, so
        /// FindControl stops searching it. PopupContextMenu also calls this directly, with null
        /// arguments, when a new menu replaces the old one.
        /// </summary>
        private void OnContextMenuClosed(object sender, RoutedEventArgs e)
        {
            if (m_ContextMenu == null)
                return;

            foreach (View item in m_ContextMenu.Children) {
                if (item == null || item.Id == "")
                    continue;

                MenuItemBase menuItem = item as MenuItemBase;
                if (menuItem != null) {
                    menuItem.Commanding -= new EventHandler(OnMenu);
                }
            }

            m_ContextMenu.Closed -= new RoutedEventHandler(OnContextMenuClosed);
            m_ContextMenu = null;
        }

        /// <summary>
        /// Turns absolute positions into deltas. The first event for a control only records its
        /// position, a repeat of the last position is dropped, and later events send currentPos
        /// minus lastPos. For example, positions 10, 10, 14 send nothing, nothing, then 4.
        /// </summary>
        private void OnScroll(object sender, RoutedEventArgs e)
        {
            string id = GetObjectID(sender);
            ScrollData scrollData = GetControlProperties(id).Data1 as ScrollData;
            scrollData.Update();
            int currentPos = scrollData.GetScrollPos();

            int lastPos = -1;

            foreach (KeyValuePair<string, int> pair in m_ScrollBarLastPos) {
                if (pair.Key.Equals(id)) {
                    lastPos = pair.Value;

                    if (currentPos == lastPos) {
                        return;
                    }
                    else {
                        break;
                    }
                }
            }

            // Remove followed by Add overwrites the stored position whether or not an entry
            // existed.
            m_ScrollBarLastPos.Remove(id);
            m_ScrollBarLastPos.Add(id, currentPos);

            // With no earlier position there is nothing to subtract from. A stored -1 is treated
            // the same way.
            if (lastPos == -1) {
                return;
            }

            TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
            param.SetInt((int)UItem.Pos, (int)ScriptType.Int32, currentPos - lastPos);
            m_Impl.Invoke(id, "EventScrollChanged", param, null);
            param.Dispose();
        }

        /// <summary>
        /// On Loaded, the control's helper is asked to repaint via UpdateWindow through _Invoke. A
        /// routed event named MouseLeftButtonUp acts like a radio click: group bookkeeping, then
        /// EventButtonClicked.
        /// </summary>
        private void OnCanvas(object sender, RoutedEventArgs e)
        {
            string name = e.RoutedEvent.Name;
            string id = GetObjectID(sender);

            if (name == "Loaded") {
                TalretecParameterSet set0 = null;
                TalretecParameterSet set1 = null;
                _Invoke(id, "UpdateWindow", ref set0, ref set1);
            }
            else if (name == "MouseLeftButtonUp") {
                if (IsGroupButton(id)) {
                    CheckGroupButtons(id);
                }

                m_Impl.Invoke(id, "EventButtonClicked", null, null);
           }
        }

        /// <summary>
        /// Handlers sit on the native tree element, so senders resolve through its native-to-ID
        /// entry. Key codes follow the same System-key rule as edits.
        /// </summary>
        private void OnTree(object sender, RoutedEventArgs e)
        {
            string eventName = EventUtil.GetEventName(e);
            string eventID = GetObjectID(sender);

            if (eventName == "SelectedItemChanged") {
                m_Impl.Invoke(eventID, "EventTreeViewSelChanged", null, null);
            }
            else if (eventName == "MouseRightButtonUp") {
                m_Impl.Invoke(eventID, "EventTreeViewMouseRButtonUp", null, null);
            }
            if (eventName == "KeyDown") {
                TalretecParameterSet param = new TalretecParameterSet((int)UItem.Count);
                KeyEventArgs keyEvent = e as KeyEventArgs;
                int keyCode = KeyInterop.VirtualKeyFromKey(keyEvent.Key == Key.System ? keyEvent.SystemKey : keyEvent.Key);
                param.SetInt((int)UItem.KeyCode, (int)ScriptType.Int32, keyCode);

                m_Impl.Invoke(eventID, "EventTreeVieKeyDown", param, null);
                param.Dispose();
            }
        }

        private void OnDate(object sender, EventArgs e)
        {
            // TestControl 빌드 오류 회피 임시코드
        }

        //---------------------------------------------------------
        // Message
        //---------------------------------------------------------
        private bool IsPropertySheetMethod(string method)
        {
            // InvokeFunc redirects these two tab-title methods to the recorded Tab control,
            // whatever ID the caller passed.
            return method == "SetTabTitle" || method == "GetTabTitle";
        }

        // cloneIndex를 고려하지 않는 함수
        // cloneIndex가 필요할 경우 FindControl(string id, int cloneIndex) 버전 사용
        private View FindControl(string id)
        {
            // clone control은 visible인 control을 리턴
            if (IsCloneControl(id)) {
                // Copies are checked from #1 upward and the first shown one wins. The scan stops
                // at the first missing index, so with only #1 and #3 present, #3 is never reached.
                for (int i = 1, max = 5; i <= max; i++) {
                    View ctrl = FindControl(id, i);
                    if (ctrl == null)
                        break;

                    if (ctrl.Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                        return ctrl;
                }
                return null;
            }

            return FindControl(id, 0);
        }

        // cloneIndex를 고려하는 함수
        private View FindControl(string id, int cloneIndex)
        {
            // Clone index n maps to the ID with #n appended; for example, index 2 on X looks up
            // X#2. The open context menu is searched when the dialog tree has no match.
            if (cloneIndex > 0)
                id += ("#" + cloneIndex.ToString());

            View ctrl = (View)Find(id, true);
            if (ctrl == null && m_ContextMenu != null)
                ctrl = (View)m_ContextMenu.Find(id, true);

            return ctrl;
        }

        /// <summary>
        /// Public entry for calls from the implementation side. Invalidate, PostMessage and
        /// async-capable methods called off the UI thread are queued and reported as handled at
        /// once; everything else runs synchronously through _Invoke.
        /// </summary>
        public bool Invoke(string id, string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (InvokeAsync(id, method, ref args, ref result))
                return true;

            return _Invoke(id, method, ref args, ref result);
        }

        /// <summary>
        /// Resolution order: forbidden check, subclass hook, tab-title redirect, dialog-level
        /// methods for the dialog's own ID, then a per-control helper. Forbidden, hooked and
        /// dialog-handled calls return true. Otherwise the helper's result is returned, or false
        /// when no control or helper matches the ID.
        /// </summary>
        private bool InvokeFunc(string id, string method, TalretecParameterSet args, TalretecParameterSet result)
        {
            // Forbidden calls report true, so callers cannot tell them from handled ones, and args
            // and result are left untouched.
            if (IsForbiddenMethod(id, method))
                return true;

            if (OnUserDefinedMethod(method, ref args, ref result) == true)
                return true;

            if (IsPropertySheetMethod(method)) {
                id = m_PropertySheetTabID;
            }

            ViewHelper helper = null;
            View view = null;

            if (id == m_ID) {
                // Without dynamic allocation, the dialog ignores a Dispose request addressed to
                // itself.
                if (method == "Dispose" && !m_DynamicAllocation)
                    return true;

                // Only the base initialization runs here, and only while IsInit is false; the
                // implementation's init is not called.
                if (method == "OnInitDialog" && !IsInit) {
                    base.OnInitDialog();
                    return true;
                }

                if (method == "ResetDefaultFocus") {
                    // args item 1 names the page whose focus info is forgotten. Null or empty
                    // means the common page.
                    ResetInitFocusInfo(args.GetString(1));
                    return true;
                }

                if (method == "OnCheckValidateValue") {
                    result.SetInt(1, (int)ScriptType.Bool, OnCheckValidateValue() ? 1 : 0);
                    return true;
                }

                helper = new DialogHelper(this);
            }
            else if ((view = FindControl(id)) != null) {
                // GetParent on a control is answered by asking the dialog itself for its window
                // handle.
                if (method == "GetParent")
                    return Invoke(m_ID, "GetHWnd", ref args, ref result);

                helper = GetControlHelper(view);

                // Records the control as its page's focus target, which InitFocus uses while that
                // page's initCount is zero.
                if (method == "SetFocus")
                    SetInitFocusInfo(id);
            }

            bool isForbidden = false;
            if (helper != null) {
                // The helper is cached and shared across calls, so its data source, properties and
                // implementation are refreshed on every call.
                helper.DataSource = GetControlDataSource(id);
                helper.Properties = GetControlProperties(id);
                helper.XControlImpl = m_Impl;
                // Collapse mode applies when either the AllControls marker or this control's base
                // ID is registered.
                helper.VisibilityCollapse = IsVisibilityCollapseControl(AllControls) || IsVisibilityCollapseControl(id);

                // The helper runs with the event lock pushed before the call and popped after it.
                helper.PushEventLock(true);
                isForbidden = helper.Invoke(method, ref args, ref result);
                helper.PopEventLock();
            }

            return isForbidden;
        }

        private delegate bool InvokeDelegator(string id, string method, TalretecParameterSet args, TalretecParameterSet result);

        /// <summary>
        /// On the UI thread the call runs inline. From another thread it is marshalled
        /// synchronously with Dispatcher.Invoke at SystemIdle priority, so the caller blocks until
        /// the UI thread has run all higher-priority work. A null or non-bool result counts as
        /// false.
        /// </summary>
        protected virtual bool _Invoke(string id, string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            bool isForbidden = false;

            if (Application.Current.Dispatcher.CheckAccess()) {
                isForbidden = InvokeFunc(id, method, args, result);
            }
            else {
                InvokeDelegator task = new InvokeDelegator(InvokeFunc);
                object taskResult = Application.Current.Dispatcher.Invoke(
                    task, DispatcherPriority.SystemIdle, new object[] { id, method, args, result });
                if (taskResult != null && taskResult is bool) {
                    isForbidden = (bool)taskResult;
                }
            }

            return isForbidden;
        }

        /// <summary>
        /// Invalidate and PostMessage are always queued, even on the UI thread. Other methods are
        /// queued only when called off the UI thread and IsMethodThatSupportAsync allows them,
        /// which the base class never does.
        /// </summary>
        private bool InvokeAsync(string id, string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            bool force = false;
            if (method == "Invalidate" || method == "PostMessage") {
                force = true;
            }

            if (force) {
                PostMessage(id, method, ref args, ref result);
                return true;
            }

            if (Application.Current.Dispatcher.Thread != System.Threading.Thread.CurrentThread
                && IsMethodThatSupportAsync(method)) {
                PostMessage(id, method, ref args, ref result);
                return true;
            }

            return false;
        }

        protected virtual bool IsMethodThatSupportAsync(string method)
        {
            return false;
        }

        /// <summary>
        /// Args are cloned into a new CALL_SET that the message carries. The result argument is not
        /// passed on, so queued calls produce no output. Background priority runs the call after
        /// normal-priority UI work.
        /// </summary>
        protected void PostMessage(string id, string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            Message message = new Message();
            message.ControlID = id;
            message.Method = method;

            if (args != null) {
                message.Args = new TalretecParameterSet((int)DialogParameter.CALL_SET);
                args.Clone(message.Args);
            }

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action<Message>(OnMessage), message);
        }

        /// <summary>
        /// Remove followed by Add makes this an overwrite, so registering an object again replaces
        /// its ID instead of throwing.
        /// </summary>
        private void AddObjectID(object obj, string id)
        {
            m_ObjectIDs.Remove(obj);
            m_ObjectIDs.Add(obj, id);
        }

        /// <summary>
        /// Linear scan comparing keys with Equals. Unmapped menu items fall back to their own Id;
        /// any other unknown sender gives an empty string.
        /// </summary>
        private string GetObjectID(object obj)
        {
            foreach (KeyValuePair<object, string> pair in m_ObjectIDs) {
                if (pair.Key.Equals(obj)) {
                    return pair.Value;
                }
            }

            MenuItemBase menuItem = obj as MenuItemBase;
            if (menuItem != null)
                return menuItem.Id;

            return "";
        }


        //---------------------------------------------------------
        // Security - FobiddenMethod(Action)
        //---------------------------------------------------------
        public void AddForbiddenMethod(string method)
        {
            // A bare method name blocks that method for every ID. Duplicates are ignored.
            if (!m_FobiddenMethods.ContainsKey(method)) {
                m_FobiddenMethods.Add(method, 1);
            }
        }

        public void AddForbiddenMethod(string id, string method)
        {
            // The key is a plain concatenation of ID and method, so ID ab with method c and ID a
            // with method bc both produce the key abc.
            string key = id + method;
            if (!m_FobiddenMethods.ContainsKey(key)) {
                m_FobiddenMethods.Add(id + method, 1);
            }
        }

        public void RemoveForbiddenMethod(string method)
        {
            m_FobiddenMethods.Remove(method);
        }

        public void RemoveForbiddenMethod(string id, string method)
        {
            m_FobiddenMethods.Remove(id + method);
        }

        private bool IsForbiddenMethod(string id, string method)
        {
            // Either a global entry for the method or an entry for this exact ID plus method
            // forbids the call. Clone suffixes are not stripped here.
            if (m_FobiddenMethods.ContainsKey(method) || m_FobiddenMethods.ContainsKey(id + method))
                return true;

            return false;
        }

        //---------------------------------------------------------
        // RadioButton
        //---------------------------------------------------------
        public void AddNormalButton(string id)
        {
            // Register base IDs. Lookups strip a #n suffix, and Dictionary.Add throws when an ID
            // is added twice.
            m_NormalButtons.Add(id, 1);
        }

        private bool IsNormalButton(string id)
        {
            return m_NormalButtons.ContainsKey(NormalizeID(id));
        }

        public void AddGroupButton(string id, int groupID)
        {
            // The groupID value ties buttons into one exclusive group. The same ID cannot join two
            // groups, because Add throws on a duplicate.
            m_GroupButtons.Add(id, groupID);
        }
        private bool IsGroupButton(string id)
        {
            // A null ID counts as not grouped, and a clone suffix is stripped before the lookup.
            return id != null && m_GroupButtons.ContainsKey(NormalizeID(id));
        }

        /// <summary>
        /// The group of checkedID is found by exact key, so a suffixed clone ID that is not itself
        /// a key finds no group and nothing changes. Otherwise, every member of that group that is
        /// a Radio, Button or XCanvas is checked only when its Id equals checkedID. With A and B in
        /// group 2, clicking B unchecks A and checks B.
        /// </summary>
        private void CheckGroupButtons(string checkedID)
        {
            int checkedGruopID = -1;

            foreach (KeyValuePair<string, int> pair in m_GroupButtons) {
                if (pair.Key.Equals(checkedID)) {
                    checkedGruopID = pair.Value;
                }
            }

            if (checkedGruopID == -1)
                return;

            foreach (KeyValuePair<string, int> pair in m_GroupButtons) {
                if (checkedGruopID == pair.Value) {
                    View itemview = FindControl(pair.Key);

                    Radio radio = itemview as Radio;
                    if (radio != null) {
                        radio.IsChecked = (radio.Id == checkedID);
                        continue;
                    }

                    Talretec.Controls.Widgets.Button button = itemview as Talretec.Controls.Widgets.Button;
                    if (button != null) {
                        button.IsChecked = (button.Id == checkedID);
                        continue;
                    }
                    
                    XCanvas canvas = itemview as XCanvas;
                    if(canvas != null) {
                        canvas.IsChecked = (canvas.Id == checkedID);
                    }
                }
            }
        }

        /// <summary>
        /// Focuses the first checked Button member of the same group, in dictionary order. Members
        /// that are not Button widgets, or a group with none checked, leave focus where it is.
        /// </summary>
        private void SetFocusToSelectedItemInGroup(string id)
        {
            int groupId = -1;

            foreach (KeyValuePair<string, int> pair in m_GroupButtons) {
                if (pair.Key.Equals(id)) {
                    groupId = pair.Value;
                }
            }

            if (groupId == -1)
                return;

            foreach (KeyValuePair<string, int> pair in m_GroupButtons) {
                if (groupId == pair.Value) {
                    Talretec.Controls.Widgets.Button button = FindControl(pair.Key) as Talretec.Controls.Widgets.Button;
                    if (button != null && button.IsChecked == true) {
                        button.Focus();
                        return;
                    }
                }
            }
        }

        //---------------------------------------------------------
        // VisibilityCollapseControl
        //---------------------------------------------------------
        public void AddVisibilityCollapseControl(string id)
        {
            // Each ID may be registered once; a clone suffix on a looked-up ID is stripped before
            // the check.
            m_VisibilityCollapseControls.Add(id, 1);
        }

        private bool IsVisibilityCollapseControl(string id)
        {
            return m_VisibilityCollapseControls.ContainsKey(NormalizeID(id));
        }

        //---------------------------------------------------------
        // Clone Control
        //---------------------------------------------------------
        public void AddCloneControl(string id)
        {
            m_CloneControls.Add(id, 1);
        }

        private bool IsCloneControl(string id)
        {
            // The lookup strips any #n suffix, so X#3 counts as a clone when X is registered.
            return m_CloneControls.ContainsKey(NormalizeID(id));
        }

        //---------------------------------------------------------
        // Control Property, Data
        //---------------------------------------------------------
        public void SetControlDataSource(string id, DataSource data)
        {
            // Data sources are stored per exact ID string, and GetControlInfo creates the entry if
            // the ID is new.
            GetControlInfo(id).DataSource = data;
        }

        protected DataSource GetControlDataSource(string id)
        {
            return GetControlInfo(id).DataSource;
        }

        protected Properties GetControlProperties(string id)
        {
            ControlInfo info = GetControlInfo(id);

            // Properties are created on first request, so callers such as SetDontcare and the
            // handlers always receive an object.
            if (info.Properties == null)
                info.Properties = new Properties();

            return info.Properties;
        }


        //---------------------------------------------------------
        // Focus InitPage
        //---------------------------------------------------------
        private void ResetInitFocusInfo(string pageId)
        {
            // Here an empty page means the common page, while GetInitFocusInfo returns null for an
            // empty ID.
            if (pageId == null || pageId == "")
                pageId = CommonPageID;

            m_PageInitFocus.Remove(pageId);
        }

        private InitFocusInfo GetInitFocusInfo(string pageId)
        {
            if (pageId == null || pageId == "")
                return null;

            InitFocusInfo info = null;
            // Creates and stores a fresh entry on first access, so a page's first visit takes the
            // first-visit path of InitFocus.
            if (!m_PageInitFocus.TryGetValue(pageId, out info)) {
                info = new InitFocusInfo();
                info.PageID = pageId;
                m_PageInitFocus.Add(pageId, info);
            }

            return info;
        }

        private void SetInitFocusInfo(string ctrlId)
        {
            if (ctrlId == null || ctrlId == "")
                return;

            // IDs of the form page::control attach to that page; for example, P1::Edit is stored
            // in full under page P1. IDs with no prefix, or starting with ::, go to the common
            // page.
            int pos = ctrlId.IndexOf("::");
            if (pos > 0) {
                string pageId = ctrlId.Remove(pos);
                GetInitFocusInfo(pageId).ControlID = ctrlId;
            }
            else {
                GetInitFocusInfo(CommonPageID).ControlID = ctrlId;
            }
        }

        /// <summary>
        /// Never returns null. A missing ID gets a new ControlInfo stored under that exact string,
        /// so IDs with and without a clone suffix get separate entries.
        /// </summary>
        protected ControlInfo GetControlInfo(string id)
        {
            ControlInfo info;
            if (m_ControlInfos.TryGetValue(id, out info)) {
                return info;
            }

            info = new ControlInfo();
            m_ControlInfos.Add(id, info);

            return info;
        }

        /// <summary>
        /// Builds a helper from the exact runtime type and caches it per View. A type without a
        /// branch gives null, which is not cached, and InvokeFunc then returns false for that
        /// control.
        /// </summary>
        protected ViewHelper GetControlHelper(View view)
        {
            ViewHelper helper = null;
            if (m_ControlHelpers.TryGetValue(view, out helper)) {
                return helper;
            }

            Type viewType = view.GetType();

            if (typeof(Talretec.Controls.Widgets.Button) == viewType
                || typeof(Talretec.Controls.Widgets.DialogButton) == viewType
                || typeof(XButton) == viewType) {
                if (typeof(Talretec.Controls.Widgets.Button) == viewType)
                    helper = new ButtonHelper((Talretec.Controls.Widgets.Button)view);
                else if (typeof(Talretec.Controls.Widgets.DialogButton) == viewType)
                    helper = new DialogButtonHelper((Talretec.Controls.Widgets.DialogButton)view);
                else if (typeof(XButton) == viewType)
                    helper = new XButtonHelper((XButton)view);
            }
            else if (typeof(XGroupButton) == viewType) {
                helper = new XGroupButtonHelper((XGroupButton)view);
            }
            else if (typeof(ColorButton) == viewType) {
                helper = new ColorButtonHelper((ColorButton)view);
            }
            else if (typeof(Radio) == viewType) {
                helper = new RadioHelper((Radio)view);
            }
            else if (typeof(Check) == viewType) {
                helper = new CheckHelper((Check)view);
            }
            else if (typeof(Spin) == viewType) {
                helper = new SpinHelper((Spin)view);
            }
            else if (typeof(Talretec.Controls.Widgets.SpinCombo) == viewType) {
                helper = new SpinComboHelper((Talretec.Controls.Widgets.SpinCombo)view);
            }
            else if (typeof(XLineStyleCombo) == viewType) {
                helper = new XLineStyleComboHelper((XLineStyleCombo)view);
            }
            else if (typeof(XArrowSizeCombo) == viewType) {
                helper = new XArrowSizeComboHelper((XArrowSizeCombo)view);
            }
            else if (typeof(Combo) == viewType) {
                helper = new ComboHelper((Combo)view);
            }
            else if (typeof(IncSearchCombo) == viewType) {
                helper = new IncSearchComboHelper((IncSearchCombo)view);
            }
            else if (typeof(Talretec.Controls.Widgets.Edit) == viewType) {
                helper = new EditHelper((Talretec.Controls.Widgets.Edit)view);
            }
            else if (typeof(RichEdit) == viewType) {
                helper = new RichEditHelper((RichEdit)view);
            }
            else if (typeof(Password) == viewType) {
                helper = new PasswordHelper((Password)view);
            }
            else if (typeof(List) == viewType) {
                helper = new ListHelper((List)view);
            }
            else if (typeof(XStyleListView) == viewType) {
                helper = new XStyleListViewHelper((XStyleListView)view);
            }
            else if (typeof(XPrinterList) == viewType) {
                helper = new XPrinterListHelper((XPrinterList)view);
            }
            else if (typeof(Talretec.Controls.Widgets.ListView) == viewType) {
                helper = new ListViewHelper((Talretec.Controls.Widgets.ListView)view);
            }
            else if (typeof(XTreeView) == viewType) {
                helper = new XTreeViewHelper((XTreeView)view);
            }
            else if (typeof(Talretec.Controls.Widgets.TreeView) == viewType) {
                helper = new TreeViewHelper((Talretec.Controls.Widgets.TreeView)view);
            }
            else if (typeof(XCanvas) == viewType) {
                helper = new XCanvasHelper((XCanvas)view);
            }
            else if (typeof(MenuItemBase) == viewType) {
                helper = new MenuItemHelper((MenuItemBase)view);
            }
            else if (typeof(Tab) == viewType) {
                helper = new TabHelper((Tab)view);
            }
            else if (typeof(Talretec.Controls.Widgets.Label) == viewType) {
                helper = new LabelHelper((Talretec.Controls.Widgets.Label)view);
            }
            else if (typeof(ScrollBar) == viewType) {
                helper = new ScrollBarHelper((ScrollBar)view);
            }
            else if (typeof(Talretec.Controls.Widgets.Slider) == viewType) {
                helper = new SliderHelper((Talretec.Controls.Widgets.Slider)view);
            }
            else if (typeof(Progress) == viewType) {
                helper = new ProgressHelper((Progress)view);
            }
            else if (typeof(Talretec.Controls.Panels.GroupBox) == viewType) {
                helper = new GroupBoxHelper((Talretec.Controls.Panels.GroupBox)view);
            }
            else if (typeof(Scroll) == viewType) {
                helper = new ScrollHelper((Scroll)view);
            }
            else if (typeof(Talretec.Controls.Widgets.DatePicker) == viewType) {
                helper = new DatePickerHelper((Talretec.Controls.Widgets.DatePicker)view);
            }
            else if (typeof(AttributeGrid) == viewType) {
                helper = new AttributeGridHelper((AttributeGrid)view);
            }

            if (helper != null) {
                m_ControlHelpers.Add(view, helper);
            }

            return helper;
        }

        //---------------------------------------------------------
        // Misc Sub-routines
        //---------------------------------------------------------
        protected void SetFocus(string id, bool withSelection = false)
        {
            // Focuses the control, or for a clone ID its first shown copy. An unknown ID does
            // nothing.
            View view = FindControl(id);
            if (view != null) {
                view.Focus();
            }
        }

        // 글상자일 경우 포커스 아웃시 글상자 OLE 강제 활성화 현상으로 인해 스핀 이전
        // 컨트롤 클릭시 값 적용되지 않는 버그 수정
        private void UpdateValueOfFocusedControl_for_HWP10_3362()
        {
            // Commits the text of the last focused Spin or SpinCombo into its Cur value when
            // Utility.IsSpinValueError reports no error. Nothing happens when no such control is
            // tracked.
            if (m_FocusedCtrl == null)
                return;

            if (m_FocusedCtrl is Spin) {
                Spin spin = m_FocusedCtrl as Spin;
                if (spin != null && Utility.IsSpinValueError(spin) == false) {
                    spin.Cur = spin.CurValue;
                }
            }
            else if (m_FocusedCtrl is Talretec.Controls.Widgets.SpinCombo) {
                Talretec.Controls.Widgets.SpinCombo spinCombo = m_FocusedCtrl as Talretec.Controls.Widgets.SpinCombo;
                if (spinCombo != null && Utility.IsSpinValueError(spinCombo) == false) {
                    spinCombo.Cur = spinCombo.CurValue;
                }
            }
        }

        private void SetDontcare(string id, bool dontcare)
        {
            // Properties are keyed by the mapped ID, so a buddy's click clears the owning
            // control's don't-care state.
            Properties prop = GetControlProperties(id);
            if (prop != null) {
                prop.IsDontcare = dontcare;
            }
        }

        private string NormalizeID(string id)
        {
            // Strips a clone suffix, so X#2 becomes X. An ID with no '#', or one starting with
            // '#', is returned unchanged.
            int pos = id.IndexOf('#');
            if (pos <= 0)
                return id;

            return id.Remove(pos);
        }

        // For HWP 10344 구글 웹하드 연동하기
        //  - IDD_DIALOG_SCAN_AND_RECOG, IDD_DIALOG_CHARACTERRECOG, SearchSourzeDialog에
        //    Help Button 클릭시 OnCancel이 호출되는 현상 수정을 위해
        //    ActiveDialog를 추적할 수 있도록 static 변수로 보관하는 방식으로 수정함
        public static Dialog GetActiveDialog()
        {
            // Null when no dialog is recorded as active, for example after the active one was
            // deactivated.
            return s_ActiveDialog;
        }

        // For HWP 10344 구글 웹하드 연동하기
        //  - Modeless 관련 메서드는 원래 UIBase에 붙어있는 메서드를 다른 곳에서는 사용하지 않아
        //    이곳으로 옮김.
        //  - 원래는 사용될 때 파라메터로 hDlg를 전달받아 했지만, 여기서 파라메터 설정때문에
        //    sourceHook 셋팅하는 WndProc에서 호출할 방법이 마땅히 없었기에 여기에 static 함수로 만듬.
        //  - 처음 호출할 때 필요한 파라메터는 engine, activedWindow.
        public static void OnFrameDeactivated_for_ModelessDialog(Talretec.Controls.Engine engine, IntPtr activedWindow)
        {
            // If the window being activated is a known modeless dialog, it is registered with the
            // dialog manager. Otherwise, if it is a frame window, modeless dialogs are brought to
            // the top; any other window leaves them as they are.
            Talretec.Controls.Views.Dialog modelessDialog = engine.DlgManager.GetModelessFromHwnd(activedWindow) as Talretec.Controls.Views.Dialog;
            if (modelessDialog != null)
                engine.DlgManager.RegisterModeless(modelessDialog);
            else {
                if (Utility.IsFrameHandle(activedWindow)) {
                    engine.DlgManager.BringToTopModeless();
                }
            }
        }

        //---------------------------------------------------------
        // Callback function from C++ XDialogManager
        //---------------------------------------------------------
        public bool GetDialogUI(int id, ref string json)
        {
            // Hands the request to the UI filter manager and always returns true.
            HwpUIFilterManagerCli.GetInstance().GetDialogUI(id, json);
            return true;
        }
    }

}
