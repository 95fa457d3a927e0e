/*
 * Edits a formula as text in a WPF text box and keeps it in step with a document proxy reached
 * through the frame set by InitHclEqEdit. User edits go to the document through ModifyEditText,
 * and caret or selection moves go through SetEditSel. The document pushes text back through
 * SetText, which sets IsEventLock so that those changes are not echoed back. Key handling commits
 * shape and camera formulas, moves the active cell on Enter or Tab, and relays keys to range
 * picking and autocomplete. An optional expanded companion editor, set through SetEqEditExt,
 * changes how focus, undo, wheel scrolling and line-count-driven showing and hiding behave.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using HclAppModule;
using Talretec.Controls.Views;

using Hcl.Layout;

namespace Hcl.Widgets
{
    /// <summary>
    /// Serves as the edit implementation for the formula bar and as a context-menu target. Most
    /// handlers use DocProxy without a null check, so InitHclEqEdit must have supplied a frame
    /// before input arrives.
    /// </summary>
    internal class HclEqEdit : EditImplBase, IEventLocker, IHclEqEditSiteCli, IContextMenuable
    {
        /// <summary>
        /// Set only by InitHclEqEdit with a non-null frame and cleared in Dispose; both proxy
        /// properties below return null while it is null.
        /// </summary>
        private HclFrame Frame { get; set; }
        private HclFrameProxy FrameProxy
        {
            get
            {
                return Frame == null ? null : Frame.FrameProxy;
            }
        }

        private HclDocProxy DocProxy
        {
            get
            {
                return Frame == null ? null : Frame.DocProxy;
            }
        }

        /// <summary>
        /// Created in the constructor, then re-created through EditExt on the first opening of the
        /// context menu; isInitMenu stops that second step from repeating once a menu exists.
        /// </summary>
        private Talretec.Controls.Views.ContextMenu menu;
        private bool isInitMenu;

        /// <summary>
        /// Last selection start and end sent to the document; UpdateEditPos compares against these
        /// so SetEditSel is called only when the range really moved.
        /// </summary>
        protected int mStartPos { get; set; }
        protected int mEndPos { get; set; }
        /// <summary>
        /// True when the previous key down was Key.ImeProcessed; the Alt branch of OnPreviewKeyDown
        /// then moves the caret one position right before acting.
        /// </summary>
        protected bool imeProcessed { get; set; }

        /// <summary>
        /// True only outside editing mode while array cells or op-table cells are active; OnRender
        /// then draws braces around the text.
        /// </summary>
        protected bool IsArrayFormula
        {
            get
            {
                return DocProxy != null && !DocProxy.IsEditingMode() && (DocProxy.IsArrayCellsActive() || DocProxy.IsOpTableCellsActive());
            }
        }

        /// <summary>
        /// Virtual-key codes handed to MoveActiveCell so the document can tell an Enter move from a
        /// Tab move.
        /// </summary>
        private const int VK_RETURN = 0x0D;   //ENTER
        private const int VK_TAB = 0x09;   //TAB
        /// <summary>
        /// Object type code passed to IsObjectSelected to detect a selected camera object.
        /// </summary>
        private const int OBJECT_TYPE_CAMERA = 8;

        /// <summary>
        /// Companion expanded editor; null until SetEqEditExt is called, and every use checks for
        /// null first.
        /// </summary>
        private HclEqEditExt mEqEditExt;

        /// <summary>
        /// When true, a plain Enter is left to the text box and Alt+Enter moves the active cell;
        /// when false, Enter moves the cell and Alt+Enter inserts a line break.
        /// </summary>
        public bool EditorMode
        {
            get
            {
                return this.mEditorMode;
            }
            set
            {
                this.mEditorMode = value;
            }
        }
        /// <summary>
        /// Pixel height of one text line, used to snap wheel scrolling; stays zero, which disables
        /// the snapping, until OnRender measures it with a companion editor present.
        /// </summary>
        public double ExpandLevelHeight
        {
            get
            {
                return this.mExpandLevelHeight;
            }
            set
            {
                this.mExpandLevelHeight = value;
            }
        }
        protected System.Windows.Media.SolidColorBrush mEditSkinBrush;

        private bool mStartLongPressKey;
        private bool mEditorMode;
        private double mExpandLevelHeight;

        /// <summary>
        /// A null frame keeps any earlier Frame. It also detaches the base class's keyboard-focus
        /// and double-click handlers so their behaviour does not run for this box; removing a
        /// handler that is not attached has no effect.
        /// </summary>
        public void InitHclEqEdit(HclFrame frame)
        {
            if (frame != null)
                Frame = frame;

            GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(EditImplBase_GotKeyboardFocus);
            MouseDoubleClick -= new MouseButtonEventHandler(EditImplBase_MouseDoubleClick);
        }

        public void SetEqEditExt(HclEqEditExt eqEditExt)
        {
            mEqEditExt = eqEditExt;
        }

        /// <summary>
        /// Detaches exactly the five handlers attached by the constructor and by the constructor
        /// path of InitContextMenu.
        /// </summary>
        private void UnregisterEvent()
        {
            ContextMenuOpening -= new ContextMenuEventHandler(HclEqEdit_ContextMenuOpening);
            HotKeyRun -= new EventHandler<Talretec.Controls.Native.EditExtEventArgs>(HclEqEdit_HotKeyRun);
            LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(HclEqEdit_LostKeyboardFocus);
            GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(HclEqEdit_GotKeyboardFocus);
            FocusableChanged -= new DependencyPropertyChangedEventHandler(HclEqEdit_FocusableChanged);
        }

        /// <summary>
        /// Builds the context menu and attaches its handlers first, then hooks the focus handlers
        /// that manage caret visibility, long-press state and cursor.
        /// </summary>
        public HclEqEdit()
        {
            InitContextMenu();

            LostKeyboardFocus += new KeyboardFocusChangedEventHandler(HclEqEdit_LostKeyboardFocus);
            GotKeyboardFocus += new KeyboardFocusChangedEventHandler(HclEqEdit_GotKeyboardFocus);
            FocusableChanged += new DependencyPropertyChangedEventHandler(HclEqEdit_FocusableChanged);
        }

        private bool disposed = false;

        /// <summary>
        /// The disposed flag makes repeat calls return at once. Managed cleanup (handlers, menu,
        /// frame reference) happens only when disposing, while base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed == true) return;

            if(disposing)
            {
                UnregisterEvent();

                if (menu != null)
                {
                    menu.Dispose();
                    menu = null;
                }
                if (Frame != null)
                    Frame = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        public bool IsEventLock { get; set; }

        public override void EndInit()
        {
            base.EndInit();

            // Set after base.EndInit so it overrides any font size applied during initialisation.
            FontSize = 15;
        }

        /// <summary>
        /// Already-handled events skip everything, including base handling. Unless locked, the new
        /// text and current selection go to the document only when they differ from its edit text.
        /// IsChangedByUser is cleared so that selection changes are not sent again until the next
        /// mouse or key input, and any open function-parameter dialog is refreshed.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (e.Handled == true) return;
            base.OnTextChanged(e);
            if (!IsEventLock)
            {
                int start = SelectionStart;
                int end = start + SelectionLength;
                if (Text != DocProxy.GetEditText())
                {
                    IsChangedByUser = false;
                    DocProxy.ModifyEditText(start, end, Text);

                    if (HclEngineProxy.GetInstance().GetFuncParamDlg() != null)
                    {
                        HclEngineProxy.GetInstance().GetFuncParamDlg().UpdateDialog();
                    }
                }
            }
            // Runs even when IsEventLock is set, so text pushed by SetText is also laid out
            // immediately.
            UpdateLayout();
        }

        /// <summary>
        /// Set true by mouse and key input and false after a text change is sent;
        /// OnSelectionChanged sends the selection only while it is true.
        /// </summary>
        private bool IsChangedByUser;
        /// <summary>
        /// Clears any pick range and turns off arrow-key range selection, so later arrow keys move
        /// the caret instead of being relayed to the range picker in OnPreviewKeyDown.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            HclUtilProxy.ClearPickRange();
            IsChangedByUser = true;
            DocProxy.SetSelectRangeWithArrowKey(false);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            IsChangedByUser = true;
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);

            HclUtilProxy.ClearPickRange();
        }

        /// <summary>
        /// Scrolls by whole lines. Example: line height 20, offset 45, Delta -120 gives 45 + 20 =
        /// 65, snapped to 65 - 5 = 60; Delta 120 gives 25, snapped to 20.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (this.ExpandLevelHeight == 0)
                return;

            double sendValue = this.VerticalOffset - e.Delta * this.ExpandLevelHeight / 120;
            this.ScrollToVerticalOffset((sendValue - sendValue % this.ExpandLevelHeight));
        }

        /// <summary>
        /// With an expanded companion, focus moves to the frame window and both of the companion's
        /// frame-focus flags are cleared. If the document cannot be edited and a frame proxy
        /// exists, focus returns to the main view and nothing else happens. Otherwise any edit mode
        /// opened by the bar is ended, a new edit starts, and in-cell editing is switched off.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if (this.mEqEditExt != null && this.mEqEditExt.mEqView.Expanded == true)
            {
                Frame.FrameWindow.Focus();
                this.mEqEditExt.FrameWindowFocusing = false;
                this.mEqEditExt.FrameWindowFocused = false;
            }

            if (!DocProxy.CanEdit() && FrameProxy != null)
            {
                FrameProxy.SetFocusMainView();
                return;
            }

            IsChangedByUser = true;

            DocProxy.EndEditModeByActiveEqEdit();

            DocProxy.StartEdit(false, false, false);

            SetEqBarInEdit();

            InvalidateVisual();
        }

        /// <summary>
        /// Clears the in-cell flag so the document treats the current edit as happening in this
        /// bar.
        /// </summary>
        protected void SetEqBarInEdit()
        {
            if (this.DocProxy.IsEditingInCell() == true)
                this.DocProxy.SetEditingInCell(false);
        }

        /// <summary>
        /// Ends long-press state on losing focus, because the matching key up may never arrive
        /// here.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            if (this.mStartLongPressKey)
            {
                this.mStartLongPressKey = false;
                DocProxy.SetStartLongPressKey(false);
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Selection changes made by code or by SetText are not sent; only those following user
        /// input are.
        /// </summary>
        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!IsEventLock && IsChangedByUser)
            {
                UpdateEditPos();
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Captured before any selection adjustment below, so the arrow handling sees the
            // selection as it was when the key was pressed.
            int start = SelectionStart;
            int end = SelectionStart + SelectionLength;

            // The first auto-repeated key down starts long-press state in the document; key up,
            // lost focus and lost keyboard focus each end it.
            if (this.mStartLongPressKey == false && e.IsRepeat == true)
            {
                this.mStartLongPressKey = true;
                DocProxy.SetStartLongPressKey(true);
            }

            if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
            {
                // Without Shift, a Right press with a selection first collapses the caret to the
                // selection end, unless that end is already the end of the text.
                if (Keyboard.Modifiers != ModifierKeys.Shift)
                {
                    if (e.Key == Key.Left && start != 0)
                    {
                        SelectionStart = SelectionStart;
                        SelectionLength = 0;
                    }
                    else if (e.Key == Key.Right && end != Text.Length)
                    {
                        SelectionStart = end;
                        SelectionLength = 0;
                    }
                }
            }

            // Any key counts as user input, so a selection change it causes is sent to the
            // document.
            IsChangedByUser = true;
            int virtualKey = KeyInterop.VirtualKeyFromKey(e.Key);
            // When arrow-key range selection is on, the range picker gets the key first; otherwise
            // the autocomplete list gets it, and if the list consumes it the caret position is
            // sent before returning.
            if (DocProxy.GetSelectRangeWithArrowKey() && HclUtilProxy.RelayKeyDownRangePicker(virtualKey))
            {
                e.Handled = true;
                return;
            }
            else if (DocProxy.RelayKeyDownToACList(virtualKey))
            {
                UpdateEditPos();
                e.Handled = true;
                return;
            }

            // With one editable shape selected, Enter or Tab submits the text as that shape's
            // formula.
            if (DocProxy.IsOneEditableShapeSelected())
            {
                if (   e.Key == Key.Return
                    || e.Key == Key.Tab)
                {
                    CheckShapeFormula();
                    e.Handled = true;
                }
            }

            // With a camera object selected, Enter or Tab submits the text as the camera's
            // formula.
            if (DocProxy.IsObjectSelected(OBJECT_TYPE_CAMERA))
            {
                if (   e.Key == Key.Return
                    || e.Key == Key.Tab)
                {
                    ChangeCameraFormula();
                    e.Handled = true;
                }
            }
            
            // Checks for Alt with no other modifier, because of the equality test.
            if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                if (EditorMode)
                {
                    if (Keyboard.IsKeyDown(Key.Return))
                    {
                        DocProxy.MoveActiveCell(VK_RETURN);
                        FrameProxy.SetFocusMainView();
                        e.Handled = true;
                    }
                }
                else
                {
                    // The lock stops OnTextChanged and OnSelectionChanged from sending
                    // intermediate states; the final text is sent explicitly below.
                    IsEventLock = true;
                    if (imeProcessed == true)
                    {
                        SelectionStart++;
                        SelectionLength = 0;
                        UpdateEditPos();
                    }
                    if (Keyboard.IsKeyDown(Key.Return))
                    {
                        int pos = SelectionStart;

                        // A selection is replaced by the line break; otherwise it is inserted at
                        // the caret. Example: "=A1" with caret 3 becomes "=A1\r\n" with caret 5.
                        if (SelectedText != null && SelectedText.Length != 0)
                            SelectedText = Environment.NewLine;
                        else
                            Text = Text.Insert(pos, Environment.NewLine);

                        SelectionStart = pos + Environment.NewLine.Length;
                        // Start and end are both the caret, so the document receives an empty
                        // range together with the full new text.
                        DocProxy.ModifyEditText(SelectionStart, SelectionStart, Text);
                        UpdateEditPos();
                    }
                    // In this mode any key pressed with only Alt held is marked handled here,
                    // whether or not it was Enter.
                    e.Handled = true;
                    IsEventLock = false;
                }
            }
            // Recorded for the next key down, which uses it in the Alt branch.
            if (e.Key == Key.ImeProcessed)
            {
                imeProcessed = true;
            }
            else
            {
                imeProcessed = false;
            }
            // Enter leaves the bar and moves the active cell only outside EditorMode; in
            // EditorMode it falls through to the text box.
            if (e.Key == Key.Return)
            {
                if (!EditorMode)
                {
                    DocProxy.MoveActiveCell(VK_RETURN);
                    FrameProxy.SetFocusMainView();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Tab)
            {
                // Tab always moves the active cell and returns focus to the main view.
                DocProxy.MoveActiveCell(VK_TAB);
                FrameProxy.SetFocusMainView();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape ends editing with the first flag false and returns focus, without marking
                // the key handled here.
                DocProxy.EndEdit(false, true, true);
                FrameProxy.SetFocusMainView();
            }
            else if (e.Key == Key.F4)
            {
                // The caret is sent first so the document works on the current position when F4 is
                // pressed.
                UpdateEditPos();
                DocProxy.ChangeAbsRel();
                FrameProxy.SetFocusMainView();
            }
            else if (e.Key == Key.F6)
            {
                // F6 also sends the caret first, then calls ChangeCalcFormula and returns focus to
                // the main view.
                UpdateEditPos();
                DocProxy.ChangeCalcFormula();
                FrameProxy.SetFocusMainView();
            }
            // Base handling runs after the custom handling above, whether or not the event was
            // marked handled.
            base.OnPreviewKeyDown(e);
            // For the Hanja-mode IME key, the method returns before shortcut processing and keeps
            // whatever Handled value was set above.
            if (e.Key == Key.ImeProcessed && e.ImeProcessedKey == Key.HanjaMode)
            {
                return;
            }
            // This assignment replaces any Handled value set above, so the event's final state is
            // the frame's shortcut result.
            e.Handled = Frame.FrameWindow.ProcessShortCut(e, ShortCutMode.Controls) == true;
        }

        /// <summary>
        /// Key up ends long-press state in the document.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            if (this.mStartLongPressKey)
            {
                this.mStartLongPressKey = false;
                DocProxy.SetStartLongPressKey(false);
            }
        }

        /// <summary>
        /// With a companion editor and no measured line height yet, the height of a single space in
        /// the current font becomes the wheel step, and the font family is then switched to the
        /// frame site's current font. For an array formula, "{" is drawn left of the padding and
        /// "}" is drawn three pixels right of the last character.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (this.mEqEditExt != null && this.mExpandLevelHeight == 0)
            {
                FormattedText fText = new FormattedText(" ", System.Globalization.CultureInfo.CurrentCulture, FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Brushes.Black, Talretec.Controls.CoordinateUtil.PixelsPerDip);
                this.ExpandLevelHeight = fText.Height;
                FontFamily = Hcl.HclDlgApp.ControlEngine.FrameSite.CurrentFontFamily;
            }

            if (IsArrayFormula && Text.Length > 0)
            {
                FormattedText endText = new FormattedText("}", System.Globalization.CultureInfo.CurrentCulture, FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Brushes.Black, Talretec.Controls.CoordinateUtil.PixelsPerDip);
                FormattedText startText = new FormattedText("{", System.Globalization.CultureInfo.CurrentCulture, FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize, Brushes.Black, Talretec.Controls.CoordinateUtil.PixelsPerDip);
                Rect characterRect = new Rect(Padding.Left, Padding.Top, 0, 0);

                characterRect = GetRectFromCharacterIndex(Text.Length - 1, true);
                drawingContext.DrawText(startText, new Point(-3, Padding.Top));
                drawingContext.DrawText(endText, new Point(characterRect.Right + 3, characterRect.Top));
            }
        }

        /// <summary>
        /// Example: selection start 2 and length 3 gives 2..5; if the stored values are already 2
        /// and 5, no call is made.
        /// </summary>
        protected void UpdateEditPos()
        {
            int start = SelectionStart;
            int end = start + SelectionLength;
            if (start != mStartPos || end != mEndPos)
            {
                mStartPos = start;
                mEndPos = end;
                DocProxy.SetEditSel(mStartPos, mEndPos);
            }
        }

        /// <summary>
        /// When the document rejects the text, a message box is shown and focus returns here; the
        /// pick range is ended in both cases.
        /// </summary>
        protected void CheckShapeFormula()
        {
            if (!DocProxy.InsertShapeFomula(Text))
            {
                string msg = HclApp.StringManager.GetString("IDS_WRONG_SHAPE_FORMULA");
                Talretec.Controls.MessageBox.Show(HclApp.ControlEngine, msg, HclApp.ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                SetFocus();
            }
            HclUtilProxy.EndPickRange();
        }

        /// <summary>
        /// Like CheckShapeFormula but goes through the camera formula call, uses the same message,
        /// and leaves the pick range alone.
        /// </summary>
        protected void ChangeCameraFormula()
        {
            if (!DocProxy.ChangeCameraFormula(Text))
            {
                string msg = HclApp.StringManager.GetString("IDS_WRONG_SHAPE_FORMULA");
                Talretec.Controls.MessageBox.Show(HclApp.ControlEngine, msg, HclApp.ControlEngine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
                SetFocus();
            }
        }

        #region IEditImpl 인터페이스 구현
        /// <summary>
        /// These members hide the text box's own members; CanRedo and CanUndo expose its properties
        /// as methods for the edit interface.
        /// </summary>
        public new bool CanRedo()
        {
            return base.CanRedo;
        }

        public new bool CanUndo()
        {
            return base.CanUndo;
        }

        public new void Copy()
        {
            base.Copy();
        }

        public new void Cut()
        {
            base.Cut();
        }

        /// <summary>
        /// Reports the end as start plus length, so an empty selection gives equal values.
        /// </summary>
        public void GetSel(ref int nStart, ref int nEnd)
        {
            nStart = SelectionStart;
            nEnd = SelectionStart + SelectionLength;
        }

        public string GetText()
        {
            return Text;
        }

        /// <summary>
        /// Takes the screen position of the top-left corner, adds the actual size, truncates each
        /// value to int, and always returns true.
        /// </summary>
        public bool GetWindowRect(ref int left, ref int top, ref int right, ref int bottom)
        {
            Point pt = PointToScreen(new Point(0, 0));
            left = (int)pt.X;
            top = (int)pt.Y;
            right = (int)(pt.X + ActualWidth);
            bottom = (int)(pt.Y + ActualHeight);            
            return true;
        }

        /// <summary>
        /// Always reports insert mode.
        /// </summary>
        public bool IsOverwriteMode()
        {
            return false;
        }

        public new void Paste()
        {
            base.Paste();
        }

        /// <summary>
        /// An expanded companion is activated first, so the redone change is shown in it.
        /// </summary>
        public new bool Redo()
        {
            if (this.mEqEditExt != null && this.mEqEditExt.mEqView.Expanded == true)
            {
                if (this.mEqEditExt.IsActive == false)
                    this.mEqEditExt.Activate();
            }

            return base.Redo();
        }

        /// <summary>
        /// With an expanded and visible companion, the companion is activated only when it is
        /// inactive, no frame-window focusing is pending, it has no keyboard focus within, and it
        /// allows focus. Otherwise a pending frame-focused state is cleared once. Without such a
        /// companion, this box takes focus if it does not have it.
        /// </summary>
        public void SetFocus()
        {
            if (this.mEqEditExt != null
                && this.mEqEditExt.mEqView.Expanded == true && this.mEqEditExt.Visibility == Visibility.Visible)
            {
                if (this.mEqEditExt.IsActive == false
                    && this.mEqEditExt.FrameWindowFocusing == false && this.mEqEditExt.IsKeyboardFocusWithin == false
                    && this.mEqEditExt.CanFocusEqEditExt() == true)
                {
                    this.mEqEditExt.UpdateEqEditExt();
                    this.mEqEditExt.Activate();
                }
                else
                {
                    if (this.mEqEditExt.FrameWindowFocused == true)
                    {
                        this.mEqEditExt.FrameWindowFocused = false;
                        this.mEqEditExt.FrameWindowFocusing = false;
                    }
                }
            }
            else if (!IsFocused)
                Focus();
        }

        /// <summary>
        /// -1 means the start or the end of the text, and reversed bounds are swapped. If both are
        /// negative nothing happens. Example: text length 8, (5, -1) selects 5..8, and (6, 2)
        /// selects 2..6.
        /// </summary>
        public void SetSel(int nStart, int nEnd)
        {
            if (nStart >= 0 || nEnd >= 0)
            {
                if (nStart == -1)
                    nStart = 0;
                if (nEnd == -1)
                    nEnd = Text.Length;
                if (nStart > nEnd)
                {
                    int temp = nEnd;
                    nEnd = nStart;
                    nStart = temp;
                }
                Select(nStart, nEnd - nStart);
            }
        }

        /// <summary>
        /// Locks events so the new text is not sent back to the document, and scrolls to the
        /// selection only when a selection was given and the line count changed.
        /// </summary>
        public void SetText(string lpszText, int nSelStart, int nSelEnd)
        {
            IsEventLock = true;
            int lineCount = LineCount;
            Text = lpszText;
            SetSel(nSelStart, nSelEnd);
            if (nSelStart >= 0 && lineCount != LineCount)
            {
                ScrollToLine(GetLineIndexFromCharacterIndex(SelectionStart));
            }

            // In auto-size mode, when the document is not editing, multi-line text shows the
            // companion and single-line text hides it if it is expanded.
            if (this.mEqEditExt != null && this.mEqEditExt.mEqView.AutoSizeMode == true && !DocProxy.IsEditing())
            {
                if (LineCount > 1)
                    mEqEditExt.ShowWindow();
                else if (this.mEqEditExt.mEqView.Expanded == true)
                    mEqEditExt.HideWindow();
            }

            IsEventLock = false;
            InvalidateVisual();
        }

        /// <summary>
        /// Converts a native key-down message into a WPF key event and runs it through
        /// OnPreviewKeyDown directly. It returns true for every key-down message, whatever the
        /// handling result, and false for all other messages.
        /// </summary>
        public bool RelayKeyMessage(int uMsg, int wParam, int lParam)
        {
            const int WM_KEYDOWN = 0x0100;
            if (uMsg == WM_KEYDOWN)
            {
                Key key = KeyInterop.KeyFromVirtualKey(wParam);
                KeyEventArgs e = new System.Windows.Input.KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(this), 0, key);
                e.RoutedEvent = Keyboard.KeyDownEvent;
                OnPreviewKeyDown(e);
                return true;
            }
            return false;
        }

        /// <summary>
        /// An expanded companion is activated first, so the undone change is shown in it.
        /// </summary>
        public new bool Undo()
        {
            if (this.mEqEditExt != null && this.mEqEditExt.mEqView.Expanded == true)
            {
                if (this.mEqEditExt.IsActive == false)
                    this.mEqEditExt.Activate();
            }
            return base.Undo();
        }

        /// <summary>
        /// The inverse of IsReadOnly, in both directions.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return !IsReadOnly;
            }
            set
            {
                IsReadOnly = !value;
            }
        }

        public FrameworkElement GetNativeCommandTarget()
        {
            return this;
        }

        public void SetSelectedText(string text)
        {
            SelectedText = text;
        }

        #endregion

        /// <summary>
        /// The constructor path creates a menu only if EditExt has started and always attaches the
        /// opening and hot-key handlers. The open path recreates the menu from the existing one,
        /// targets this control and hides Select All. If the recreated menu is null, the open path
        /// runs again on the next opening.
        /// </summary>
        private void InitContextMenu(bool isOpen = false)
        {
            if (isOpen)
            {
                if (!isInitMenu)
                {
                    menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu(menu) : null;
                    if (menu != null)
                    {
                        menu.ContextMenuableTarget = this;
                        menu.HideMenuItem("IDC_EditExtSelectAll");
                        isInitMenu = true;
                    }
                }
            }
            else
            {
                // In the constructor path, menu is null when EditExt has not started, so no
                // context menu is set then.
                menu = EditExt.Instance.IsStarted ? EditExt.Instance.CreateMenu() : null;
                if (menu != null)
                {
                    // The native menu implementation becomes this control's WPF context menu, with
                    // a fixed 12-point font.
                    ContextMenu = menu.GetImpl() as System.Windows.Controls.ContextMenu;
                    ContextMenu.FontSize = 12;
                }
                ContextMenuOpening += new ContextMenuEventHandler(HclEqEdit_ContextMenuOpening);
                HotKeyRun += new EventHandler<Talretec.Controls.Native.EditExtEventArgs>(HclEqEdit_HotKeyRun);
            }
        }

        /// <summary>
        /// Shows an arrow cursor while the box cannot take focus; null restores the default text
        /// cursor.
        /// </summary>
        private void HclEqEdit_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Cursor = Focusable ? null : Cursors.Arrow;
        }

        /// <summary>
        /// A null brush restores the default caret on gaining focus.
        /// </summary>
        void HclEqEdit_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CaretBrush = null;
        }

        /// <summary>
        /// Painting the caret with the background colour hides it while the box lacks keyboard
        /// focus.
        /// </summary>
        void HclEqEdit_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.mStartLongPressKey)
            {
                this.mStartLongPressKey = false;
                DocProxy.SetStartLongPressKey(false);
            }
            CaretBrush = Background;
        }

        /// <summary>
        /// For a read-only document the menu is neither prepared nor switched to its mode.
        /// ChangeMenuMode takes the menu by reference and may replace it.
        /// </summary>
        private void HclEqEdit_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (!DocProxy.FReadOnly)
            {
                InitContextMenu(true);
                EditExt.Instance.ChangeMenuMode(this, ref menu);
            }
        }

        /// <summary>
        /// Ignored for read-only or numeric input; otherwise the event type selects which EditExt
        /// dialog opens for this box.
        /// </summary>
        private void HclEqEdit_HotKeyRun(object sender, EditExtEventArgs e)
        {
            if (!IsEditable || IsNumeric)
                return;

            switch (e.EventType)
            {
                case EditExtEventType.Symbol:
                    EditExt.Instance.DoSymbolDlg(this);
                    break;
                case EditExtEventType.HanjaInput:
                    EditExt.Instance.DoHanjaDlg(this);
                    break;
                case EditExtEventType.HanjaBusu:
                    EditExt.Instance.DoHanjaBusuDlg(this);
                    break;
                case EditExtEventType.HanjaMean:
                    EditExt.Instance.DoHanjaMeanDlg(this);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// False when there is no document. Otherwise true when a range is selected outside
        /// editing, when nothing is selected and the text is empty, or while editing in the cell.
        /// </summary>
        public bool CanMainFrameActivate()
        {
            bool enable = false;

            if (this.DocProxy != null)
            {
                bool rangeSelected = this.DocProxy.IsRangeSelected() && !this.DocProxy.IsEditing();
                bool unSelected = !this.DocProxy.IsRangeSelected() && this.Text == "";
                if (rangeSelected || unSelected || this.DocProxy.IsEditingInCell() == true)
                {
                    enable = true;
                }
            }

            return enable;
        }

        #region IContextMenuable

        /// <summary>
        /// These explicit members forward to the text box's own members, so menu commands act
        /// directly on this box's text and selection.
        /// </summary>
        string IContextMenuable.Text
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        string IContextMenuable.SelectedText
        {
            get
            {
                return SelectedText;
            }
            set
            {
                SelectedText = value;
            }
        }

        int IContextMenuable.SelectionStart { get { return SelectionStart; } }

        int IContextMenuable.SelectionLength { get { return SelectionLength; } }

        int IContextMenuable.MaxLength { get { return MaxLength; } }

        bool IContextMenuable.IsNumeric
        {
            get
            {
                return IsNumeric;
            }
            set
            {
                IsNumeric = value;
            }
        }

        void IContextMenuable.Select(int start, int length)
        {
            Select(start, length);
        }

        #endregion

    }
}
