/*
 * A WPF tree item that shows one comment, or a reply to one, with author name, colour badge,
 * relative date, editable text and a reply box, and passes user actions to the enclosing
 * HslCommentTreeViewImpl. The constructor only stores data. OnApplyTemplate looks up the named
 * template parts, wires their events and then trims the layout depending on whether the item sits
 * directly under the tree (a comment) or under another HslCommentItem (a reply). Expand and
 * collapse switch between the full text and a one-line summary, while hover, selection and focus
 * handlers swap skin brushes and show or hide the action controls. SelectionCommentIndex,
 * HoverCommentIndex, SetReadOnly and UpdateDateText recurse through child items, and each item is
 * identified by its author index and comment index pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;

namespace Hsl.Controls.Widget
{
    public class HslCommentItem : TreeViewItem, IDisposable
    {
        /// <summary>
        /// Remembers which text box last lost focus so EditComment can return the user to it; reset
        /// to None whenever the item is expanded, collapsed or selected.
        /// </summary>
        public enum LastFocusControl
        {
            None,
            CommentText,
            ReplyText,
        }

        /// <summary>
        /// Public handle to the comment text box from the template; null until OnApplyTemplate runs
        /// and after Dispose. OnHover reads this field on a parent item.
        /// </summary>
        public TextBox mCommenttextBox = null;

        /// <summary>
        /// Template parts resolved in OnApplyTemplate; each stays null when the template lacks the
        /// named element, and code touching them checks for null first. Some are set back to null
        /// after being hidden, for the item kind that does not use them.
        /// </summary>
        private Border mItemBoader = null;
        private ToggleButton mExpanderButton = null;
        private TextBlock mReplyTextBlock = null;
        private Grid mUserNameDateGrid = null;
        private TextBlock mUserNameTextBlock = null;
        private TextBlock mCollapsedTextBlock = null;
        private Border mReplyCountBorder = null;
        private TextBlock mReplyCountTextBlock = null;
        private Button mRemoveButton = null;
        private Border mAuthorIconBorder = null;
        private TextBlock mDateTextBlock = null;
        private TextBox mReplyTextBox = null;

        /// <summary>
        /// Named border parts of the template; OnApplyTemplate hides and drops the 3_x and 4_x
        /// borders for replies, and the expanded and collapsed states toggle the 4_x borders for
        /// top-level items.
        /// </summary>
        private Border m_Border_1_0 = null;
        private Border m_Border_1_1 = null;
        private Border m_Border_2_0 = null;
        private Border m_Border_2_1 = null;
        private Border m_Border_3_0 = null;
        private Border m_Border_3_1 = null;
        private Border m_Border_4_0 = null;
        private Border m_Border_4_1 = null;

        /// <summary>
        /// Comment data passed to the constructor; mText is the last committed text and is
        /// refreshed from the comment box whenever that box loses focus.
        /// </summary>
        private string mAuthor = "";
        private string mAuthorInitial = "";
        private Color mCommentColor = Color.FromRgb(0, 0, 0);
        private string mText = "";
        private DateTime mDate;
        /// <summary>
        /// Author index and comment index together identify the comment; GetCommentIndex returns
        /// them as a key/value pair, and the hover and selection searches compare against them.
        /// </summary>
        private int mAuthorIndex = -1;
        private int mCommentIndex = -1;

        /// <summary>
        /// Skin brushes read from the shared skin dictionary when the item is built; a missing key
        /// or a non-brush value leaves the field null.
        /// </summary>
        private Brush mBorder = HslControlEngineSite.Instance.Engine.SkinManager.Dic["Control.Border.Default"] as Brush;
        private Brush mBorderHover = HslControlEngineSite.Instance.Engine.SkinManager.Dic["Control.Border.HOver"] as Brush;
        private Brush mBorderSelected = HslControlEngineSite.Instance.Engine.SkinManager.Dic["Control.Border.Checked"] as Brush;
        private Brush mBackground = HslControlEngineSite.Instance.Engine.SkinManager.Dic["_ListItem.Background.Default"] as Brush;
        private Brush mBackgroundHover = HslControlEngineSite.Instance.Engine.SkinManager.Dic["_ListItem.Background.Hover"] as Brush;
        private Brush mBackgroundSelected = HslControlEngineSite.Instance.Engine.SkinManager.Dic["_ListItem.Background.Selected"] as Brush;
        private Brush mReplyTextBrush = HslControlEngineSite.Instance.Engine.SkinManager.Dic["Control.Text.Default2"] as Brush;
        private LastFocusControl mLastFocusControl = LastFocusControl.None;

        /// <summary>
        /// Only stores the data; nothing is shown yet, because the visual parts do not exist before
        /// OnApplyTemplate.
        /// </summary>
        public HslCommentItem(int authorIndex, int commentIndex, string author, string authorInitial, Color commentColor, string text, DateTime date)
        {
            mAuthorIndex = authorIndex;
            mCommentIndex = commentIndex;

            mAuthor = author;
            mAuthorInitial = authorInitial;
            mCommentColor = commentColor;
            mText = text;
            mDate = date;
        }

        private bool disposed = false;
        /// <summary>
        /// Detaches the event handlers and drops the template part references; the disposed flag
        /// makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                // Handlers are removed while the part fields still hold their controls; clearing
                // the fields first would leave the handlers attached.
                UnregisterEvent();

                //Dispose managed resources.
                if (mItemBoader != null)
                {
                    mItemBoader = null;
                }
                if (mExpanderButton != null)
                {
                    mExpanderButton = null;
                }
                if (mReplyTextBlock != null)
                {
                    mReplyTextBlock = null;
                }
                if (mUserNameDateGrid != null)
                {
                    mUserNameDateGrid = null;
                }
                if (mUserNameTextBlock != null)
                {
                    mUserNameTextBlock = null;
                }
                if (mCollapsedTextBlock != null)
                {
                    mCollapsedTextBlock = null;
                }
                if (mReplyCountBorder != null)
                {
                    mReplyCountBorder = null;
                }
                if(mReplyCountTextBlock != null)
                {
                    mReplyCountTextBlock = null;
                }
                if (mRemoveButton != null)
                {
                    mRemoveButton = null;
                }
                if(mAuthorIconBorder != null)
                {
                    mAuthorIconBorder = null;
                }
                if (mCommenttextBox != null)
                {
                    mCommenttextBox = null;
                }
                if (mDateTextBlock != null)
                {
                    mDateTextBlock = null;
                }
                if (mReplyTextBox != null)
                {
                    mReplyTextBox = null;
                }

                if (m_Border_1_0 != null)
                {
                    m_Border_1_0 = null;
                }
                if (m_Border_1_1 != null)
                {
                    m_Border_1_1 = null;
                }
                if(m_Border_2_0 != null)
                {
                    m_Border_2_0 = null;
                }
                if(m_Border_2_1 != null)
                {
                    m_Border_2_1 = null;
                }
                if(m_Border_3_0 != null)
                {
                    m_Border_3_0 = null;
                }
                if(m_Border_3_1 != null)
                {
                    m_Border_3_1 = null;
                }
                if(m_Border_4_0 != null)
                {
                    m_Border_4_0 = null;
                }
                if(m_Border_4_1 != null)
                {
                    m_Border_4_1 = null;
                }

            }

            disposed = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Template parts are looked up by name; a missing or differently typed part yields
            // null, and the feature that uses it is skipped.
            mItemBoader = this.GetTemplateChild("PART_ListItem") as Border;
            mExpanderButton = this.GetTemplateChild("ExpanderButton") as ToggleButton;
            mReplyTextBlock = this.GetTemplateChild("ReplyTextBlock") as TextBlock;
            mUserNameDateGrid = this.GetTemplateChild("UserNameDateGrid") as Grid;
            mUserNameTextBlock = this.GetTemplateChild("UserNameTextBlock") as TextBlock;
            mCollapsedTextBlock = this.GetTemplateChild("CollapsedTextBlock") as TextBlock;
            mReplyCountBorder = this.GetTemplateChild("ReplyCountBorder") as Border;
            mReplyCountTextBlock = this.GetTemplateChild("ReplyCountTextBlock") as TextBlock;
            mRemoveButton = this.GetTemplateChild("RemoveButton") as Button;
            mAuthorIconBorder = this.GetTemplateChild("CommentAuthorIcon") as Border;
            mCommenttextBox = this.GetTemplateChild("CommentTextBox") as TextBox;
            mDateTextBlock = this.GetTemplateChild("DateTextBlock") as TextBlock;
            mReplyTextBox = this.GetTemplateChild("ReplyTextBox") as TextBox;

            m_Border_1_0 = this.GetTemplateChild("Border_1_0") as Border;
            m_Border_1_1 = this.GetTemplateChild("Border_1_1") as Border;
            m_Border_2_0 = this.GetTemplateChild("Border_2_0") as Border;
            m_Border_2_1 = this.GetTemplateChild("Border_2_1") as Border;
            m_Border_3_0 = this.GetTemplateChild("Border_3_0") as Border;
            m_Border_3_1 = this.GetTemplateChild("Border_3_1") as Border;
            m_Border_4_0 = this.GetTemplateChild("Border_4_0") as Border;
            m_Border_4_1 = this.GetTemplateChild("Border_4_1") as Border;


            // Handlers are attached here, after the lookup and before the per-level trimming
            // below.
            RegisterEvent();

            // A comment keeps the reply box with its placeholder and hides the reply text block. A
            // reply hides the expander, the reply box and the 3_x and 4_x borders, and nulls those
            // fields so later code leaves them alone.
            if (IsTopLevelItem())
            {
                if (mReplyTextBox != null)
                {
                    mReplyTextBox.Text = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Reply", false);
                    // The shared skin brush is cloned so the opacity changes made here and in the
                    // reply box focus handlers affect only this box.
                    mReplyTextBox.Foreground = mReplyTextBrush.Clone();
                    mReplyTextBox.Foreground.Opacity = 0.6;
                }
                if (mReplyTextBlock != null)
                {
                    mReplyTextBlock.Visibility = Visibility.Collapsed;
                    mReplyTextBlock = null;
                }
            }
            else
            {
                if (mExpanderButton != null)
                {
                    mExpanderButton.Visibility = Visibility.Collapsed;
                    mExpanderButton = null;
                }
                if (mReplyTextBox != null)
                {
                    mReplyTextBox.Visibility = Visibility.Collapsed;
                    mReplyTextBox = null;
                }
                if (m_Border_3_0 != null)
                {
                    m_Border_3_0.Visibility = Visibility.Collapsed;
                    m_Border_3_0 = null;
                }
                if (m_Border_3_1 != null)
                {
                    m_Border_3_1.Visibility = Visibility.Collapsed;
                    m_Border_3_1 = null;
                }
                if (m_Border_4_0 != null)
                {
                    m_Border_4_0.Visibility = Visibility.Collapsed;
                    m_Border_4_0 = null;
                }
                if (m_Border_4_1 != null)
                {
                    m_Border_4_1.Visibility = Visibility.Collapsed;
                    m_Border_4_1 = null;
                }
            }

            if (mUserNameTextBlock != null)
            {
                mUserNameTextBlock.Text = mAuthor;
            }
            if (mAuthorIconBorder != null)
            {
                mAuthorIconBorder.Background = new SolidColorBrush(mCommentColor);
            }

            // The template can be applied to an item that is already expanded, so the content is
            // set to match the current IsExpanded state.
            if (IsExpanded)
            {
                SetExpandedData();
            }
            else
            {
                SetCollapsedData();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Left, Right and Return are swallowed before they reach TreeViewItem, so its default
            // handling of these keys does not run; other keys go to base.
            if(e.Key == Key.Left || e.Key == Key.Right)
            {
                return;
            }
            if (e.Key == Key.Return)
            {
                return;
            }
            base.OnKeyDown(e);
        }

        private void RegisterEvent()
        {
            // Remove button clicks go to OnRemove. Both text boxes share one key handler but have
            // separate focus handlers, because the comment box commits its text on focus loss
            // while the reply box swaps a placeholder.
            MouseEnter += new MouseEventHandler(HslCommentItem_MouseEnter);
            MouseLeave += new MouseEventHandler(HslCommentItem_MouseLeave);

            if (mRemoveButton != null)
            {
                mRemoveButton.Click += new RoutedEventHandler(OnRemove);
            }

            if (mCommenttextBox != null)
            {
                mCommenttextBox.PreviewKeyDown += HslCommentItem_TextBoxKeyDown;
                mCommenttextBox.GotFocus += CommentTextBox_GotFocus;
                mCommenttextBox.LostFocus += CommentTextBox_LostFocus;
            }

            if (mReplyTextBox != null)
            {
                mReplyTextBox.PreviewKeyDown += HslCommentItem_TextBoxKeyDown;
                mReplyTextBox.GotFocus += ReplyTextBox_GotFocus;
                mReplyTextBox.LostFocus += ReplyTextBox_LostFocus;
            }
        }

        private void UnregisterEvent()
        {
            // Uses the same handler methods as RegisterEvent; new delegates for the same method
            // and target compare equal, so these removals match the earlier additions.
            MouseEnter -= new MouseEventHandler(HslCommentItem_MouseEnter);
            MouseLeave -= new MouseEventHandler(HslCommentItem_MouseLeave);

            if (mRemoveButton != null)
            {
                mRemoveButton.Click -= new RoutedEventHandler(OnRemove);
            }

            if(mCommenttextBox != null)
            {
                mCommenttextBox.PreviewKeyDown -= HslCommentItem_TextBoxKeyDown;
                mCommenttextBox.GotFocus -= CommentTextBox_GotFocus;
                mCommenttextBox.LostFocus -= CommentTextBox_LostFocus;
            }

            if(mReplyTextBox != null)
            {
                mReplyTextBox.PreviewKeyDown -= HslCommentItem_TextBoxKeyDown;
                mReplyTextBox.GotFocus -= ReplyTextBox_GotFocus;
                mReplyTextBox.LostFocus -= ReplyTextBox_LostFocus;
            }
        }

        private void SetCollapsedData()
        {
            // Column 2 of the name and date grid gets a 2* star width while collapsed and Auto
            // while expanded; grids with fewer than three columns are left unchanged.
            if (mUserNameDateGrid != null && mUserNameDateGrid.ColumnDefinitions != null && mUserNameDateGrid.ColumnDefinitions.Count >= 3)
            {
                mUserNameDateGrid.ColumnDefinitions[2].Width = new GridLength(2, GridUnitType.Star);
            }

            // Shows the number of direct child items (replies) in the count badge; with no
            // children the badge visibility is not touched here.
            if (Items.Count > 0)
            {
                if (mReplyCountBorder != null)
                {
                    mReplyCountBorder.Visibility = Visibility.Visible;
                }
                if (mReplyCountTextBlock != null)
                {
                    mReplyCountTextBlock.Text = Items.Count.ToString();
                }
            }

            if (mCollapsedTextBlock != null && mText != null)
            {
                // "\r\n" is replaced before single '\r' and '\n', so a Windows line break becomes
                // one space, not two: "a\r\nb" gives "a b".
                mCollapsedTextBlock.Text = mText.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
                mCollapsedTextBlock.Visibility = Visibility.Visible;
            }
            // For a top-level item the 4_x borders are shown only while expanded; SetExpandedData
            // makes them visible again.
            if (IsTopLevelItem())
            {
                if (m_Border_4_0 != null)
                {
                    m_Border_4_0.Visibility = Visibility.Collapsed;
                }
                if (m_Border_4_1 != null)
                {
                    m_Border_4_1.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void SetExpandedData()
        {
            if (mUserNameDateGrid != null && mUserNameDateGrid.ColumnDefinitions != null && mUserNameDateGrid.ColumnDefinitions.Count >= 3)
            {
                mUserNameDateGrid.ColumnDefinitions[2].Width = GridLength.Auto;
            }

            if (mReplyCountBorder != null)
            {
                mReplyCountBorder.Visibility = Visibility.Collapsed;
            }

            if (mCommenttextBox != null)
            {
                // The text box is refilled from mText, the last committed text, each time the item
                // is expanded.
                mCommenttextBox.Text = mText;
            }

            if (mCollapsedTextBlock != null)
            {
                mCollapsedTextBlock.Visibility = Visibility.Collapsed;
            }
            if (IsTopLevelItem())
            {
                if (m_Border_4_0 != null)
                {
                    m_Border_4_0.Visibility = Visibility.Visible;
                }
                if (m_Border_4_1 != null)
                {
                    m_Border_4_1.Visibility = Visibility.Visible;
                }
            }

            // Refreshes the relative date of this item and of any expanded replies under it.
            UpdateDateText();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
        }

        private void HslCommentItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Unselected items reveal their action controls on hover; a selected item already
            // shows them, so hover only makes its comment text bold.
            if (!IsSelected)
            {
                if (IsTopLevelItem())
                {
                    if (mExpanderButton != null)
                    {
                        mExpanderButton.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    if (mReplyTextBlock != null)
                    {
                        mReplyTextBlock.Visibility = Visibility.Visible;
                    }
                }
                if (mRemoveButton != null)
                {
                    mRemoveButton.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (mCommenttextBox != null)
                {
                    mCommenttextBox.FontWeight = System.Windows.FontWeights.Bold;
                }
            }

            // Only top-level items report hover to the tree view; replies still get their own
            // highlight through OnHover.
            if (IsTopLevelItem() && GetTreeView() != null)
            {
                GetTreeView().MouseEnterCommentItem(this);
            }

            OnHover(true);
        }

        private void HslCommentItem_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!IsSelected)
            {
                if (IsTopLevelItem())
                {
                    if (mExpanderButton != null)
                    {
                        mExpanderButton.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    if (mReplyTextBlock != null)
                    {
                        mReplyTextBlock.Visibility = Visibility.Hidden;
                    }
                }
                if (mRemoveButton != null)
                {
                    mRemoveButton.Visibility = Visibility.Hidden;
                }
            }

            // Bold is cleared whether or not the item is selected, undoing the bold set on
            // MouseEnter or OnSelected.
            if (mCommenttextBox != null)
            {
                mCommenttextBox.FontWeight = FontWeights.Normal;
            }

            if (IsTopLevelItem() && GetTreeView() != null)
            {
                GetTreeView().MouseLeaveCommentItem(this);
            }
            OnHover(false);
        }
        /// <summary>
        /// Focusing the comment box selects the item, so clicking into the text also selects the
        /// comment; the box gets the default background while it has focus and turns transparent
        /// again on LostFocus.
        /// </summary>
        private void CommentTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!IsSelected)
            {
                IsSelected = true;
            }

            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.Background = HslControlEngineSite.Instance.Engine.SkinManager.Dic["Control.Background.Default"] as Brush;
            }
        }

        private void CommentTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // The edited text is stored in mText before the tree view is told, so the tree
                // view sees the new text when it is notified.
                mText = textBox.Text;

                if (GetTreeView() != null)
                {
                    GetTreeView().CommentItemTextLostKeyboardFocus(this);
                }
                textBox.Background = Brushes.Transparent;

                mLastFocusControl = LastFocusControl.CommentText;
            }
        }

        /// <summary>
        /// Clears the placeholder and makes the text fully opaque so the user types into an empty
        /// box.
        /// </summary>
        private void ReplyTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!IsSelected)
            {
                IsSelected = true;
            }

            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                textBox.Text = "";
                textBox.Foreground.Opacity = 1;
            }

        }
        private void ReplyTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // The tree view is told only when something was typed, and it has to read the
                // reply during this call, because the box is reset to the placeholder right after.
                if (GetTreeView() != null && textBox.Text.Length > 0)
                {
                    GetTreeView().CommentItemReplyLostKeyboardFocus(this);
                }

                textBox.Text = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Reply", false);
                textBox.Foreground.Opacity = 0.6;

                mLastFocusControl = LastFocusControl.ReplyText;
            }
        }

        /// <summary>
        /// Escape, or Return without either Shift key, moves focus to the item itself, which raises
        /// LostFocus on the text box and so commits the comment or sends the reply. Shift+Return is
        /// left to the text box.
        /// </summary>
        private void HslCommentItem_TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                Focus();
            }
            else if (e.Key == Key.Return)
            {
                if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                {
                    e.Handled = true;

                    Focus();
                }
            }
        }

        /// <summary>
        /// Collapsing and expanding refresh the layout, tell the tree view and forget the last
        /// focused box.
        /// </summary>
        protected override void OnCollapsed(RoutedEventArgs e)
        {
            base.OnCollapsed(e);

            SetCollapsedData();

            if (GetTreeView() != null)
            {
                GetTreeView().CommentItemOnCollapsed(this);
            }

            mLastFocusControl = LastFocusControl.None;
        }

        protected override void OnExpanded(RoutedEventArgs e)
        {
            base.OnExpanded(e);

            SetExpandedData();

            if (GetTreeView() != null)
            {
                GetTreeView().CommentItemOnExpanded(this);
            }

            mLastFocusControl = LastFocusControl.None;
        }

        /// <summary>
        /// Selection shows the action controls and the selected brushes; bold is applied only if
        /// the pointer is already over the item, since MouseEnter does not fire again for it.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            if (IsTopLevelItem())
            {
                if (mExpanderButton != null)
                {
                    mExpanderButton.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (mReplyTextBlock != null)
                {
                    mReplyTextBlock.Visibility = Visibility.Visible;
                }
            }
            if (mRemoveButton != null)
            {
                mRemoveButton.Visibility = Visibility.Visible;
            }
            if (mItemBoader != null)
            {
                mItemBoader.BorderBrush = mBorderSelected;
                mItemBoader.Background = mBackgroundSelected;
            }
            mLastFocusControl = LastFocusControl.None;
            if (IsMouseOver && mCommenttextBox != null)
            {
                mCommenttextBox.FontWeight = System.Windows.FontWeights.Bold;
            }
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            if (IsTopLevelItem())
            {
                if (mExpanderButton != null)
                {
                    mExpanderButton.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                if (mReplyTextBlock != null)
                {
                    mReplyTextBlock.Visibility = Visibility.Hidden;
                }
            }
            if (mRemoveButton != null)
            {
                mRemoveButton.Visibility = Visibility.Hidden;
            }
            if (mItemBoader != null)
            {
                // Falls back to the hover brushes when the pointer is still over the item, so
                // unselecting under the mouse keeps the hover look.
                if (IsMouseOver)
                {
                    mItemBoader.BorderBrush = mBorderHover;
                    mItemBoader.Background = mBackgroundHover;
                }
                else
                {
                    mItemBoader.BorderBrush = mBorder;
                    mItemBoader.Background = mBackground;
                }
            }

            if (mCommenttextBox != null)
            {
                mCommenttextBox.FontWeight = FontWeights.Normal;
            }
        }

        /// <summary>
        /// Public so it can serve as the remove button's click handler; the removal itself is left
        /// to the tree view.
        /// </summary>
        public void OnRemove(object sender, RoutedEventArgs e)
        {
            if (GetTreeView() != null)
            {
                GetTreeView().CommentItemOnRemove(this);
            }
        }

        /// <summary>
        /// Highlights the item whose index pair matches and clears the highlight on the others,
        /// recursing through replies. A selected item returns at once, so its replies are not
        /// visited either.
        /// </summary>
        public void HoverCommentIndex(KeyValuePair<int, int> index)
        {
            if (IsSelected)
            {
                return;
            }

            if (mAuthorIndex == index.Key && mCommentIndex == index.Value)
            {
                OnHover(true);
            }
            else
            {
                OnHover(false);
            }

            foreach (object item in Items)
            {
                HslCommentItem commentItem = item as HslCommentItem;
                if (commentItem != null)
                {
                    commentItem.HoverCommentIndex(index);
                }
            }

        }

        /// <summary>
        /// Selects the item whose author and comment index match the pair and unselects all others,
        /// recursing through every child. Example: with the pair (2, 5), only the item built with
        /// authorIndex 2 and commentIndex 5 ends up selected.
        /// </summary>
        public void SelectionCommentIndex(KeyValuePair<int, int> index)
        {
            if (mAuthorIndex == index.Key && mCommentIndex == index.Value)
            {
                if (!IsSelected)
                {
                    if (Parent != null)
                    {
                        HslCommentItem parent = Parent as HslCommentItem;
                        // A reply under a collapsed comment is revealed by expanding the parent
                        // first.
                        if (parent != null && !parent.IsExpanded)
                        {
                            HslCommentTreeViewImpl treeView = GetTreeView();
                            if (treeView != null)
                            {
                                parent.IsExpanded = true;
                                // When the tree view has IsEventLock set, the lock is cleared
                                // around an explicit CommentItemOnExpanded call for the parent and
                                // then set again.
                                if (treeView.IsEventLock)
                                {
                                    treeView.IsEventLock = false;
                                    treeView.CommentItemOnExpanded(parent);
                                    treeView.IsEventLock = true;
                                }
                            }
                        }
                    }

                    IsSelected = true;
                }
            }
            else
            {
                if (IsSelected)
                {
                    IsSelected = false;
                }
            }

            foreach (object item in Items)
            {
                HslCommentItem commentItem = item as HslCommentItem;
                if (commentItem != null)
                {
                    commentItem.SelectionCommentIndex(index);
                }
            }
        }

        /// <summary>
        /// Does nothing for collapsed items or before the template is applied, and children are
        /// only refreshed through an expanded parent.
        /// </summary>
        public void UpdateDateText()
        {
            if (mDateTextBlock == null)
            {
                return;
            }
            if (!IsExpanded)
            {
                return;
            }

            foreach (object item in Items)
            {
                HslCommentItem commentItem = item as HslCommentItem;
                if (commentItem != null)
                {
                    commentItem.UpdateDateText();
                }
            }

            string result = "";
            // On the same calendar day the age is shown in hours, minutes or "a few seconds"; on
            // any other day the date is formatted with a format string from the string manager.
            if (DateTime.Now.Year == mDate.Year && DateTime.Now.Month == mDate.Month && DateTime.Now.Day == mDate.Day)
            {
                if (DateTime.Now.Hour != mDate.Hour)
                {
                    // Minutes since midnight are compared. Example: now 14:05 and posted 12:30
                    // gives 845 - 750 = 95, which is over 60, so 95 / 60 = 1 hour ago; posted
                    // 13:50 gives 15 minutes ago.
                    int minute = DateTime.Now.Hour * 60 + DateTime.Now.Minute - (mDate.Hour * 60 + mDate.Minute);
                    if (minute > 60)
                    {
                        result = (minute / 60).ToString() + HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Date_Hour_Ago", false);
                    }
                    else
                    {
                        result = minute.ToString() + HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Date_Minute_Ago", false);
                    }
                }
                else if (DateTime.Now.Minute != mDate.Minute)
                {
                    // Within the same hour, seconds past the hour are compared. Example: now
                    // 14:05:10 and posted 14:03:40 gives 310 - 220 = 90, shown as 1 minute ago;
                    // posted 14:04:30 gives 40, shown as a few seconds ago.
                    int sec = DateTime.Now.Minute * 60 + DateTime.Now.Second - (mDate.Minute * 60 + mDate.Second);
                    if (sec > 60)
                    {
                        result = (sec / 60).ToString() + HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Date_Minute_Ago", false);
                    }
                    else
                    {
                        result = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Date_few_Second_Ago", false);
                    }
                }
                else
                {
                    result = HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Date_few_Second_Ago", false);
                }
            }
            else
            {
                result = mDate.ToString(HslControlEngineSite.Instance.Engine.StringManager.GetString("IDS_Comment_Date_Format", false));
            }

            // Writes the text only when it changes, so repeated calls leave an unchanged date
            // alone.
            if (mDateTextBlock.Text != result)
            {
                mDateTextBlock.Text = result;
            }
        }

        /// <summary>
        /// Climbs the logical Parent chain through HslCommentItem parents until it reaches the tree
        /// view; returns null for an item that is not attached under one.
        /// </summary>
        public HslCommentTreeViewImpl GetTreeView()
        {
            if (Parent is HslCommentTreeViewImpl)
            {
                return Parent as HslCommentTreeViewImpl;
            }
            else if(Parent is HslCommentItem)
            {
                return ((HslCommentItem)Parent).GetTreeView();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// An item with no parent, or whose parent is anything other than an HslCommentItem, counts
        /// as top-level; only items nested in another comment item are replies.
        /// </summary>
        public bool IsTopLevelItem()
        {
            if (Parent == null)
            {
                return true;
            }
            if (Parent is HslCommentItem)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expands the item if needed, then focuses the reply box when that was the last box to
        /// lose focus, and otherwise the comment box with the caret at the end of its text.
        /// </summary>
        public void EditComment()
        {
            if (!IsExpanded)
            {
                IsExpanded = true;
            }
            if (mLastFocusControl == LastFocusControl.ReplyText)
            {
                if (mReplyTextBox != null)
                {
                    mReplyTextBox.Focus();
                }
            }
            else
            {
                if (mCommenttextBox != null)
                {
                    mCommenttextBox.Focus();
                    mCommenttextBox.CaretIndex = mCommenttextBox.Text.Length;
                }
            }
        }

        public KeyValuePair<int, int> GetCommentIndex()
        {
            return new KeyValuePair<int, int>(mAuthorIndex, mCommentIndex);
        }

        /// <summary>
        /// Returns null until the template supplies the comment text box, and after Dispose.
        /// </summary>
        public string GetCommentText()
        {
            if (mCommenttextBox == null)
            {
                return null;
            }
            return mCommenttextBox.Text;
        }

        public string GetReplyText()
        {
            if (mReplyTextBox == null)
            {
                return null;
            }
            return mReplyTextBox.Text;
        }

        /// <summary>
        /// Selected items keep their selected brushes. When a reply under a selected comment is
        /// hovered, the parent's comment text loses its bold, and it regains the bold when the
        /// hover ends.
        /// </summary>
        public void OnHover(bool isHover)
        {
            if (IsSelected)
            {
                return;
            }
            if (mItemBoader != null)
            {
                if (isHover)
                {
                    mItemBoader.BorderBrush = mBorderHover;
                    mItemBoader.Background = mBackgroundHover;
                }
                else
                {
                    mItemBoader.BorderBrush = mBorder;
                    mItemBoader.Background = mBackground;
                }
            }
            if (Parent != null)
            {
                HslCommentItem parent = Parent as HslCommentItem;
                if (parent != null)
                {
                    if (parent.IsSelected)
                    {
                        if(isHover)
                        {
                            parent.mCommenttextBox.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            parent.mCommenttextBox.FontWeight = FontWeights.Bold;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True while either text box has keyboard focus.
        /// </summary>
        public bool IsTextEditing()
        {
            if (mCommenttextBox != null)
            {
                if(mCommenttextBox.IsKeyboardFocused)
                {
                    return true;
                }
            }
            if(mReplyTextBox != null)
            {
                if(mReplyTextBox.IsKeyboardFocused)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the read-only flag to both text boxes of this item and of every reply below it.
        /// </summary>
        public void SetReadOnly(bool isReadOnly)
        {
            if(mCommenttextBox != null)
            {
                mCommenttextBox.IsReadOnly = isReadOnly;
            }

            if(mReplyTextBox != null)
            {
                mReplyTextBox.IsReadOnly = isReadOnly;
            }

            foreach (object item in Items)
            {
                HslCommentItem commentItem = item as HslCommentItem;
                if (commentItem != null)
                {
                    commentItem.SetReadOnly(isReadOnly);
                }
            }
        }
    }
}
