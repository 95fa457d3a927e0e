/*
 * Runs the equation bar for a sheet: a name box that lists, jumps to and assigns defined names, a
 * recent-function combo, confirm, cancel and function buttons, an in-place equation editor with
 * its own scroll bar, and an expand toggle and resize splitter that drive a separate extended
 * editor window. The constructor builds the XAML tree, initialises the editor with the frame and
 * attaches handlers. The Loaded handler then looks up template parts of the combos and the scroll
 * bar. Every layout pass calls OnUpdateUI, which applies the frame's enable and visibility bit
 * masks to the controls, and every editor layout pass resyncs the scroll bar and the right-to-left
 * spacer. Document work goes through DocProxy, which is reached through the normal layout's frame,
 * so it yields null once Dispose has cleared that layout.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Views;
using Hcl.Widgets;
using Hcl.View;
using Talretec.Controls.Native;
using HclAppModule;
using BriraTor;
using Talretec.Controls;

namespace Hcl.Layout
{
    /// <summary>
    ///  Define name combo box, cancel, confirm and equation button, and equation editor box.
    /// </summary>
    public partial class HclEqView : Grid, IDisposable
    {
        /// <summary>
        /// Extended editor window, created lazily by ShowEQEditExt on first use and reused after
        /// that; Dispose releases it.
        /// </summary>
        private HclEqEditExt mEqEditExt;

        /// <summary>
        /// Row definitions from the scroll bar template that hold its two arrow buttons; Loaded
        /// caps them at ScrollButtonSize and EditorScrollBar_SizeChanged shrinks them when the bar
        /// is short.
        /// </summary>
        private RowDefinition prevRowDefinition;
        private RowDefinition nextRowDefinition;

        /// <summary>
        /// Set true when the expand toggle is checked and false when it is unchecked.
        /// </summary>
        private bool mAutoSizeMode;
        /// <summary>
        /// Set by any mouse move over the expand button and cleared when the mouse leaves, so it
        /// follows hover over the button.
        /// </summary>
        private bool mExpandButtonDown;

        /// <summary>
        /// Bit flags OR-ed into the modifier argument passed to DocProxy.EnterDefinedName.
        /// </summary>
        private const int MK_SHIFT = 4;
        private const int MK_CONTROL = 8;

        public double DefaultHeight;
        public double EQEditLineHeight;
        public double EQEditMarginHeight;
        public double EQViewExpandedHeight;

        /// <summary>
        /// Null whenever normalLayout is null, for example after Dispose; FrameProxy and DocProxy
        /// build on this and return null in the same case.
        /// </summary>
        private HclFrame Frame
        {
            get
            {
                if (normalLayout == null)
                    return null;
                else
                    return normalLayout.Frame;
            }
        }

        private HclFrameProxy FrameProxy
        {
            get
            {
                if (Frame == null)
                    return null;
                else
                    return Frame.FrameProxy;
            }
        }

        private HclDocProxy DocProxy
        {
            get
            {
                if (Frame == null)
                    return null;
                else
                    return Frame.DocProxy;
            }
        }

        public bool AutoSizeMode
        {
            set { mAutoSizeMode = value; }
            get { return mAutoSizeMode; }
        }

        public bool ExpandButtonDown
        {
            set { mExpandButtonDown = value; }
            get { return mExpandButtonDown; }
        }

        public event RoutedEventHandler ExpandButtonClick;

        /// <summary>
        /// Reads a null IsChecked as false, so only an explicitly checked toggle counts as
        /// expanded.
        /// </summary>
        public bool Expanded
        {
            get { return ExpandButton.IsChecked == true; }
            set { ExpandButton.IsChecked = value; }
        }

        #region "Combobox UIElement"

        /// <summary>
        /// Template parts resolved in HclEqView_Loaded; any of them stays null if the template
        /// lacks the named part, and later users check for null.
        /// </summary>
        private TextBox EditDefinedNameCombo;
        private TextBox EditRecentFuncCombo;
        private Popup PopupDefinedNameCombo;
        private Popup PopupRecentFuncCombo;
        private ControlTemplate EQComboToggleButtonTemplate;
        private ToggleButton DefinedNameComboToggleButton;
        private ToggleButton RecentFuncComboToggleButton;

        private Border EditDefinedNameComboBorder;
        private Border EditRecentFuncComboBorder;
        private Border PopupDefinedNameComboBorder;
        private Border PopupRecentFuncComboBorder;

        #endregion

        // Recnet Func Combo is different IsDropDownOpen function with other comboboxes.
        private bool IsClickedRecentFuncList = false;

        /// <summary>
        /// 팝업 상태 혹은 편집창 상태를 구할 수 있음.  
        /// </summary>
        public bool isPopupEQEditMode
        {
            // The getter returns a constant true, so every caller that tests it takes the
            // extended-window path.
            get { return true; }
        }

        public HclNormalLayout NormalLayout
        {
            get { return normalLayout; }
        }

        public HclEqEditExt EqEditExt
        {
            get { return mEqEditExt; }
        }

        private HclNormalLayout normalLayout = null;

        /// <summary>
        /// InitializeComponent must run first so the named elements exist, and normalLayout must be
        /// stored before EqEdit is initialised because Frame is read through it.
        /// </summary>
        public HclEqView(HclNormalLayout view)
        {
            InitializeComponent();

            normalLayout = view;

            EqEdit.InitHclEqEdit(Frame);

            DefinedNameCombo.VerticalContentAlignment = VerticalAlignment.Center;
            DefinedNameCombo.HorizontalContentAlignment = HorizontalAlignment.Center;
            RecentFuncCombo.VerticalContentAlignment = VerticalAlignment.Center;

            DefinedNameCombo.ToolTip = HclApp.StringManager.GetString("IDS_NameComboBox");
            FunctionButton.ToolTip = HclApp.StringManager.GetString("IDS_EQBarFunction");
            ConfirmButton.ToolTip = HclApp.StringManager.GetString("IDS_Ok");
            CancelButton.ToolTip = HclApp.StringManager.GetString("IDS_Cancel");
            EqEdit.ToolTip = HclApp.StringManager.GetString("IDS_ToggleEquation");
            ExpandButton.ToolTip = HclApp.StringManager.GetString("IDS_ExpandedButtonExpand");

            // Forces the templates to build now; their named parts are looked up later, in the
            // Loaded handler.
            DefinedNameCombo.ApplyTemplate();
            RecentFuncCombo.ApplyTemplate();
            EditorScrollBar.ApplyTemplate();

            RegisterEvent();
            // The combo and scroll bar parts are resolved on Loaded rather than here.
            this.Loaded += HclEqView_Loaded;
        }

        /// <summary>
        /// Height in pixels of each scroll bar arrow button; -1 means not read yet.
        /// </summary>
        double ScrollButtonSize = -1;
        private void HclEqView_Loaded(object sender, EventArgs e)
        {
            // On the first load a skin-supplied button size is used if the skin dictionary holds
            // one; every other case falls back to 20.
            if (ScrollButtonSize == -1 && HclApp.SkinManager.Dic.Contains("_EquationBar.ScrollBar.Button.Size"))
            {
                ScrollButtonSize = (double)HclApp.SkinManager.Dic["_EquationBar.ScrollBar.Button.Size"];
            }
            else
            {
                ScrollButtonSize = 20;
            }

            // The shared toggle template replaces the drop-down button template of both combos.
            EQComboToggleButtonTemplate = this.FindResource("EQComboToggleButton") as ControlTemplate;

            EditDefinedNameCombo = DefinedNameCombo.Template.FindName("PART_EditableTextBox", DefinedNameCombo) as TextBox;
            if (EditDefinedNameCombo != null)
                EditDefinedNameComboBorder = EditDefinedNameCombo.Parent as Border;

            PopupDefinedNameCombo = DefinedNameCombo.Template.FindName("PART_Popup", DefinedNameCombo) as Popup;
            // The popup's parent Grid is cast directly, so FindName on it assumes the template
            // places the popup inside a Grid.
            if (PopupDefinedNameCombo != null)
                PopupDefinedNameComboBorder = (PopupDefinedNameCombo.Parent as Grid).FindName("DropDownBorder") as Border;

            DefinedNameComboToggleButton = DefinedNameCombo.Template.FindName("toggleButton", DefinedNameCombo) as ToggleButton;
            if (DefinedNameComboToggleButton != null)
                DefinedNameComboToggleButton.Template = EQComboToggleButtonTemplate;

            EditRecentFuncCombo = RecentFuncCombo.Template.FindName("PART_EditableTextBox", RecentFuncCombo) as TextBox;
            if (EditRecentFuncCombo != null)
                EditRecentFuncComboBorder = EditRecentFuncCombo.Parent as Border;

            PopupRecentFuncCombo = RecentFuncCombo.Template.FindName("PART_Popup", RecentFuncCombo) as Popup;
            if (PopupRecentFuncCombo != null)
                PopupRecentFuncComboBorder = (PopupRecentFuncCombo.Parent as Grid).FindName("DropDownBorder") as Border;

            RecentFuncComboToggleButton = RecentFuncCombo.Template.FindName("toggleButton", RecentFuncCombo) as ToggleButton;
            if (RecentFuncComboToggleButton != null)
                RecentFuncComboToggleButton.Template = EQComboToggleButtonTemplate;

            // The recent-function text box is made read-only, unfocusable and arrow-cursored, so
            // it acts as a button: pressing it opens the function dialog for the name shown.
            if (EditRecentFuncCombo != null)
            {
                EditRecentFuncCombo.IsReadOnly = true;
                EditRecentFuncCombo.Focusable = false;
                EditRecentFuncCombo.Cursor = Cursors.Arrow;
                // Removing each handler before adding it keeps one subscription if Loaded fires
                // again after the element is reloaded.
                EditRecentFuncCombo.PreviewMouseLeftButtonDown -= EditRecentFuncCombo_MouseLeftButtonDown;
                EditRecentFuncCombo.PreviewMouseLeftButtonDown += EditRecentFuncCombo_MouseLeftButtonDown;
            }

            if (PopupRecentFuncCombo != null)
            {
                PopupRecentFuncCombo.PreviewMouseLeftButtonDown -= PopupRecentFuncCombo_MouseLeftButtonDown;
                PopupRecentFuncCombo.PreviewMouseLeftButtonDown += PopupRecentFuncCombo_MouseLeftButtonDown;
            }

            // The arrow rows are found by name in the scroll bar template; MaxHeight keeps them no
            // taller than the skin button size.
            prevRowDefinition = EditorScrollBar.Template.FindName("2_T", EditorScrollBar) as RowDefinition;
            if (prevRowDefinition != null) prevRowDefinition.MaxHeight = ScrollButtonSize;

            nextRowDefinition = EditorScrollBar.Template.FindName("4_T", EditorScrollBar) as RowDefinition;
            if (nextRowDefinition != null) nextRowDefinition.MaxHeight = ScrollButtonSize;
        }

        /// <summary>
        /// Turns off in-cell editing on the document if it is active.
        /// </summary>
        void SetEqBarInEdit()
        {
            if (DocProxy.IsEditingInCell())
                DocProxy.SetEditingInCell(false);
        }

        #region IDisposable Support

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clearing normalLayout first makes Frame, FrameProxy and DocProxy return null afterwards.
        /// UnregisterEvent must run while the controls are still assigned, because it detaches
        /// handlers from them before they are nulled. The disposed flag turns every later call into
        /// a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (normalLayout != null)
                        normalLayout = null;

                    // Free resources which are in C# side.
                    UnregisterEvent();
                    if (EqEdit != null)
                    {
                        EqEdit.Dispose();
                        EqEdit = null;
                    }

                    if (DefinedNameCombo != null)
                    {
                        DefinedNameCombo.Dispose();
                        DefinedNameCombo = null;
                    }

                    if (CancelButton != null)
                    {
                        CancelButton.Dispose();
                        CancelButton = null;
                    }

                    if (ConfirmButton != null)
                    {
                        ConfirmButton.Dispose();
                        ConfirmButton = null;
                    }


                    if (FunctionButton != null)
                    {
                        FunctionButton.Dispose();
                        FunctionButton = null;
                    }

                    // ExpandButton and RecentFuncCombo are only dereferenced, not disposed.
                    if (ExpandButton != null)
                    {
                        ExpandButton = null;
                    }

                    if (RecentFuncCombo != null)
                        RecentFuncCombo = null;

                    if (prevRowDefinition != null)
                        prevRowDefinition = null;

                    if (nextRowDefinition != null)
                        nextRowDefinition = null;

                    if (EditDefinedNameCombo != null)
                        EditDefinedNameCombo = null;

                    if (EditDefinedNameComboBorder != null)
                        EditDefinedNameComboBorder = null;
                    
                    if (EditRecentFuncComboBorder != null)
                        EditRecentFuncComboBorder = null;

                    if (PopupDefinedNameComboBorder != null)
                        PopupDefinedNameComboBorder = null;

                    if (PopupRecentFuncComboBorder != null)
                        PopupRecentFuncComboBorder = null;

                    if (EditRecentFuncCombo != null)
                        EditRecentFuncCombo = null;

                    if (PopupRecentFuncCombo != null)
                        PopupRecentFuncCombo = null;

                    
                    if (mEqEditExt != null)
                    {
                        mEqEditExt.Dispose();
                        mEqEditExt = null;
                    }
                }

                disposed = true;
            }
        }

        #endregion

        #region Inital Control Functions

        /// <summary>
        /// Passes the function name to the FunctionAlways actor through an application property.
        /// The name is set before the run and reset to an empty string after it, so a later run
        /// does not pick up a stale name.
        /// </summary>
        void CallFunctionDlg(string funcName)
        {
            HclApp.Instance.AppProperty.SetProperty(128u, funcName);
            HclApp.ActorManager.Run("FunctionAlways", null);
            HclApp.Instance.AppProperty.SetProperty(128u, "");
        }

        #endregion

        #region "Register Event Handler"

        /// <summary>
        /// Called once from the constructor; HclEqView_Loaded attaches the template-part handlers,
        /// and UnregisterEvent removes both sets.
        /// </summary>
        void RegisterEvent()
        {
            #region "Implement >    Define Name Combobox Event"

            DefinedNameCombo.DropDownOpened += DefinedNameCombo_DropDownOpened;
            DefinedNameCombo.SelectionChanged += DefinedNameCombo_SelectionChanged;
            DefinedNameCombo.KeyDown += DefinedNameCombo_KeyDown;
            DefinedNameCombo.GotFocus += DefinedNameCombo_GotFocus;
            DefinedNameCombo.LostFocus += DefinedNameCombo_LostFocus;
            
            #endregion

            #region "Implement >    Other Tools Event"

            CancelButton.Commanding += new EventHandler(CancelButton_Commanding);
            ConfirmButton.Commanding += new EventHandler(ConfirmButton_Commanding);
            FunctionButton.Commanding += new EventHandler(FunctionButton_Commanding);

            ExpandButton.Click += ExpandButton_Click;
            ExpandButton.Checked += new RoutedEventHandler(ExpandButton_Changed);
            ExpandButton.Unchecked += new RoutedEventHandler(ExpandButton_Changed);
            ExpandButton.PreviewMouseMove += new MouseEventHandler(ExpandButton_PreviewMouseMove);
            ExpandButton.PreviewMouseDown += new MouseButtonEventHandler(ExpandButton_PreviewMouseDown);
            ExpandButton.MouseLeave += new MouseEventHandler(ExpandButton_MouseLeave);

            #endregion

            #region Recent Func Combo
            RecentFuncCombo.IsVisibleChanged += RecentFuncCombo_IsVisibleChanged;
            RecentFuncCombo.DropDownClosed += RecentFuncCombo_DropDownClosed;
            #endregion

            #region ETC Event

            EqEdit.LayoutUpdated += EqEdit_LayoutUpdated;
            EditorScrollBar.Scroll += EditorScrollBar_Scroll;

            EditorScrollBar.SizeChanged += EditorScrollBar_SizeChanged;

            #endregion

            #region "GridSplitter"

            EqResizeSplitter.DragStarted += EqResizeSplitter_DragStarted;
            EqResizeSplitter.DragDelta += EqResizeSplitter_DragDelta;
            EqResizeSplitter.DragCompleted += EqResizeSplitter_DragCompleted;

            #endregion

            // For Update event UI event about EQBar.
            this.LayoutUpdated += OnUpdateUI;
        }

        /// <summary>
        /// Also removes the Loaded handler and clears every ExpandButtonClick subscriber, so no
        /// outside handler is kept reachable through this view.
        /// </summary>
        void UnregisterEvent()
        {
            this.Loaded -= HclEqView_Loaded;

            if (EditRecentFuncCombo != null)
                EditRecentFuncCombo.PreviewMouseLeftButtonDown -= EditRecentFuncCombo_MouseLeftButtonDown;

            if (PopupRecentFuncCombo != null)
                PopupRecentFuncCombo.PreviewMouseLeftButtonDown -= PopupRecentFuncCombo_MouseLeftButtonDown;

            #region "Implement >    Define Name Combobox Event"

            DefinedNameCombo.DropDownOpened -= DefinedNameCombo_DropDownOpened;
            DefinedNameCombo.SelectionChanged -= DefinedNameCombo_SelectionChanged;
            DefinedNameCombo.KeyDown -= DefinedNameCombo_KeyDown;
            DefinedNameCombo.GotFocus -= DefinedNameCombo_GotFocus;
            DefinedNameCombo.LostFocus -= DefinedNameCombo_LostFocus;

            #endregion

            #region "Implement >    Other Tools Event"
            CancelButton.Commanding -= CancelButton_Commanding;
            ConfirmButton.Commanding -= ConfirmButton_Commanding;
            FunctionButton.Commanding -= FunctionButton_Commanding;

            ExpandButton.Click -= ExpandButton_Click;
            ExpandButton.Checked -= ExpandButton_Changed;
            ExpandButton.Unchecked -= ExpandButton_Changed;
            ExpandButton.PreviewMouseMove -= ExpandButton_PreviewMouseMove;
            ExpandButton.PreviewMouseDown -= ExpandButton_PreviewMouseDown;
            ExpandButton.MouseLeave -= ExpandButton_MouseLeave;
            #endregion

            #region Recent Func Combo
            RecentFuncCombo.IsVisibleChanged -= RecentFuncCombo_IsVisibleChanged;
            RecentFuncCombo.DropDownClosed -= RecentFuncCombo_DropDownClosed;
            #endregion

            #region ETC Event

            EqEdit.LayoutUpdated -= EqEdit_LayoutUpdated;
            EditorScrollBar.Scroll -= EditorScrollBar_Scroll;
            EditorScrollBar.SizeChanged -= EditorScrollBar_SizeChanged;

            #endregion

            // Unreg update UI event.
            this.LayoutUpdated -= OnUpdateUI;

            // Unreg grid splitter.
            EqResizeSplitter.DragStarted -= EqResizeSplitter_DragStarted;
            EqResizeSplitter.DragDelta -= EqResizeSplitter_DragDelta;
            EqResizeSplitter.DragCompleted -= EqResizeSplitter_DragCompleted;

            ExpandButtonClick = null;
        }

        #endregion

        #region Event implements

        /// <summary>
        /// The name text is centred while the box is idle and left-aligned while it has focus for
        /// typing.
        /// </summary>
        private void DefinedNameCombo_LostFocus(object sender, RoutedEventArgs e)
        {
            DefinedNameCombo.HorizontalContentAlignment = HorizontalAlignment.Center;
        }

        private void DefinedNameCombo_GotFocus(object sender, RoutedEventArgs e)
        {
            DefinedNameCombo.HorizontalContentAlignment = HorizontalAlignment.Left;
        }

        /// <summary>
        /// Preview events run before the popup's own handling, so the flag is set before the
        /// selection changes and the list closes.
        /// </summary>
        private void PopupRecentFuncCombo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsClickedRecentFuncList = true;
        }

        private void EditRecentFuncCombo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CallFunctionDlg(EditRecentFuncCombo.Text);
        }

        /// <summary>
        /// Jumps only while the list is open and an item is selected. The null check covers the
        /// Items.Clear in DefinedNameCombo_DropDownOpened, which leaves no selection.
        /// </summary>
        private void DefinedNameCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DefinedNameCombo.IsDropDownOpen && DefinedNameCombo.SelectedItem != null)
            {
                DocProxy.GotoDefinedName(DefinedNameCombo.SelectedItem.ToString());
                FrameProxy.SetFocusMainView();
            }
        }

        /// <summary>
        /// Return commits the typed text through SetDefinedName.
        /// </summary>
        private void DefinedNameCombo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                SetDefinedName();
        }

        /// <summary>
        /// The recent-function list is reloaded from the document each time the combo becomes
        /// visible.
        /// </summary>
        private void RecentFuncCombo_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (RecentFuncCombo.IsVisible)
                UpdateFuncList();
        }

        /// <summary>
        /// The last item is the add-function entry appended by UpdateFuncList, and it opens the
        /// dialog with a single space instead of a name. For example, with three recent functions
        /// plus that entry, index 3 passes " " and index 1 passes the second function's name.
        /// </summary>
        private void RecentFuncCombo_DropDownClosed(object sender, EventArgs e)
        {
            if (IsClickedRecentFuncList && RecentFuncCombo.SelectedItem != null)
            {
                string funcName;
                if (RecentFuncCombo.SelectedIndex != (RecentFuncCombo.Items.Count - 1))
                    funcName = RecentFuncCombo.SelectedItem.ToString();
                else
                    funcName = " ";

                CallFunctionDlg(funcName);
            }

            IsClickedRecentFuncList = false;
        }

        private void FunctionButton_Commanding(object sender, EventArgs e)
        {
            HclApp.ActorManager.Run("FunctionDlg", null);
        }

        /// <summary>
        /// ConfirmButton and CancelButton call EndEdit with the same arguments except the first,
        /// which is true for confirm and false for cancel.
        /// </summary>
        private void ConfirmButton_Commanding(object sender, EventArgs e)
        {
            DocProxy.EndEdit(true, true, true);
        }

        private void CancelButton_Commanding(object sender, EventArgs e)
        {
            DocProxy.EndEdit(false, true, true);
        }

        /// <summary>
        /// Checking the toggle turns auto-size mode on and shows the extended window, and
        /// unchecking turns it off and hides the window. The autocomplete list is then moved to
        /// follow the new editor layout.
        /// </summary>
        private void ExpandButton_Click(object sender, RoutedEventArgs e)
        {
            if (isPopupEQEditMode == true)
            {
                if (Expanded == true)
                {
                    mAutoSizeMode = true;
                    ShowEQEditExt();
                }
                else
                {
                    mAutoSizeMode = false;
                    HideEQEditExt();
                }

                if (DocProxy != null)
                    DocProxy.MoveAutoCompleteList();
            }
            else
            {
                if (ExpandButtonClick != null)
                    ExpandButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Runs on both Checked and Unchecked. The scroll bar shows only while expanded, and the
        /// border takes the skin's top-only corner radius when expanded and its full-border radius
        /// when collapsed. A missing skin key leaves the radius unchanged.
        /// </summary>
        private void ExpandButton_Changed(object sender, RoutedEventArgs e)
        {
            EditorScrollBar.Visibility = Expanded ? Visibility.Visible : Visibility.Collapsed;

            if (ExpandButton.IsChecked == true)
            {
                if (EQBorder != null && HclApp.SkinManager != null && HclApp.SkinManager.Dic.Contains("_Control.Outline.Top.CornerRadius"))
                    EQBorder.CornerRadius = (CornerRadius)HclApp.SkinManager.Dic["_Control.Outline.Top.CornerRadius"];

                ExpandButton.ToolTip = HclApp.StringManager.GetString("IDS_ExpandedButtonCollapse");
            }
            else
            {
                if (EQBorder != null && HclApp.SkinManager != null && HclApp.SkinManager.Dic.Contains("_Control.Outline.Border.CornerRadius"))
                    EQBorder.CornerRadius = (CornerRadius)HclApp.SkinManager.Dic["_Control.Outline.Border.CornerRadius"];

                ExpandButton.ToolTip = HclApp.StringManager.GetString("IDS_ExpandedButtonExpand");
            }
        }

        private void ExpandButton_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            mExpandButtonDown = true;
        }

        /// <summary>
        /// Gives focus to the main sheet view before the click is processed, when the editor
        /// reports that the main frame may be activated.
        /// </summary>
        private void ExpandButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (EqEdit.CanMainFrameActivate())
                FrameProxy.SetFocusMainView();
        }

        private void ExpandButton_MouseLeave(object sender, MouseEventArgs e)
        {
            mExpandButtonDown = false;
        }

        /// <summary>
        /// Builds the extended window on first use; later calls only show the same instance again.
        /// </summary>
        public void ShowEQEditExt()
        {
            if (mEqEditExt == null)
                mEqEditExt = new HclEqEditExt(this, Frame);

            mEqEditExt.ShowWindow();
        }

        public void HideEQEditExt()
        {
            if(mEqEditExt != null)
                mEqEditExt.HideWindow();
        }

        /// <summary>
        /// Syncs the custom scroll bar with the editor after each layout pass. For example, an
        /// extent of 120 and a viewport of 40 give a range of 0 to 80 and a LargeChange of 40.
        /// </summary>
        private void EqEdit_LayoutUpdated(object sender, EventArgs e)
        {
            double viewportHeight = EqEdit.ViewportHeight;
            double extentHeight = EqEdit.ExtentHeight;

            if (viewportHeight < extentHeight)
            {
                EditorScrollBar.Minimum = 0.0;
                EditorScrollBar.Maximum = (extentHeight - viewportHeight);
                EditorScrollBar.Value = EqEdit.VerticalOffset;
                EditorScrollBar.LargeChange = viewportHeight;

                // SmallChange is measured once, while it is still below 1, as the distance between
                // the bottoms of the first two visible lines; for example, bottoms at 18 and 36
                // make a step of 18. A single line gives no second line to measure from.
                if (EditorScrollBar.SmallChange < 1 && 1 < EqEdit.LineCount)
                {
                    int firstVisibleLineIndex = EqEdit.GetFirstVisibleLineIndex();

                    double firstVisibleLineTop =
                        EqEdit.GetRectFromCharacterIndex(EqEdit.GetCharacterIndexFromLineIndex(firstVisibleLineIndex)).Bottom;
                    double secondVisibleLineTop =
                        EqEdit.GetRectFromCharacterIndex(EqEdit.GetCharacterIndexFromLineIndex(firstVisibleLineIndex + 1)).Bottom;

                    EditorScrollBar.SmallChange = (secondVisibleLineTop - firstVisibleLineTop);
                }
            }
            else
            {
                EditorScrollBar.Minimum = 0;
                EditorScrollBar.Maximum = 0;
                EditorScrollBar.Value = 0;
            }

            // For a right-to-left sheet a spacer is sized so the editor lines up past the column
            // header.
            if (DocProxy != null)
            {
                bool RTL = DocProxy.IsSheetDirectionRTL(DocProxy.GetActiveSheet());
                if (RTL == true)
                {
                    if (normalLayout != null && normalLayout.SheetTabView != null)
                    {
                        int headerWidth = 0;

                        // Each pane found replaces headerWidth, so the result comes from the last
                        // non-null pane in the order LeftTop, LeftBottom, RightBottom, RightTop.
                        HclViewHost hclView = normalLayout.SheetTabView.GetView(DocumentTabItem.ViewPos.LeftTop) as HclViewHost;
                        if (hclView != null)
                            headerWidth = hclView.GetColHeaderWidth();

                        hclView = normalLayout.SheetTabView.GetView(DocumentTabItem.ViewPos.LeftBottom) as HclViewHost;
                        if (hclView != null)
                            headerWidth = hclView.GetColHeaderWidth();

                        hclView = normalLayout.SheetTabView.GetView(DocumentTabItem.ViewPos.RightBottom) as HclViewHost;
                        if (hclView != null)
                            headerWidth = hclView.GetColHeaderWidth();

                        hclView = normalLayout.SheetTabView.GetView(DocumentTabItem.ViewPos.RightTop) as HclViewHost;
                        if (hclView != null)
                            headerWidth = hclView.GetColHeaderWidth();

                        // For example, a header 40 wide and a right margin of 10 give a spacer 30
                        // wide; a margin of 50 gives -10, so the spacer collapses.
                        var dec = headerWidth - EqViewGrid.Margin.Right;

                        if (dec >= 0)
                        {
                            EqRTLWhiteSpace.Width = dec;
                            EqRTLWhiteSpace.Visibility = Visibility.Visible;
                        }
                        else
                            EqRTLWhiteSpace.Visibility = Visibility.Collapsed;
                    }
                }
                else if (RTL == false && EqRTLWhiteSpace.Visibility != Visibility.Collapsed)
                    EqRTLWhiteSpace.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Does nothing until the extended window exists. While the thumb is dragged, the offset
        /// snaps down to a multiple of ExpandLevelHeight; for example, 47 with a level height of 20
        /// scrolls to 40. Other scroll kinds apply the value only when it differs from the current
        /// offset.
        /// </summary>
        private void EditorScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (mEqEditExt == null)
                return;

            if (e.ScrollEventType == ScrollEventType.ThumbTrack)
            {
                EqEdit.ScrollToVerticalOffset(e.NewValue - (e.NewValue % EqEdit.ExpandLevelHeight));
            }
            else
            {
                if (e.NewValue != EqEdit.VerticalOffset)
                    EqEdit.ScrollToVerticalOffset(e.NewValue);
            }
        }

        /// <summary>
        /// When the bar is shorter than two buttons, each arrow row takes half its height with no
        /// minimum. For example, with a button size of 20 a bar 30 high gets two rows of 15.
        /// Otherwise MinHeight together with the MaxHeight set in Loaded pins each row at the
        /// button size.
        /// </summary>
        private void EditorScrollBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (EditorScrollBar.ActualHeight < (2 * ScrollButtonSize))
            {
                double height = EditorScrollBar.ActualHeight / 2;

                if (prevRowDefinition != null)
                {
                    prevRowDefinition.MinHeight = 0;
                    prevRowDefinition.Height = new GridLength(height);
                }

                if (nextRowDefinition != null)
                {
                    nextRowDefinition.MinHeight = 0;
                    nextRowDefinition.Height = new GridLength(height);
                }
            }
            else
            {
                if (prevRowDefinition != null)
                    prevRowDefinition.MinHeight = ScrollButtonSize;

                if (nextRowDefinition != null)
                    nextRowDefinition.MinHeight = ScrollButtonSize;
            }
        }

        /// <summary>
        /// Bounds the height for the drag: the default equation bar height as the minimum, and the
        /// layout height less 80 as the maximum; for example, a layout 600 high gives 520. When
        /// expanded, the layout's current height is stored as the expanded height first.
        /// </summary>
        private void EqResizeSplitter_DragStarted(object sender, DragStartedEventArgs e)
        {
            MinHeight = this.NormalLayout.EqViewDefaultHeight;
            MaxHeight = normalLayout.ActualHeight - 80;

            if (Expanded)
                this.NormalLayout.EqViewExpandedHeight = this.NormalLayout.ActualHeight;

            if (isPopupEQEditMode == true)
            {
                // Shows the extended window so it can follow the drag.
                ShowEQEditExt();

                if (mEqEditExt != null)
                    mEqEditExt.StartDragResizer(false);
            }
        }

        /// <summary>
        /// The layout recalculates the expanded height on every drag step and again when the drag
        /// completes, and the extended window is told of each step.
        /// </summary>
        private void EqResizeSplitter_DragDelta(object sender, DragDeltaEventArgs e)
        {
            NormalLayout.UpdateEqViewExpanded();

            if (isPopupEQEditMode == true && mEqEditExt != null)
            {
                mEqEditExt.NotifyMouseMove();
            }
        }

        private void EqResizeSplitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            NormalLayout.UpdateEqViewExpanded();

            if (isPopupEQEditMode == true && mEqEditExt != null)
            {
                mEqEditExt.EndDragResizer();
            }

            // Marks the drag completion handled so it does not travel further up the tree.
            e.Handled = true;
        }

        /// <summary>
        /// Clearing Items can wipe the editable text, so a non-empty text is saved and restored
        /// around the clear. The list is then refilled from the document's cell names; a null list
        /// leaves it empty.
        /// </summary>
        private void DefinedNameCombo_DropDownOpened(object sender, EventArgs e)
        {
            var curNameCombo = DefinedNameCombo;

            string curEditText = curNameCombo.Text;
            curNameCombo.Items.Clear();
            if (curEditText != null && curEditText.Length > 0)
                curNameCombo.Text = curEditText;

            List<string> nameList = DocProxy.GetCellNames();

            if (nameList == null)
                return;

            for (int i = 0; i < nameList.Count; i++)
            {
                DefinedNameCombo.Items.Add(nameList[i]);
            }
        }
        #endregion

        /// <summary>
        /// Clears the list and asks the document to fill a parameter set. When the set holds the
        /// function array, each string in it becomes an entry, then the localised add-function
        /// entry is appended if its string is not empty, and the first item is selected. Without
        /// that array the combo stays empty.
        /// </summary>
        public void UpdateFuncList()
        {
            RecentFuncCombo.Items.Clear();

            TalretecParameterSet paraIn = new TalretecParameterSet(1090);
            paraIn = DocProxy.LoadRecentFuncList(paraIn);

            if (paraIn.ItemExist(16396))
            {
                TalretecParameterArray paraOut = paraIn.GetItemArray(16396);
                int count = paraOut.GetCount();
                for (int i = 0; i < count; i++)
                {								// get function name
                    string funcName = paraOut.GetString(i);
                    RecentFuncCombo.Items.Add(funcName);
                }
                string addFunc = HclApp.StringManager.GetString("IDFS_ADD_FUNCTION");
                if (addFunc.Length > 0)
                    RecentFuncCombo.Items.Add(addFunc);

                if (RecentFuncCombo.Items.Count > 0)
                    RecentFuncCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns at once in viewer mode. Otherwise each bit of the enable mask enables one
        /// control and each bit of the visibility mask shows one control. The mask values come from
        /// the frame's UI helper through the ref arguments.
        /// </summary>
        public void OnUpdateUI(object sender, EventArgs e)
        {
            int enable = 0;
            int vis = 0;

            if (HclApp.Instance.IsViewer())
                return;

            if (Frame != null)
            {
                Frame.GetUIHelper().GetEqBarControlsState(ref enable, ref vis);

                if ((enable & CONTROLSTATE_BIT.NameEnabled) != 0)
                    DefinedNameCombo.IsEnabled = true;
                else
                    DefinedNameCombo.IsEnabled = false;

                if ((enable & CONTROLSTATE_BIT.FunctionEnabled) != 0)
                    RecentFuncCombo.IsEnabled = true;
                else
                    RecentFuncCombo.IsEnabled = false;                

                if ((enable & CONTROLSTATE_BIT.EditCancelEnabled) != 0)
                    CancelButton.IsEnabled = true;
                else
                    CancelButton.IsEnabled = false;

                if ((enable & CONTROLSTATE_BIT.EditConfirmEnabled) != 0)
                    ConfirmButton.IsEnabled = true;
                else
                    ConfirmButton.IsEnabled = false;

                if ((enable & CONTROLSTATE_BIT.DialogEnabled) != 0)
                    FunctionButton.IsEnabled = true;
                else
                    FunctionButton.IsEnabled = false;

                if ((enable & CONTROLSTATE_BIT.ExpandEnabled) != 0)
                    ExpandButton.IsEnabled = true;
                else
                    ExpandButton.IsEnabled = false;

                if ((enable & CONTROLSTATE_BIT.EditEnabled) != 0)
                    EqEdit.Focusable = true;
                else
                    EqEdit.Focusable = false;


                // A visibility mask of 0 collapses the whole equation view through the layout
                // manager. Any other value makes it visible, and it is set again when the view is
                // marked visible but has an actual height of 0.
                if (vis == 0)
                {
                    if (Frame.LayoutManager.GetEqViewVisibility() == Visibility.Visible)
                    {
                        Frame.LayoutManager.SetEqViewVisibility(Visibility.Collapsed);
                    }
                }
                else
                {
                    if (Frame.LayoutManager.GetEqViewVisibility() != Visibility.Visible || this.EQVIEW.ActualHeight == 0)
                    {
                        Frame.LayoutManager.SetEqViewVisibility(Visibility.Visible);
                    }

                    if ((vis & VISIBILITY_BIT.NameVisible) != 0)
                        DefinedNameCombo.Visibility = Visibility.Visible;
                    else
                        DefinedNameCombo.Visibility = Visibility.Collapsed;

                    if ((vis & VISIBILITY_BIT.FunctionVisible) != 0)
                        RecentFuncCombo.Visibility = Visibility.Visible;
                    else
                        RecentFuncCombo.Visibility = Visibility.Collapsed;

                    // Cancel, confirm and expand are set to Hidden rather than Collapsed, so they
                    // keep their layout space, while the two combos collapse.
                    if ((vis & VISIBILITY_BIT.EditCancelVisible) != 0)
                        CancelButton.Visibility = Visibility.Visible;
                    else
                        CancelButton.Visibility = Visibility.Hidden;

                    if ((vis & VISIBILITY_BIT.EditConfirmVisible) != 0)
                        ConfirmButton.Visibility = Visibility.Visible;
                    else
                        ConfirmButton.Visibility = Visibility.Hidden;

                    if ((vis & VISIBILITY_BIT.ExpandVisible) != 0)
                        ExpandButton.Visibility = Visibility.Visible;
                    else
                        ExpandButton.Visibility = Visibility.Hidden;
                }

                if (mEqEditExt != null)
                {
                    mEqEditExt.UpdateEqEditExt();

                    // While expanded, the extended window hides if this view is not visible. It
                    // also hides when it is wider than EqPanel, with both widths truncated to one
                    // decimal (300.27 and 300.25 both become 300.2 and count as equal). Otherwise
                    // it is shown.
                    if (Expanded == true)
                    {
                        if (this.IsVisible == false)
                        {
                            if (mEqEditExt.Visibility == Visibility.Visible)
                            {
                                mEqEditExt.Visibility = Visibility.Hidden;
                            }
                        }
                        else if(this.IsVisible)
                        {
                            if (Math.Truncate(mEqEditExt.ActualWidth * 10) / 10 > Math.Truncate(EqPanel.ActualWidth * 10) / 10)
                            {
                                mEqEditExt.Visibility = Visibility.Hidden;
                            }
                            else if (mEqEditExt.Visibility != Visibility.Visible)
                            {
                                mEqEditExt.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }

                // For update combobox background color.
                UpdateComboBoxBackground();
            }
        }          

        /// <summary>
        /// Set define name
        /// </summary>
        public void SetDefinedName()
        {
            var curNameCombo = DefinedNameCombo;

            if (DocProxy.GotoDefinedNameForShape(EditDefinedNameCombo.Text) == false)
            {
                if (DocProxy.IsObjectSelected((int)ObjId.Memo) == true)
                {
                    DocProxy.SetMemoName(EditDefinedNameCombo.Text);
                }
                else if (DocProxy.IsObjectSelected((int)ObjId.Any) == true)
                {
                    if (DocProxy.GetSelectedObjects() == 1)
                    {
                        DocProxy.SetObjectName(EditDefinedNameCombo.Text);
                        HclApp.ControlEngine.FrameSite.UpdateWorkspace("IDC_ObjectSelection");
                    }
                    else
                    {
                        curNameCombo.Text = "";
                    }
                }
                else if (DocProxy.IsRangeSelected() == true)
                {
                    int shiftKey = 0;
                    // Modifiers are compared for equality, so only Shift alone or Control alone
                    // adds a flag; Shift with Control passes 0.
                    if (Keyboard.Modifiers == ModifierKeys.Shift)
                        shiftKey |= MK_SHIFT;
                    else if (Keyboard.Modifiers == ModifierKeys.Control)
                        shiftKey |= MK_CONTROL;
                    // A name the document accepts is added to the list; a rejected one makes the
                    // box show the current cell name again.
                    if (DocProxy.EnterDefinedName(EditDefinedNameCombo.Text, shiftKey))
                        curNameCombo.Items.Add(EditDefinedNameCombo.Text);
                    else
                        curNameCombo.Text = DocProxy.FindCellName();
                }
            }
            else
            {
                if (DocProxy.IsObjectSelected((int)ObjId.Memo))
                    curNameCombo.Text = DocProxy.GetMemoName();
                else if (DocProxy.IsObjectSelected((int)ObjId.Any) && DocProxy.GetSelectedObjects() == 1)
                    curNameCombo.Text = DocProxy.GetObjectName();
                else if (DocProxy.IsRangeSelected())
                    curNameCombo.Text = DocProxy.FindCellName();
            }

            FrameProxy.SetFocusMainView();
        }

        /// <summary>
        /// When AllBorder is false, the bottom edge has thickness 0 and the other three edges are
        /// 1.
        /// </summary>
        public void UpdateEqBorder(bool AllBorder)
        {
            if (AllBorder == false)
            {
                EQBorder.BorderThickness = new Thickness(1, 1, 1, 0);
                return;
            }
            else
            {
                EQBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            }
        }

        /// <summary>
        /// Applies the skin's default control background to the edit and popup borders of both
        /// combos, skipping any part the template lookup left null.
        /// </summary>
        public void UpdateComboBoxBackground()
        {
            Brush bgBrush = HclApp.SkinManager.Dic["Control.Background.Default"] as Brush;

            if (EditDefinedNameComboBorder != null)
                EditDefinedNameComboBorder.Background = bgBrush;

            if (EditRecentFuncComboBorder != null)
                EditRecentFuncComboBorder.Background = bgBrush;
            
            if(PopupDefinedNameComboBorder != null)
                PopupDefinedNameComboBorder.Background = bgBrush;

            if (PopupRecentFuncComboBorder != null)
                PopupRecentFuncComboBorder.Background = bgBrush;
        }
    }
}
