/*
 * Shows the current frame's translation results in a panel of collapsible groups and keeps a
 * progress bar in step with the translate manager. Each OnUpdate takes the item list and state
 * from the manager. It then clears the panel and reports the last error, rebuilds the groups, or
 * only recolours changed rows, and it finishes by refreshing the progress widgets and resetting
 * the manager's update flag. The list handlers pass the chosen item back to the manager to be
 * checked and activated. The context-menu handler also stores that item in the static CurrentData,
 * which the insert and overwrite updaters read. Errors from a run that was not aborted become
 * message boxes, some of which run a login command or open a payment page.
 */
using TranslateUtil = HCell.Actor.TranslateUtil;
using HclAppModule;
using Talretec.Office.UI;
using System;
using System.Collections.Generic;

namespace Hcl.Updater.Translate
{
    class TranslateResultUpdater : HclUpdater
    {
        /// <summary>
        /// This field is shared by every instance and read by other updaters. Only the context-menu
        /// handler below sets it, so it holds the item the last context menu was opened on, or null
        /// until that happens.
        /// </summary>
        public static TranslateData CurrentData = null;

        /// <summary>
        /// The list is refilled from the manager on every OnUpdate, in the order the manager
        /// returns the items. UpdateResult and UpdateColorChange both walk it in that order.
        /// </summary>
        private List<TranslateData> m_dataList;

        /// <summary>
        /// Controls are looked up through HclApp.FrameManager.CurrentFrame, not through
        /// HclApp.Instance.Current, which the rest of this class uses.
        /// </summary>
        private static Talretec.Controls.Views.View FindControl(string id, bool descendant)
        {
            return HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id, descendant);
        }

        /// <summary>
        /// If the result panel, the progress bar, the progress label or the translate manager is
        /// missing, the update ends and nothing changes.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            Talretec.Controls.Panels.Linear result = FindControl("IDC_RESULT_LINEAR", true) as Talretec.Controls.Panels.Linear;
            if (result == null)
                return;

            Talretec.Controls.Widgets.Progress progress = FindControl("IDC_TRANSLATE_PROGRESSBAR", true) as Talretec.Controls.Widgets.Progress;
            if (progress == null)
                return;

            Talretec.Controls.Widgets.Label progressLabel = FindControl("IDC_TRANSLATE_PROGRESSLABEL", true) as Talretec.Controls.Widgets.Label;
            if (progressLabel == null)
                return;

            TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
            if (translateManager == null)
                return;

            // The state is read once before the list is fetched and again afterwards. preState
            // alone decides whether an error is reported, while the later reads choose how the
            // panel is drawn.
            int preState = translateManager.GetTranslateState();
            m_dataList = new List<TranslateData>();
            if (m_dataList == null)
                return;
            translateManager.GetTranslateList(ref m_dataList);

            // An empty list outside the Abort state means there is nothing to show, so the panel
            // is emptied and the progress widgets are hidden. In the Abort state an empty list
            // falls through instead: the panel is rebuilt empty and the progress bar stays
            // visible.
            if (m_dataList.Count == 0 && translateManager.GetTranslateState() != (int)TranslateManager.TranslateState.Abort)
            {
                result.Clear();
                progress.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                progressLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                // The error is reported only if the earlier state had reached at least
                // TranslateRequest and was not Abort; the comparison relies on the enum's numeric
                // order. The flag is cleared before the message is shown, so the next update does
                // not report the same error again.
                if (translateManager.IsErrorState() &&
                    preState >= (int)TranslateManager.TranslateState.TranslateRequest &&
                    preState != (int)TranslateManager.TranslateState.Abort)
                {
                    translateManager.SetErrorState(false);
                    TranslateLastError();
                }
                return;
            }

            // In the Complete state the full rebuild runs only while the manager's update-result
            // flag is set; otherwise the existing rows stay and only modified items turn red. In
            // every other state the panel is rebuilt on each update.
            if (translateManager.GetTranslateState() == (int)TranslateManager.TranslateState.Complete)
            {
                if (translateManager.IsUpdateResult())
                {
                    UpdateResult(result, m_dataList);
                }
                else
                {
                    UpdateColorChange(result, m_dataList);
                }
            }
            else
            {
                UpdateResult(result, m_dataList);
            }

            double progressValue = frame.FrameProxy.GetTranslateManager().GetProgressValue();
            UpdateProgressBar(progress, progressLabel, progressValue);
            // Because the flag is cleared after drawing, later updates in the Complete state only
            // recolour rows until the manager sets the flag again.
            translateManager.ResetUpdateResult();
        }

        /// <summary>
        /// Rebuilds the panel from scratch and puts the items into up to three groups: type 0 under
        /// the cell caption, type 1 under the shape caption and type 2 under the memo caption. Each
        /// group appears once, in the order its type is first met. For example, types [0, 1, 0]
        /// give a cell group holding items 1 and 3, followed by a shape group holding item 2.
        /// </summary>
        private void UpdateResult(Talretec.Controls.Panels.Linear linear, List<TranslateData> dataList)
        {
            if (HclApp.Instance.Current == null)
                return;

            linear.Clear();

            // Six widgets are created for every item, yet at most one expander with its list is
            // kept. If any creation fails, the loop stops and the panel keeps the items added so
            // far.
            for (int i = 0; i < dataList.Count; ++i)
            {
                Talretec.Controls.Widgets.Expander cellExpander = Talretec.Controls.Widgets.Expander.Create(HclApp.ControlEngine);
                if (cellExpander == null) break;
                Talretec.Controls.Widgets.List cellList = Talretec.Controls.Widgets.List.Create(HclApp.ControlEngine);
                if (cellList == null) break;
                Talretec.Controls.Widgets.Expander shapeExpander = Talretec.Controls.Widgets.Expander.Create(HclApp.ControlEngine);
                if (shapeExpander == null) break;
                Talretec.Controls.Widgets.List shapeList = Talretec.Controls.Widgets.List.Create(HclApp.ControlEngine);
                if (shapeList == null) break;
                Talretec.Controls.Widgets.Expander memoExpander = Talretec.Controls.Widgets.Expander.Create(HclApp.ControlEngine);
                if (memoExpander == null) break;
                Talretec.Controls.Widgets.List memoList = Talretec.Controls.Widgets.List.Create(HclApp.ControlEngine);
                if (memoList == null) break;

                cellList.Width = -2;
                cellList.Height = -2;
                cellList.Style = Talretec.Controls.Widgets.ListItemStyle.TextOnly;
                cellList.ColCount = 1;
                cellList.IsFixColCount = true;

                // Every list routes its context-menu and command events to the same two handlers
                // below, whichever group it ends up in.
                cellList.ExecuteContextMenu += new EventHandler(list_ExecuteContextMenu);
                cellList.ContainerType = Talretec.Controls.ContainerType.Content;
                cellList.Commanding += new EventHandler(list_Commanding);
                cellExpander.ContainerType = Talretec.Controls.ContainerType.Content;

                shapeList.Width = -2;
                shapeList.Height = -2;
                shapeList.Style = Talretec.Controls.Widgets.ListItemStyle.TextOnly;
                shapeList.ColCount = 1;
                shapeList.IsFixColCount = true;

                shapeList.ExecuteContextMenu += new EventHandler(list_ExecuteContextMenu);
                shapeList.ContainerType = Talretec.Controls.ContainerType.Content;
                shapeList.Commanding += new EventHandler(list_Commanding);
                shapeExpander.ContainerType = Talretec.Controls.ContainerType.Content;

                memoList.Width = -2;
                memoList.Height = -2;
                memoList.Style = Talretec.Controls.Widgets.ListItemStyle.TextOnly;
                memoList.ColCount = 1;
                memoList.IsFixColCount = true;

                memoList.ExecuteContextMenu += new EventHandler(list_ExecuteContextMenu);
                memoList.ContainerType = Talretec.Controls.ContainerType.Content;
                memoList.Commanding += new EventHandler(list_Commanding);
                memoExpander.ContainerType = Talretec.Controls.ContainerType.Content;

                string srcText = dataList[i].translatedText;
                string cellTypeString = HclApp.StringManager.GetString("IDS_Translation_Cell");
                string shapeTypeString = HclApp.StringManager.GetString("IDS_Translation_Shape");
                string memoTypeString = HclApp.StringManager.GetString("IDS_Translation_Memo");

                Talretec.Controls.Data data = new Talretec.Controls.Data();
                if (data == null)
                    break;

                // The caption shows the translated text, and Tag keeps the whole TranslateData so
                // the handlers can get it back from the chosen row.
                data.Caption = srcText;
                data.Tag = dataList[i];

                // The item goes first into the new list for its type. If a matching group already
                // exists, the item is also added there, and the new list and its expander are not
                // used.
                if (dataList[i].type == 0)
                {
                    cellList.Add(data);
                }
                else if (dataList[i].type == 1)
                {
                    shapeList.Add(data);
                }
                else
                {
                    memoList.Add(data);
                }

                bool alreadyAdded = false;

                // Search corresponding widget
                foreach (Talretec.Controls.Widgets.Widget widget in linear.Children)
                {
                    // The direct cast assumes the panel holds only expanders. This is true because
                    // the panel was cleared above and this method adds nothing else to it.
                    Talretec.Controls.Widgets.Expander expander = (Talretec.Controls.Widgets.Expander)widget;
                    Talretec.Controls.Widgets.List list = expander.Child as Talretec.Controls.Widgets.List;
                    if (list != null)
                    {
                        // Groups are matched by their caption text, so the three caption strings
                        // must differ from one another for items to land in the right group.
                        if (expander.Caption == cellTypeString && dataList[i].type == 0)
                        {
                            list.Add(data);
                            alreadyAdded = true;
                        }
                        else if (expander.Caption == shapeTypeString && dataList[i].type == 1)
                        {
                            list.Add(data);
                            alreadyAdded = true;
                        }
                        else if (expander.Caption == memoTypeString && dataList[i].type == 2)
                        {
                            list.Add(data);
                            alreadyAdded = true;
                        }
                    }
                }

                // When no group of this type exists yet, all three expanders get their captions
                // and lists. Only the expander for the item's type is added, and its list already
                // holds the item.
                if (!alreadyAdded)
                {
                    cellExpander.Caption = cellTypeString;
                    cellExpander.Child = cellList;
                    shapeExpander.Caption = shapeTypeString;
                    shapeExpander.Child = shapeList;
                    memoExpander.Caption = memoTypeString;
                    memoExpander.Child = memoList;

                    if (dataList[i].type == 0)
                    {
                        linear.Add(cellExpander);
                    }
                    else if (dataList[i].type == 1)
                    {
                        linear.Add(shapeExpander);
                    }
                    else if (dataList[i].type == 2)
                    {
                        linear.Add(memoExpander);
                    }
                }
            }
        }

        /// <summary>
        /// Turns red the caption of each row whose TranslateData has isModify set and leaves other
        /// rows as they are. dataCount runs across all groups in panel order, so with groups of 2
        /// and 3 rows the rows map to dataList entries 0–1 and 2–4. dataList must therefore have at
        /// least as many entries as there are rows.
        /// </summary>
        private void UpdateColorChange(Talretec.Controls.Panels.Linear linear, List<TranslateData> dataList)
        {
            int dataCount = 0;
            for (int i = 0; i < linear.Count; ++i)
            {
                Talretec.Controls.Widgets.Expander expander = linear.GetAt(i) as Talretec.Controls.Widgets.Expander;
                if (expander != null)
                {
                    Talretec.Controls.Widgets.List list = expander.Child as Talretec.Controls.Widgets.List;
                    if (list != null)
                    {
                        for (int j = 0; j < list.Count; ++j)
                        {
                            if (dataList[dataCount].isModify)
                            {
                                (list.GetItemAt(j) as Talretec.Controls.Data).CaptionColor = System.Windows.Media.Brushes.Red;
                            }
                            dataCount++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the translate context menu for the row at ExecuteIndex. The row's item is checked
        /// through CheckInvalidItem as a one-element list and then activated. It is stored in
        /// CurrentData before the menu opens, so updaters that read CurrentData see this item.
        /// </summary>
        void list_ExecuteContextMenu(object sender, EventArgs e)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            Talretec.Controls.Views.ContextMenu menu = HclApp.ContextMenuManager.Load("IDC_TranslateMenu");
            if (menu == null)
                return;

            Talretec.Controls.Widgets.Widget widget = sender as Talretec.Controls.Widgets.Widget;
            if (widget == null)
                return;

            // The sender must itself be a List. The same sender object is passed twice to Open as
            // the widget argument.
            Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
            if (list == null)
                return;

            Talretec.Foundation.Interface.ITalretecData item = list.GetItemAt(list.ExecuteIndex);
            if (item == null)
                return;

            List<TranslateData> dataList = new List<TranslateData>();
            if (dataList == null)
                return;

            TranslateData data = item.Tag as TranslateData;
            dataList.Add(data);
            frame.FrameProxy.GetTranslateManager().CheckInvalidItem(ref dataList, true);
            frame.FrameProxy.GetTranslateManager().ActivateTranslateItem(data);

            CurrentData = data;
            HclApp.ContextMenuManager.Open(menu, widget, widget);
        }

        /// <summary>
        /// Handles a command on a list row. The selected item gets the same check and activation as
        /// in the context-menu handler, but CurrentData is left unchanged. If the list's parent is
        /// not an expander, nothing happens.
        /// </summary>
        void list_Commanding(object sender, EventArgs e)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            Talretec.Controls.Widgets.List list = sender as Talretec.Controls.Widgets.List;
            if (list == null)
                return;

            if (list.SelectedItem == null)
                return;

            Talretec.Controls.Widgets.Expander expander = list.Parent as Talretec.Controls.Widgets.Expander;
            if (expander == null)
                return;

            TranslateData data = list.SelectedItem.Tag as TranslateData;

            List<TranslateData> dataList = new List<TranslateData>();
            if (dataList == null)
                return;

            dataList.Add(data);
            frame.FrameProxy.GetTranslateManager().CheckInvalidItem(ref dataList, true);
            frame.FrameProxy.GetTranslateManager().ActivateTranslateItem(data);
        }

        /// <summary>
        /// Makes both progress widgets visible and builds the label from the bar's own stored
        /// value; for example, 42.5 becomes "42.5%". The number is formatted with the current
        /// culture's rules.
        /// </summary>
        private void UpdateProgressBar(Talretec.Controls.Widgets.Progress progress, Talretec.Controls.Widgets.Label progressLabel, double progressValue)
        {
            progress.Cur = progressValue;
            progress.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            progressLabel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            progressLabel.Caption = string.Format("{0}%", progress.Cur.ToString());
        }

        /// <summary>
        /// Shows the manager's last error in a message box. Nothing is shown when the error code is
        /// -1 or the message is empty. Otherwise the code selects one of the cases below, and any
        /// code not listed gives a plain notice.
        /// </summary>
        private void TranslateLastError()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
            if (translateManager == null)
                return;

            int errorCode = translateManager.GetLastErrorCode();
            if (errorCode == -1)
                return;

            string message = translateManager.GetLastErrorMessage();
            if (string.IsNullOrEmpty(message))
                return;

            // Only the cases for codes 212 and 213 use this session proxy.
            BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (translatorSessionUIProxy == null)
                return;

            switch (errorCode)
            {
                // After refreshing the balance, paid users get a Yes/No prompt that runs the
                // TranslateLogIn command on a Yes answer; other users get a plain notice.
                case 211:
                    {
                        translateManager.RefreshPaidRemainAmount();

                        if (TranslateUtil.IsPayment())
                        {
                            if (HclApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_YESNO) == Talretec.Controls.Framework.IDYES)
                            {
                                Talretec.Controls.Command command = HclApp.CommandManager.GetCommand("TranslateLogIn");
                                HclApp.ActorManager.Run(command, null);
                            }
                        }
                        else
                        {
                            HclApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OK);
                        }
                    }
                    break;
                // A Yes answer opens the payment page address from the session proxy through
                // the shell.
                case 212:
                    {
                        if (HclApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_YESNO) == Talretec.Controls.Framework.IDYES)
                        {
                            System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo();
                            procStartInfo.UseShellExecute = true;
                            procStartInfo.Verb = "open";
                            procStartInfo.FileName = "iexplore.exe";
                            procStartInfo.Arguments = translatorSessionUIProxy.GetUserPaymentUrl();
                            System.Diagnostics.Process.Start(procStartInfo);
                        }
                    }
                    break;
                // The message appears only when the session check fails; in that case the user is
                // logged out and the balance is refreshed. While the session is still valid, this
                // code shows nothing.
                case 213:
                    {
                        // 세션 만료
                        if (!translatorSessionUIProxy.CheckValidSession())
                        {
                            HclApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OK);
                            Hcl.Actor.Tool.NetfficeUtil.LogoutNetffice();
                            translateManager.RefreshPaidRemainAmount();
                        }
                    }
                    break;
                default:
                    {
                        HclApp.Framework.WarningMessage(message, "", Talretec.Controls.Framework.MB_OK);
                    }
                    break;
            }
        }
    }
}
