/*
 * Wraps one native engine frame and forwards the app frame's calls to static HwpEngine functions.
 * The frame is created against the engine's app object, with the app frame as its site. Most
 * members read or write the FrameState that the State property fetches for m_Native, so counters
 * such as redraws, layouts, menu-tab changes and moves live in the engine rather than in this
 * object. The UpdateAction overloads refresh widgets by pulling the enabled state and the action's
 * UI values (checked, text, value, index, color) from the engine. Dispose destroys the native
 * frame and clears the pointer and site, so it comes last.
 */
using System;
using System.IO;
using HwpEngineNative;
using HwpEngineWrapper;
using Talretec.Controls.Widgets;

namespace HwpAppModule
{
    /// <summary>
    /// CHwpFrame의 Wrapping Class: the engine's frame behind an app frame (HwpFrame, its site),
    /// with its documents, active view, actions, printing and the widget states of its actions.
    /// </summary>
    public class HwpFrameProxy : IHwpFrameProxy, IDisposable
    {
        /// <summary>
        /// Native frame this proxy owns; it is created in the constructor and destroyed only in
        /// Dispose.
        /// </summary>
        unsafe CHwpFrame* m_Native;
        /// <summary>
        /// App frame that receives the engine's calls; the same object is handed to the engine at
        /// creation and returned by GetSite.
        /// </summary>
        IHwpFrameSiteCli m_Site;

        public unsafe HwpFrameProxy(IHwpFrameSiteCli site)
        {
            m_Site = site;
            // The frame is registered with the app object from GetApp, the same object Dispose
            // passes to DestroyFrame.
            m_Native = HwpEngine.CreateFrame(HwpEngine.GetApp(), site);
        }

        unsafe public CHwpFrame* GetNativeFrame()
        {
            return m_Native;
        }

        /// <summary>
        /// Exposes the pointer as an opaque handle, which HwpFrameCompMgrCli stores as its frame;
        /// it is zero after Dispose.
        /// </summary>
        public unsafe IntPtr GetNativeFrameHandle()
        {
            return (IntPtr)m_Native;
        }

        public IHwpFrameSiteCli GetSite()
        {
            return m_Site;
        }

        /// <summary>
        /// Fetched anew on each access rather than cached; methods that touch several fields take
        /// it once into a local.
        /// </summary>
        unsafe FrameState State
        {
            get { return HwpEngine.Frame(m_Native); }
        }

        public unsafe void SetActive()
        {
            HwpEngine.FrameSetActive(m_Native);
        }

        public void NotifyFrameCreated()
        {
            // Clearing the flag before activating lets a frame marked by NotifyFrameDestroyed
            // count as live again.
            State.Destroyed = false;
            SetActive();
        }

        public void NotifyFrameDestroyed()
        {
            // Only marks the state; the native frame stays allocated until Dispose.
            State.Destroyed = true;
        }

        /// <summary>
        /// Makes view the frame's active view (and its document the active document).
        /// </summary>
        public unsafe void SetActiveView(IHwpAppViewCli view)
        {
            // A null view leaves the current active view and document unchanged.
            if (view == null)
                return;
            FrameState state = State;
            state.ActiveView = view.GetNativeAppView();
            // The active document follows the view only when the engine has a state for it with a
            // non-zero document; otherwise the previous active document stays.
            ViewState v = HwpEngine.View((void*)state.ActiveView);
            if (v != null && v.AppDoc != IntPtr.Zero)
                state.ActiveAppDoc = v.AppDoc;
        }

        public void UpdateAllWindows()
        {
            // Redraws is a counter, so each call adds one more redraw request.
            State.Redraws++;
        }

        public void SetDrawAllWindows(bool draw)
        {
            State.DrawAllWindows = draw;
            // Turning drawing on also adds one redraw, as UpdateAllWindows does; turning it off
            // adds none.
            if (draw)
                State.Redraws++;
        }

        public unsafe void SetFocusMainView()
        {
            // Same engine call as SetActive: focusing the main view here means making this frame
            // the engine's active frame.
            HwpEngine.FrameSetActive(m_Native);
        }

        public bool IsDocumentLoading()
        {
            return State.Loading;
        }

        public bool CheckBlockMode()
        {
            return State.BlockMode;
        }

        public bool IsTrackChangeMode()
        {
            return State.TrackChange;
        }

        public void SetActionIdRunningByUser(int actionId)
        {
            State.ActionIdRunningByUser = actionId;
        }

        public void LayoutUpdated()
        {
            State.Layouts++;
        }

        public void OnMenuTabChanged()
        {
            State.MenuTab++;
        }

        public void OnLocationChanged()
        {
            State.Moves++;
        }

        public unsafe bool DoAction(int actionId)
        {
            // HwpEngine.DoAction takes only the action id, so activating this frame first is what
            // ties the action to it.
            HwpEngine.FrameSetActive(m_Native);
            return HwpEngine.DoAction(actionId);
        }

        /// <summary>
        /// Runs an action of the print preview (cancel, page moves).
        /// </summary>
        public bool DoPreviewAction(int actionId)
        {
            // Preview actions take the same path as ordinary actions, including activating this
            // frame.
            return DoAction(actionId);
        }

        /// <summary>
        /// Enables and checks a preview button by its action.
        /// </summary>
        public void UpdatePreviewAction(int actionId, Button button)
        {
            if (button == null)
                return;
            // Only the enabled state is written here.
            button.IsEnabled = HwpEngine.IsEnabledAction(actionId);
        }

        /// <summary>
        /// Enables and checks a button by its action; the caption is the action's text where it
        /// has one (the status-bar indicators).
        /// </summary>
        public void UpdateAction(int actionId, Button button)
        {
            if (button == null)
                return;
            button.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            button.IsChecked = HwpEngine.ActionUI(actionId).Checked;
            // The indicator text wins and the action's UI text is the fallback; a null or empty
            // result leaves the existing caption in place.
            string text = HwpEngine.IndicatorText(actionId) ?? HwpEngine.ActionUI(actionId).Text;
            if (!string.IsNullOrEmpty(text))
                button.Caption = text;
        }

        public void UpdateAction(int actionId, ref bool isEnabled, ref bool isChecked)
        {
            // Both values are overwritten on every call, whatever the caller passed in.
            isEnabled = HwpEngine.IsEnabledAction(actionId);
            isChecked = HwpEngine.ActionUI(actionId).Checked;
        }

        public void UpdateAction(int actionId, Combo combo)
        {
            if (combo == null)
                return;
            ActionUIState ui = HwpEngine.ActionUI(actionId);
            combo.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            // The UI text is assigned without the empty check the Button overload makes.
            combo.Text = ui.Text;
        }

        public void UpdateAction(int actionId, SpinCombo spinCombo)
        {
            if (spinCombo == null)
                return;
            ActionUIState ui = HwpEngine.ActionUI(actionId);
            spinCombo.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            spinCombo.Text = ui.Text;
        }

        public void UpdateAction(int actionId, Spin spin)
        {
            if (spin == null)
                return;
            spin.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            spin.Value = HwpEngine.ActionUI(actionId).Value;
        }

        public void UpdateAction(int actionId, List list)
        {
            if (list == null)
                return;
            list.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            int index = HwpEngine.ActionUI(actionId).Index;
            // Only the upper bound is checked: index 5 with 3 items leaves the selection alone,
            // while a negative index is passed through.
            if (index < list.Count)
                list.SelectedIndex = index;
        }

        public void UpdateAction(int actionId, ColorPicker colorPicker)
        {
            if (colorPicker == null)
                return;
            colorPicker.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            ActionUIState ui = HwpEngine.ActionUI(actionId);
            // Without a color, the picker keeps its previous color; the raw Color value is used
            // only when HasColor is set.
            if (ui.HasColor)
                colorPicker.CurrentColor = new ColorInfo(ToColor(ui.Color));
        }

        public void UpdateAction(int actionId, ColorButton colorButton)
        {
            if (colorButton == null)
                return;
            colorButton.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            ActionUIState ui = HwpEngine.ActionUI(actionId);
            if (ui.HasColor)
                colorButton.ColorInfo = new ColorInfo(ToColor(ui.Color));
        }

        public void UpdateAction(int actionId, Slider slider)
        {
            if (slider == null)
                return;
            slider.IsEnabled = HwpEngine.IsEnabledAction(actionId);
            slider.Value = HwpEngine.ActionUI(actionId).Value;
        }

        internal static System.Windows.Media.Color ToColor(uint argb)
        {
            // Splits a packed AARRGGBB value, the layout
            // HwpFrameWidgetEventHandleHelper.OnColorChange builds. For example, 0x80FF0000 gives
            // A=128, R=255, G=0, B=0. Each byte cast keeps the low eight bits of its shift.
            return System.Windows.Media.Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }

        public unsafe void PrintDocFromShell(string printerName, bool defaultSetting)
        {
            // Each print entry point builds a PrintJob for FramePrint; fields it does not set keep
            // the PrintJob defaults, so this call carries no footers.
            HwpEngine.FramePrint(m_Native, new PrintJob { PrinterName = printerName, DefaultSetting = defaultSetting });
        }

        public unsafe void PrintDocFromShellFootNote(string printerName, string leftFooter, string centerFooter, string rightFooter, bool defaultSetting)
        {
            HwpEngine.FramePrint(m_Native, new PrintJob { PrinterName = printerName, LeftFooter = leftFooter, CenterFooter = centerFooter, RightFooter = rightFooter, DefaultSetting = defaultSetting });
        }

        public unsafe void PrintPdfExFromShell(string targetName)
        {
            // PDF output sets only PdfTarget; printer name and default-setting flag stay at the
            // PrintJob defaults.
            HwpEngine.FramePrint(m_Native, new PrintJob { PdfTarget = targetName });
        }

        /// <summary>
        /// The progress of a background save (0-100), or -1 when none runs.
        /// </summary>
        public int GetBgSaveProgressRate()
        {
            return State.BgSaveProgressRate;
        }

        /// <summary>
        /// Milliseconds since the background save started; 0 when none runs.
        /// </summary>
        public int GetBgSaveElapsedTime()
        {
            FrameState state = State;
            // A negative rate gives 0. Otherwise the result is local time minus BgSaveStarted,
            // truncated to int, so a save started 1.5 seconds ago gives 1500.
            return state.BgSaveProgressRate < 0 ? 0 : (int)(DateTime.Now - state.BgSaveStarted).TotalMilliseconds;
        }

        public unsafe IntPtr GetFontListInfo()
        {
            return HwpEngine.FrameGetFontListInfo(m_Native);
        }

        public string GetBatangFile()
        {
            return HwpEngine.BatangFile();
        }

        public unsafe string MakeNewFileName()
        {
            // Both file-name helpers are answered by the engine for this frame.
            return HwpEngine.FrameMakeNewFileName(m_Native);
        }

        public unsafe string MakeFileOpenAsCopy(string path)
        {
            return HwpEngine.FrameMakeFileOpenAsCopy(m_Native, path);
        }

        /// <summary>
        /// Deletes the auto-saved copy of a document that closed without saving.
        /// </summary>
        public void DeleteAutoSaveFile(string path, string title, string autoSavePath)
        {
            // A null, empty or absent autoSavePath does nothing; an existing file at that path is
            // deleted.
            if (!string.IsNullOrEmpty(autoSavePath) && File.Exists(autoSavePath))
                File.Delete(autoSavePath);
        }

        /// <summary>
        /// Tells the engine the distance view shows view, so it follows the main view.
        /// </summary>
        public unsafe void NotifyDistanceWS(HwpViewProxy view)
        {
            // Returns early unless the proxy wraps a native view.
            if (view == null || view.GetNative() == null)
                return;
            ViewState v = HwpEngine.View(view.GetNative());
            v.Frame = (IntPtr)m_Native;
            // The view is bound to this frame and to whichever document is active at the time of
            // this call.
            v.AppDoc = State.ActiveAppDoc;
        }

        /// <summary>
        /// Keeps the view's zoom and scroll position as the frame's default for the next view.
        /// </summary>
        public unsafe void SerializeViewState(IHwpAppViewCli view, bool master)
        {
            if (view == null)
                return;
            // Only the Master flag of the view's state is written; when the engine has no state
            // for the view, master has no effect.
            ViewState v = HwpEngine.View((void*)view.GetNativeAppView());
            if (v != null)
                v.Master = master;
        }

        /// <summary>
        /// Runs script on the active document for the web control; the engine has no script host
        /// here, so the answer is empty.
        /// </summary>
        public string ExecuteCommand_InitJavascript()
        {
            return string.Empty;
        }

        public string ExecuteCommand_HwpCtrl(int docId, string data, bool focus)
        {
            // With focus set, this frame becomes the active one; the reply is empty whatever docId
            // and data hold.
            if (focus)
                SetFocusMainView();
            return string.Empty;
        }

        /// <summary>
        /// Runs the verb of an embedded object; none is embedded here.
        /// </summary>
        public bool DoVerbOleClient(int index)
        {
            return false;
        }

        public unsafe void Dispose()
        {
            // The frame is destroyed through the engine's app rather than freed with
            // NativeHeap.Delete as the ruler wrappers do. Nulling the pointer makes a second
            // Dispose a no-op.
            if (m_Native != null)
                HwpEngine.DestroyFrame(HwpEngine.GetApp(), m_Native);
            m_Native = null;
            m_Site = null;
            GC.SuppressFinalize(this);
        }
    }
}
