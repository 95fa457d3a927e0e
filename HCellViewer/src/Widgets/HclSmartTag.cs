/*
 * Shows a paste or autofill smart tag popup beside a cell range and keeps it positioned. ShowCtrl
 * loads and opens the tag, and the first UpdateCtrl overload moves an existing one. The
 * parameterless UpdateCtrl turns automatic positioning back on, HideCtrl closes the tag, and
 * DestroyCtrl also drops it, so later updates do nothing until the next ShowCtrl. SetPosition
 * stores and pads the range, then ReArrangeOffset picks offsets from the tag's size, the interval
 * values and the stored flags; when it declines, the tag sits at the range's bottom corner.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Hcl;
using Hcl.Layout;
using Hcl.View;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HclAppModule;
using HclEngineWrapper;

namespace Hcl.Widgets
{
    public class HclSmartTag : IHclSmartTagSiteCli
    {
        /// <summary>
        /// Null until ShowCtrl loads a tag and again after DestroyCtrl; every public method other
        /// than ShowCtrl checks it for null first.
        /// </summary>
        private SmartTag smartTag;
        /// <summary>
        /// Range edges, rewritten by every SetPosition and adjusted in place by InflateRect.
        /// </summary>
        private int left;
        private int top;
        private int right;
        private int bottom;
        /// <summary>
        /// Actual size of the loaded tag, read at the start of each ReArrangeOffset.
        /// </summary>
        private double width;
        private double height;
        /// <summary>
        /// Copied from the latest Show or Update call before positioning, which reads them.
        /// </summary>
        private bool bIsContainsRow;
        private bool bIsContainsCol;
        private bool bIsRTL;

        public HclSmartTag() { }

        /// <summary>
        /// True only while a tag exists and is open; a hidden tag still exists but reports false.
        /// </summary>
        public bool IsOpen()
        {
            return (smartTag != null && smartTag.IsOpen);
        }

        public void ShowCtrl(int leftPos, int topPos, int rightPos, int bottomPos, int leftInterval, int topInterval, int rightInterval, int bottomInterval, bool bContainsRow, bool bContainsCol, bool bRTL, int type, int paneID)
        {
            // Only the paste and fill types load a tag. Any other type leaves smartTag as it was
            // and shows nothing.
            if (type == (int)SmartTagType.PASETAG)
            {
                smartTag = HclDlgApp.ControlEngine.SmartTagManager.Load("IDC_Paste", null);
            }
            else if (type == (int)SmartTagType.AUTOFILL_TAG)
            {
                smartTag = HclDlgApp.ControlEngine.SmartTagManager.Load("IDC_Fill", null);
            }
            else
            {
                return;
            }

            smartTag.FlowDirection = FlowDirection.LeftToRight; // 바로가기 메뉴 드랍다운될 때 RTL 여부가 이상하게 표시됨. split view에서 분리될 때랑 관계된 듯
            // With Relative placement, the offsets set later are measured from this pane's view
            // host.
            smartTag.PlacementTarget = GetViewHost(paneID);
            smartTag.Placement = PlacementMode.Relative;
            smartTag.IsAutoPosition = false;
            smartTag.IsOpen = true;
            // The flags are stored before SetPosition because ReArrangeOffset reads them from
            // these fields.
            bIsContainsRow = bContainsRow;
            bIsContainsCol = bContainsCol;
            bIsRTL = bRTL;

            SetPosition(leftPos, topPos, rightPos, bottomPos, leftInterval, topInterval, rightInterval, bottomInterval);
        }

        /// <summary>
        /// Repositions an already loaded tag for a new range and pane; it neither loads nor opens
        /// one, so it does nothing before ShowCtrl or after DestroyCtrl.
        /// </summary>
        public void UpdateCtrl(int leftPos, int topPos, int rightPos, int bottomPos, int leftInterval, int topInterval, int rightInterval, int bottomInterval, bool bContainsRow, bool bContainsCol, bool bRTL, int paneID)
        {
            if (smartTag != null)
            {
                smartTag.PlacementTarget = GetViewHost(paneID);
                smartTag.IsAutoPosition = false;
                bIsContainsRow = bContainsRow;
                bIsContainsCol = bContainsCol;
                bIsRTL = bRTL;

                SetPosition(leftPos, topPos, rightPos, bottomPos, leftInterval, topInterval, rightInterval, bottomInterval);
            }
        }

        /// <summary>
        /// Turns automatic positioning back on and leaves the offsets in place.
        /// </summary>
        public void UpdateCtrl()
        {
            if (smartTag != null)
            {
                smartTag.IsAutoPosition = true;
            }
        }

        /// <summary>
        /// Closes the tag but keeps it, so the positioning overload of UpdateCtrl still moves it
        /// while IsOpen reports false.
        /// </summary>
        public void HideCtrl()
        {
            if (smartTag != null)
            {
                smartTag.IsOpen = false;
            }
        }

        public void DestroyCtrl()
        {
            if (smartTag != null)
            {
                smartTag.IsOpen = false;
                smartTag = null;
            }
        }

        /// <summary>
        /// Chooses offsets when the tag would not fit at the range's corner, and returns false to
        /// let SetPosition use its default corner. Left to right, it acts when rightInterval or
        /// bottomInterval is at most the tag's width or height. Right to left, leftInterval takes
        /// the place of rightInterval and each horizontal offset becomes mainViewWidth minus the x
        /// value. Row ranges drop the horizontal padding and go below the range, or above it when
        /// bottomInterval is under the height. Column ranges drop the vertical padding and go
        /// beside the range.
        /// </summary>
        bool ReArrangeOffset(int leftInterval, int topInterval, int rightInterval, int bottomInterval, double mainViewWidth)
        {
            // 이 함수, O2007 기준으로 되어있음.
            width = smartTag.GetNativeImpl().ActualWidth;
            height = smartTag.GetNativeImpl().ActualHeight;

            // Without a current frame no offset is chosen, and the default corner is used.
            if (HclApp.Instance.Current == null)
            {
                return false;
            }

            if (bIsRTL)
            {
                if (leftInterval <= width || bottomInterval <= height)
                {
                    if (bIsContainsRow || bIsContainsCol)
                    {
                        if (bIsContainsRow)
                        {
                            if (bottomInterval < height)
                            {
                                InflateRect(-3, 0);

                                // Mirrored against the view width: for example, a view width of
                                // 800 and right 183 give a horizontal offset of 617.
                                smartTag.HorizontalOffset = mainViewWidth - right;
                                smartTag.VerticalOffset = top - height;
                            }
                            else
                            {
                                InflateRect(-3, 0);

                                smartTag.HorizontalOffset = mainViewWidth - right;
                                smartTag.VerticalOffset = bottom;
                            }
                        }
                        else
                        {
                            if (leftInterval < width)
                            {
                                InflateRect(0, -3);

                                smartTag.HorizontalOffset = mainViewWidth - right - width;
                                smartTag.VerticalOffset = top;
                            }
                            else
                            {
                                InflateRect(0, -3);

                                smartTag.HorizontalOffset = mainViewWidth - left;
                                smartTag.VerticalOffset = top;
                            }
                        }
                    }
                    else
                    {
                        if (leftInterval < width)
                        {
                            if (bottomInterval < height)
                            {
                                smartTag.HorizontalOffset = mainViewWidth - left - width;
                                smartTag.VerticalOffset = top - height;
                            }
                            else
                            {
                                smartTag.HorizontalOffset = mainViewWidth - left - width;
                                smartTag.VerticalOffset = bottom;
                            }
                        }
                        else
                        {
                            if (bottomInterval < height)
                            {
                                smartTag.HorizontalOffset = mainViewWidth - left;
                                smartTag.VerticalOffset = bottom - height;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (rightInterval <= width || bottomInterval <= height)
                {
                    if (bIsContainsRow || bIsContainsCol)
                    {
                        if (bIsContainsRow)
                        {
                            if (bottomInterval < height)
                            {
                                // Undoes SetPosition's horizontal padding of 3, so only the
                                // vertical padding remains. Example: left 100, padded to 97,
                                // returns to 100.
                                InflateRect(-3, 0);

                                smartTag.HorizontalOffset = left;
                                smartTag.VerticalOffset = top - height;
                            }
                            else
                            {
                                InflateRect(-3, 0);

                                smartTag.HorizontalOffset = left;
                                smartTag.VerticalOffset = bottom;
                            }
                        }
                        else
                        {
                            if (rightInterval < width)
                            {
                                InflateRect(0, -3);

                                smartTag.HorizontalOffset = left - width;
                                smartTag.VerticalOffset = top;
                            }
                            else
                            {
                                InflateRect(0, -3);

                                smartTag.HorizontalOffset = right;
                                smartTag.VerticalOffset = top;
                            }
                        }
                    }
                    else
                    {
                        // Example: with width 24 and rightInterval 10 the tag goes at (right - 24,
                        // bottom), or at (left - 24, bottom - 24) when bottomInterval is also
                        // under 24.
                        if (rightInterval < width)
                        {
                            if (bottomInterval < height)
                            {
                                smartTag.HorizontalOffset = left - width;
                                smartTag.VerticalOffset = bottom - height;
                            }
                            else
                            {
                                smartTag.HorizontalOffset = right - width;
                                smartTag.VerticalOffset = bottom;
                            }
                        }
                        else
                        {
                            if (bottomInterval < height)
                            {
                                smartTag.HorizontalOffset = right;
                                smartTag.VerticalOffset = bottom - height;
                            }
                            else
                            {
                                // Equal values end here: rightInterval equal to width and
                                // bottomInterval equal to height pass the outer test but neither
                                // inner one, so the default corner is used.
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the range and pads it by 3 on every side before choosing offsets. Example: (100,
        /// 50, 180, 70) becomes (97, 47, 183, 73).
        /// </summary>
        void SetPosition(int leftPos, int topPos, int rightPos, int bottomPos, int leftInterval, int topInterval, int rightInterval, int bottomInterval)
        {
            left = leftPos;
            top = topPos;
            right = rightPos;
            bottom = bottomPos;

            InflateRect(3, 3);

            // Read from the main view even when the tag sits on a split pane; it is used only for
            // the right-to-left offsets.
            double mainViewWidth = HclApp.Instance.Current.LayoutManager.HclNormalLayout.SheetTabView.MainView.ActualWidth;

            if (ReArrangeOffset(leftInterval, topInterval, rightInterval, bottomInterval, mainViewWidth) == false)
            {
                // Default corner: at the range's bottom, just past its right edge, or mirrored
                // from the left edge for right-to-left.
                if (bIsRTL == true) // right-to-left
                {
                    smartTag.HorizontalOffset = mainViewWidth - left;
                    smartTag.VerticalOffset = bottom;
                }
                else // left-to-right
                {
                    smartTag.HorizontalOffset = right;
                    smartTag.VerticalOffset = bottom;
                }
            }
        }

        /// <summary>
        /// Positive values grow the rectangle by that amount on each side, negative values shrink
        /// it.
        /// </summary>
        void InflateRect(int xOffset, int yOffset)
        {
            left = left - xOffset;
            top = top - yOffset;
            right = right + xOffset;
            bottom = bottom + yOffset;
        }

        /// <summary>
        /// Returns the main view when the sheet is not split; otherwise it returns the split view
        /// that matches the pane id, with LeftTop for an unknown id. The result is null when there
        /// is no sheet tab view or the view is not an HclViewHost.
        /// </summary>
        private HclViewHost GetViewHost(int paneID)
        {
            HclViewHost viewHost = null;
            HclSheetTabView sheetTabView = HclApp.Instance.Current.LayoutManager.HclNormalLayout.SheetTabView;
            if (sheetTabView != null)
            {
                if (sheetTabView.IsRowSplitted || sheetTabView.IsColumnSplitted)
                {
                    DocumentTabItem.ViewPos nViewType = DocumentTabItem.ViewPos.LeftTop;
                    switch (paneID)
                    {
                        case (int)HCGridView.PaneID.LeftTop:
                            // With only a column split there is no bottom row of panes, so the
                            // grid's top panes are held in the views named LeftBottom and
                            // RightBottom.
                            if (sheetTabView.IsRowSplitted == false && sheetTabView.IsColumnSplitted == true)
                            {
                                nViewType = DocumentTabItem.ViewPos.LeftBottom;
                            }
                            else
                            {
                                nViewType = DocumentTabItem.ViewPos.LeftTop;
                            }
                            break;
                        case (int)HCGridView.PaneID.RightTop:
                            if (sheetTabView.IsRowSplitted == false && sheetTabView.IsColumnSplitted == true)
                            {
                                nViewType = DocumentTabItem.ViewPos.RightBottom;
                            }
                            else
                            {
                                nViewType = DocumentTabItem.ViewPos.RightTop;
                            }
                            break;
                        case (int)HCGridView.PaneID.LeftBottom:
                            nViewType = DocumentTabItem.ViewPos.LeftBottom;
                            break;
                        case (int)HCGridView.PaneID.RightBottom:
                            nViewType = DocumentTabItem.ViewPos.RightBottom;
                            break;
                    }

                    viewHost = sheetTabView.GetView(nViewType) as HclViewHost;
                }
                else
                {
                    viewHost = sheetTabView.MainView;
                }
            }

            return viewHost;
        }
    }
}
