/*
 * Actors for view, page setup and print-preview commands. Most read a value from their sender
 * widget, such as a selected index, a combo caption, a number or a row-and-column grid. They put
 * it in a parameter set and execute the command's ActionId on the current frame, disposing the set
 * and action afterwards. The toggle actors send the sender's check state to the frame proxy and
 * change the layout only when the proxy accepts it. The many empty subclasses get all their
 * behavior from HclPreviewFrameActor or HclParamActor, so the command's ActionId alone decides
 * what each one does.
 */
using System;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BriraTor;
using System.Windows;
using System.Windows.Controls;

namespace Hcl.Actor.View
{
    /// <summary> docs/Command.md#windowlist
    /// 앱이 관리하는 문서(프레임)중에서, 현재 편집할 문서(프레임)을 선택하여 활성화 합니다.
    /// </summary>
    internal class WindowListActor : HclFrameActor
    {
        /// <summary>
        /// Searches every frame the app holds in order, matching the list's SelectedId against
        /// either the document's full name or its title, and activates the first match.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            Talretec.Controls.Widgets.WindowList windowList = args.Sender as Talretec.Controls.Widgets.WindowList;
            if (windowList == null)
            {
                return false;
            }

            // 여기서는 주어진 문서 이름과 일치하는 문서를 찾아 Show 시킨다.
            for (int i = 0; i < HclApp.Instance.GetFrameCount(); ++i)
            {
                HclFrame hclFrame = HclApp.Instance.GetAt(i);
                if (hclFrame.GetDocumentFullName() == windowList.SelectedId || hclFrame.GetDocumentTitle() == windowList.SelectedId)
                {
                    hclFrame.FrameWindow.ActivateFrame();
                    return true;
                }
            }
            // The run reports success even when no frame matched.
            return true;
        }
    }

    internal class WindowListDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The dialog is modal; it is disposed once ShowDialog returns, and the run always
            // reports success.
            Hcl.Dialog.WindowListDlg dlg = new Hcl.Dialog.WindowListDlg(HclApp.ControlEngine);

            dlg.ShowDialog();
            dlg.Dispose();
            return true;
        }
    }

    /// <summary> docs/Command.md#toggleequation
    /// 수식 컨트롤을 보이거나 감춥니다.
    /// </summary>
    internal class ToggleEquationActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;

            // The sender must be checkable. A null state is written back as false, so the widget
            // then shows unchecked and the bar is asked to hide.
            Talretec.Foundation.Interface.ITalretecCheckable sender = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;

            if (sender.IsChecked == null)
            {
                sender.IsChecked = false;
            }

            // True maps to Visible and anything else to Collapsed; the layout changes only when
            // the proxy accepts the new flag.
            if (frame.FrameProxy.SetEqBarVisibleFlag(sender.IsChecked == true))
            {
                frame.LayoutManager.SetEqViewVisibility((sender.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed);
            }

            return true;
        }
    }

    /// <summary> docs/Command.md#togglestatusbar
    /// 상태 바를 보이거나 감춥니다.
    /// </summary>
    internal class ToggleStatusBarActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;

            Talretec.Foundation.Interface.ITalretecCheckable sender = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;

            // Same handling as ToggleEquationActor: an unset check state becomes false before it
            // is sent.
            if (sender.IsChecked == null)
            {
                sender.IsChecked = false;
            }

            // The status bar is shown or hidden only when the proxy accepts the new flag.
            if (frame.FrameProxy.SetStatusBarVisibleFlag(sender.IsChecked == true))
            {
                frame.FrameWindow.ShowStatusBar(sender.IsChecked == true);
            }
            
            return true;
        }
    }

    /// <summary> docs/Command.md#pagedirectionvert
    /// 용지 방향을 세로 방향으로 설정합니다.
    /// </summary>
    internal class PageDirectionVertActor : HclFrameActor
    {
        /// <summary>
        /// The vertical and horizontal actors share this body; which orientation is applied comes
        /// only from the ActionId the command supplied.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.ExecuteAction(ActionId);
        }
    }

    /// <summary> docs/Command.md#pagedirectionhoriz
    /// 용지 방향을 가로 방향으로 설정합니다.
    /// </summary>
    internal class PageDirectionHorizActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.ExecuteAction(ActionId);
        }
    }

    /// <summary> docs/Command.md#previewpagedirectionvert
    /// 미리보기에서 용지 방향을 세로 방향으로 설정합니다.
    /// </summary>
    internal class PreviewPageDirectionVertActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewpagedirectionhoriz
    /// 미리보기에서 용지 방향을 가로 방향으로 설정합니다.
    /// </summary>
    internal class PreviewPageDirectionHorizActor : HclPreviewFrameActor
    {
    }

    /// <summary> content/Command.md#showworkspaces
    /// 작업공간을 보이거나 감춥니다.
    /// </summary>
    internal class ShowWorkspacesActor : HclParamActor
    {
    }

    /// <summary> docs/Command.md#pagemarginlist
    /// 용지 여백을 설정합니다.
    /// </summary>
    internal class PageMarginListActor : HclFrameActor
    {
        /// <summary>
        /// The selected index picks a preset margin set from the frame's UIHelper; no selection
        /// (-1) or no set fails the run.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            Talretec.Foundation.Interface.ITalretecSelectable sender = args.Sender as Talretec.Foundation.Interface.ITalretecSelectable;
            if (sender == null)
            {
                return false;
            }
            
            int selectedIndex = sender.SelectedIndex;
            if (selectedIndex == -1)
            {
                return false;
            }

            // The set returned here is disposed below after execution.
            TalretecParameterSet set = uiHelper.GetPageMarginSet(selectedIndex);

            if (set == null)
            {
                return false;
            }

            bool bResult = true;
            // With no action id (-1), nothing executes and the run still returns true.
            if (ActionId != -1)
            {
                bResult = frame.ExecuteSetAction(ActionId, set);
            }

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            return bResult;
        }
    }

    /// <summary> docs/Command.md#papersizelist
    /// 용지 종류를 설정합니다.
    /// </summary>
    internal class PaperSizeListActor : HclSelectEditableActor
    {
        /// <summary>
        /// Replaces the select-editable base run entirely, so group lookup, OnModifyIndex and
        /// ParentControllUpdate are not used here.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var set = new BriraTor.TalretecParameterSet(1035);
            if (set == null)
            {
                return false;
            }

            // The list position is mapped through PaperNumberList to the paper number stored in
            // the set; the sender must be ITalretecSelectEditable.
            int paperSize = Define.HclPageDef.PaperNumberList.GetPaperNumber((args.Sender as ITalretecSelectEditable).SelectedIndex);
            set.SetUInt(16392, 9, paperSize);

            bool bResult = true;
            if (ActionId != -1)
            {
                bResult = frame.ExecuteSetAction(ActionId, set);
            }

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            return bResult;
        }
    }

    /// <summary> docs/Command.md#previewpagesetupdlg
    /// 미리보기 모드에서 사용되는 페이지 설정 대화상자를 표시합니다.
    /// </summary>
    internal class PreviewPageSetupDlgActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewleft
    /// 이전 페이지로 이동합니다.
    /// </summary>
    internal class PreviewLeftActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewright
    /// 다음 페이지로 이동합니다.
    /// </summary>
    internal class PreviewRightActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewup
    /// 이전 페이지로 이동합니다.
    /// </summary>
    internal class PreviewUpActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewdown
    /// 다음 페이지로 이동합니다.
    /// </summary>
    internal class PreviewDownActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewprev
    /// 이전 페이지로 이동합니다.
    /// </summary>
    internal class PreviewPrevActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewnext
    /// 다음 페이지로 이동합니다.
    /// </summary>
    internal class PreviewNextActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewprevpage
    /// 이전 페이지로 이동합니다.
    /// </summary>
    internal class PreviewPrevPageActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewnextpage
    /// 다음 페이지로 이동합니다.
    /// </summary>
    internal class PreviewNextPageActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewfirstpage
    /// 첫 페이지로 이동합니다.
    /// </summary>
    internal class PreviewFirstPageActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewlastpage
    /// 마지막 페이지로 이동합니다.
    /// </summary>
    internal class PreviewLastPageActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#printoptionrowcolheader
    /// 인쇄할 행/열(표) 머리글을 설정합니다.
    /// </summary>
    internal class PrintOptionRowColHeaderActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#printoptiongrid
    /// 눈금선 인쇄 여부를 설정합니다.
    /// </summary>
    internal class PrintOptionGridActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#fitnumintocell
    /// 셀의 크기에 맞추어 숫자의 크기를 줄어들게 합니다.
    /// </summary>
    internal class FitNumIntoCellActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#previewratio
    /// 숫자를 입력하여 확대 배율을 설정합니다.
    /// </summary>
    internal class PreviewRatioActor : HclNumberEditableActor
    {
        /// <summary>
        /// The int cast truncates toward zero, so 87.9 becomes 87 before it is stored; the set uses
        /// the command's SetId.
        /// </summary>
        protected override BriraTor.TalretecParameterSet OnGetParameterSet(double value)
        {
            var set = new BriraTor.TalretecParameterSet(SetId);
            set.SetUInt(16387, 9, (int)value);
            return set;
        }
    }

    /// <summary> docs/Command.md#previewwidthcombo
    /// 미리보기 용지의 너비를 설정합니다.
    /// </summary>
    internal class PreviewWidthComboActor : HclFrameActor
    {
        /// <summary>
        /// Needs a Combo sender with a selected item. A caption equal to the localized
        /// IDS_PageOther string runs the PageSetupDlg actor instead of changing the preview.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            Talretec.Controls.Widgets.Combo combo = args.Sender as Talretec.Controls.Widgets.Combo;
            string itemText = combo.GetItemAt(combo.SelectedIndex).Caption;
            if (HclApp.StringManager.GetString("IDS_PageOther", false).CompareTo(itemText) == 0)
            {
                // The dialog actor's result is returned without creating any action on the frame.
                return HclApp.ActorManager.Run("PageSetupDlg", Marker);
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            BriraTor.TalretecAction action = frame.CreateAction(ActionId);
            if (action == null)
            {
                return false;
            }

            BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(0);
            if (set == null)
            {
                action.Dispose();
                action = null;
                return false;
            }

            // The selected caption is passed to the action unchanged as a string value.
            set.SetString(28420, itemText);

            bool result = action.Execute(set);

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            if (action != null)
            {
                action.Dispose();
                action = null;
            }

            return result;
        }
    }

    /// <summary> docs/Command.md#previewheightcombo
    /// 미리보기 용지의 높이를 설정합니다.
    /// </summary>
    internal class PreviewHeightComboActor : HclFrameActor
    {
        /// <summary>
        /// The code matches PreviewWidthComboActor line for line; what it changes comes from the
        /// command's ActionId.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            Talretec.Controls.Widgets.Combo combo = args.Sender as Talretec.Controls.Widgets.Combo;
            string itemText = combo.GetItemAt(combo.SelectedIndex).Caption;
            if (HclApp.StringManager.GetString("IDS_PageOther", false).CompareTo(itemText) == 0)
            {
                return HclApp.ActorManager.Run("PageSetupDlg", Marker);
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            BriraTor.TalretecAction action = frame.CreateAction(ActionId);
            if (action == null)
            {
                return false;
            }

            BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(0);
            if (set == null)
            {
                action.Dispose();
                action = null;
                return false;
            }

            set.SetString(28420, itemText);

            bool result = action.Execute(set);

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            if (action != null)
            {
                action.Dispose();
                action = null;
            }

            return result;
        }
    }

    /// <summary> docs/Command.md#previewmarginborder
    /// 여백 위치 나타내기(조절선)를 설정합니다.
    /// </summary>
    internal class PreviewMarginBorderActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#onepage
    /// 한 쪽씩 나타냅니다.
    /// </summary>
    internal class OnePageActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#mirrorpage
    /// 인쇄 시 여러 페이지를 인쇄하는 수가 2이상이고 홀수로되어 있을 때
    /// 인쇄되는 용지의 종이의 지면 페이지 사이에 빈페이지가 없이 인쇄될 수 있도록
    /// 글자 위치를 서로 반대로 하여 출력시킵니다.
    /// </summary>
    internal class MirrorPageActor : HclPreviewFrameActor
    {
    }

    /// <summary> docs/Command.md#selectmultiplepages
    /// 여러 쪽을 인쇄할 때, 결과물 용지에 몇 개의 페이지를 인쇄할 것인가 설정합니다.
    /// </summary>
    internal class SelectMultiplePagesActor : HclFrameActor
    {
        /// <summary>
        /// Needs a RowCol sender with at least one row and one column; a 2 by 3 selection, for
        /// example, writes RowCount 2 and ColCount 3 into the set.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            Talretec.Controls.Widgets.RowCol rowcol = args.Sender as Talretec.Controls.Widgets.RowCol;

            if (rowcol == null)
            {
                return false;
            }

            if (rowcol.RowCount == 0 || rowcol.ColCount == 0)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            BriraTor.TalretecAction action = frame.CreateAction(ActionId);
            if (action == null)
            {
                return false;
            }

            BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(2150);
            if (set == null)
            {
                action.Dispose();
                action = null;
                return false;
            }

            set.SetUInt(28672, 9, rowcol.RowCount);
            set.SetUInt(28673, 9, rowcol.ColCount);

            // The set and the action are both disposed whether or not execution succeeded.
            bool result = action.Execute(set);

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            if (action != null)
            {
                action.Dispose();
                action = null;
            }

            return result;
        }
    }

    /// <summary> docs/Command.md#multiplepages
    /// 여러 쪽을 인쇄할 때, 결과물 용지에 몇 개의 페이지를 인쇄할 것인가 설정합니다.
    /// </summary>
    internal class MultiplePagesActor : HclPreviewFrameActor
    {
    }
}
