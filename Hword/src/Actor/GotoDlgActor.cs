/*
 * Runs the modeless Go To dialog and turns its previous, next and go buttons into Marker calls on
 * the active frame. The third argument of GotoWhatNumber is a GotoOption value: 0 for an absolute
 * target, 1 to move forward and 2 to move back. Bookmark names are loaded once, when the dialog is
 * first wired up.
 */
using Hword.Dlg;
using System;
using System.Windows;

namespace Hword.Actor
{
    class GotoDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Values are passed to GotoWhatNumber as ints, so the order must stay Default 0, Increase
        /// 1, Decrease 2. The prev and next handlers use 2 and 1 directly.
        /// </summary>
        enum GotoOption
        {
            Default,
            Increase,
            Decrease
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool bRe = base.OnInit(command);
            // An open dialog is shown again, and false is returned so no second copy is built.
            var modelessDlg = HwordApp.ControlEngine.DlgManager.GetModeless(command.DlgName);
            if (modelessDlg != null)
            {
                modelessDlg.Show();
                return false;
            }


            if (!base.OnInit(command))
                return false;

            IsModeless = true;
            GotoDlg gotoDlg = (GotoDlg)Dlg;
            gotoDlg.EventHandlerOwner = this;
            gotoDlg.onPrev += GotoDlg_OnPrev;
            gotoDlg.onNext += GotoDlg_OnNext;
            gotoDlg.onGoto += GotoDlg_OnGoto;
            gotoDlg.BookmarkNames = HwordApp.Marker.GetBookmarkNames(true, true);

            return bRe;
        }

        void GotoDlg_OnPrev(object sender, RoutedEventArgs e)
        {
            GotoDlg gotoDlg = sender as GotoDlg;
            if (gotoDlg != null)
            {
                //向前定位
                HwordFrame.Instance.ActiveFrame.Marker.GotoWhatNumber(gotoDlg.SelectedIndexOfList, 1, 2);
            }
        }

        void GotoDlg_OnNext(object sender, RoutedEventArgs e)
        {
            GotoDlg gotoDlg = sender as GotoDlg;
            if (gotoDlg != null)
            {
                //向后定位
                HwordFrame.Instance.ActiveFrame.Marker.GotoWhatNumber(gotoDlg.SelectedIndexOfList, 1, 1);
            }
        }

        void GotoDlg_OnGoto(object sender, RoutedEventArgs e)
        {
            GotoDlg gotoDlg = sender as GotoDlg;
            if (gotoDlg != null)
            {
                int iWhat = gotoDlg.SelectedIndexOfList;
                // List index 3 selects bookmarks: it jumps by the selected name and ignores the
                // text box.
                if (iWhat == 3)
                {
                    HwordFrame.Instance.ActiveFrame.Marker.GotoBookmark(gotoDlg.SelectedBookmarkName);
                    return;
                }

                // 输入框中字符串值
                string inputString = gotoDlg.InputedText;
                // 数值
                int num = 0;
                // 自定义操作 "yyy+xx", "yyy-xx"
                GotoOption opt;

                // A parse failure from empty, non-numeric or out-of-range text is swallowed and
                // leaves num at 0.
                try
                {
                    num = int.Parse(inputString);
                }
                catch(Exception)
                {
                }

                // yyy-xx
                if (num < 0 && inputString.StartsWith("-"))
                {
                    // 取绝对值
                    num = -num;
                    // For example, "-3" parses to -3, num becomes 3, and the move goes back by
                    // three.
                    opt = GotoOption.Decrease;
                }
                // yyy-0
                else if (num == 0 && inputString.StartsWith("-"))
                {
                    // A bare "-" fails to parse and "-0" parses to 0, so both become a move back
                    // by one.
                    num = 1;
                    opt = GotoOption.Decrease;
                }
                // yyy+xx
                else if (num > 0 && inputString.StartsWith("+"))
                {
                    // int.Parse accepts a leading plus, so "+5" gives 5 and moves forward by five.
                    opt = GotoOption.Increase;
                }
                // yyy+0
                else if (num == 0 && inputString.StartsWith("+"))
                {
                    // A bare "+" or "+0" moves forward by one.
                    num = 1;
                    opt = GotoOption.Increase;
                }
                else
                {
                    // Unsigned text such as "7" goes to number 7 directly, and unparseable text is
                    // passed on as 0.
                    opt = GotoOption.Default;
                }

                //定位
                HwordFrame.Instance.ActiveFrame.Marker.GotoWhatNumber(iWhat, num, (int)opt);
            }
        }
    }
}
