/*
 * Runs the modeless find and replace dialog. On init it picks a mode and reuses an open dialog if
 * one exists; otherwise it wires the dialog's find, replace and replace-all events to this actor.
 * Each event converts the dialog set to an engine set and runs a frame action on it. The replace
 * paths first check read-only mode and the content-edit DRM right. The mode lives in dialog item
 * 6, which the converter leaves unmapped, while the mapped dialog items go to engine items 512 to
 * 524.
 */
using System.Windows;

namespace Hword.Actor
{
    class FindDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Bit value 2 of the document's DRM authority grants content editing. For example, an
        /// authority of 6 has the bit and allows replace, while 5 does not.
        /// </summary>
        private const long DocRightEditContent = 2L;

        int replaceMode { get; set; }

        /// <summary>
        /// Mode 0 comes from a command whose Actor is "FindDlgActor" and mode 1 from any other
        /// command. Mode 2 is forced on first creation when the document is read-only or lacks the
        /// edit right.
        /// </summary>
        protected override bool OnInit(HwordCommand command)
        {
            // IsInit is captured before base.OnInit runs. The handler wiring below happens only
            // when it was false, which keeps the event handlers from being added again on a later
            // init.
            bool iRet = IsInit;

            replaceMode = (command != null && command.Actor == "FindDlgActor") ? 0 : 1;

            //如果替换对话框已经存在，则先取消之前的对话框，再创建新的对话框
            var modelessDlg = HwordApp.ControlEngine.DlgManager.GetModeless(command.DlgName);
            // An open modeless dialog is switched to the new mode and brought forward, and
            // returning false stops a second dialog from being built. The read-only check is not
            // applied on this path, but both replace handlers repeat it on every click.
            if (modelessDlg != null)
            {
                ((Dlg.FindDlg_Hword)modelessDlg).Set.SetUInt(6, BriraTor.Def.PIT_UI1, replaceMode);
                ((Dlg.FindDlg_Hword)modelessDlg).ResetReplaceMode();
                modelessDlg.Show();//激活对话框
                return false;
            }


            if (!base.OnInit(command))
                return false;

            if (!iRet)
            {
                IsModeless = true;
                ((Dlg.FindDlg_Hword)Dlg).EventHandlerOwner = this;
                ((Dlg.FindDlg_Hword)Dlg).ExecuteFind += FindDlgActor_ExecuteFind;
                ((Dlg.FindDlg_Hword)Dlg).ExecuteReplace += FindDlgActor_ExecuteReplace;
                ((Dlg.FindDlg_Hword)Dlg).ExecuteReplaceAll += FindDlgActor_ExecuteReplaceAll;

                bool isReadOnly = HwordFrame.Instance.ActiveFrame.Document.GetReadOnlyMode();
                bool isDRMReplace = (HwordFrame.Instance.ActiveFrame.Document.GetDRMAuthority() & DocRightEditContent) == DocRightEditContent;
                if (isReadOnly || !isDRMReplace)
                {
                    replaceMode = 2;
                }
            }

            return true;
        }

        /// <summary>
        /// Each fill clears both text items and resets items 2 and 4 to 0, so the dialog opens
        /// without earlier search text. Item 6 carries the mode chosen in OnInit.
        /// </summary>
        protected override void OnUpdateDlgSet(BriraTor.TalretecParameterSet dlgSet)
        {
            dlgSet.SetUInt(6, BriraTor.Def.PIT_UI1, replaceMode);
            dlgSet.SetString(0, "");//查找模式第二个页面，查找输入框内容
            dlgSet.SetString(1, "");//查找模式第二个页面，替换输入框内容
            dlgSet.SetUInt(4, BriraTor.Def.PIT_UI4, 0);
            dlgSet.SetUInt(2, BriraTor.Def.PIT_UI4, 0);
        }

        /// <summary>
        /// Dialog items 5 and 6 have no entry here, so the mode stays in the dialog set. Every
        /// entry uses the same type number on the dialog and engine sides.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            var converter = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);
            converter.Add(0, 1, 512, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//查找输入框内容
            converter.Add(1, 1, 520, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//替换框的内容
            converter.Add(4, 8, 513, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//查找选项
            converter.Add(2, 8, 514, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//替换选项
            converter.Add(3, 4, 515, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//案件类型选项组
            converter.Add(7, 32768, 516, 32768, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//案件类型选项组
            converter.Add(8, 32768, 517, 32768, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//案件类型选项组
            converter.Add(9, 32768, 518, 32768, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//案件类型选项组
            converter.Add(10, 4, 519, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//查找替换方案组
            converter.Add(11, 32768, 521, 32768, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//查找替换样式组
            converter.Add(12, 32768, 522, 32768, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//查找替换样式组
            converter.Add(13, 32768, 523, 32768, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//查找替换样式组
            converter.Add(14, 4, 524, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);//编号查找替换样式组
            return converter;
        }

        /// <summary>
        /// Overridden with an empty body, so the base implementation is not run for this actor.
        /// </summary>
        protected override void OnUpdateEngineSet(BriraTor.TalretecParameterSet engineSet)
        {
        }

        /// <summary>
        /// 执行查找
        /// </summary>
        void FindDlgActor_ExecuteFind(object sender, RoutedEventArgs e)
        {
            // Find runs action 53800 on a freshly converted set and leaves e.Handled untouched,
            // unlike the two replace handlers.
            var set = ParameterSetConverter.ToEngineSet(Dlg.Set);
            var action = HwordFrame.Instance.ActiveFrame.CreateAction(53800);
            action.Execute(set);
            action.Dispose();
        }

        /// <summary>
        /// 执行替换，不包括编号查找替换
        /// </summary>
        void FindDlgActor_ExecuteReplace(object sender, RoutedEventArgs e)
        {
            // The read-only and DRM test is checked again at click time against the document's
            // current state. If it fails, the click does nothing and e.Handled keeps its value.
            bool isReadOnly = HwordFrame.Instance.ActiveFrame.Document.GetReadOnlyMode();
            bool isDRMReplace = (HwordFrame.Instance.ActiveFrame.Document.GetDRMAuthority() & DocRightEditContent) == DocRightEditContent;
            if (isReadOnly || !isDRMReplace)
                return;


            var set = ParameterSetConverter.ToEngineSet(Dlg.Set);
            var action = HwordFrame.Instance.ActiveFrame.CreateAction(53801);
            // Handled reports whether action 53801 succeeded.
            e.Handled = action.Execute(set);
            action.Dispose();
        }

        /// <summary>
        /// 执行全部替换
        /// </summary>
        void FindDlgActor_ExecuteReplaceAll(object sender, RoutedEventArgs e)
        {
            // Uses the same guard as single replace; replace all then runs action 53802.
            bool isReadOnly = HwordFrame.Instance.ActiveFrame.Document.GetReadOnlyMode();
            bool isDRMReplace = (HwordFrame.Instance.ActiveFrame.Document.GetDRMAuthority() & DocRightEditContent) == DocRightEditContent;
            if (isReadOnly || !isDRMReplace)
                return;


            var set = ParameterSetConverter.ToEngineSet(Dlg.Set);
            var action = HwordFrame.Instance.ActiveFrame.CreateAction(53802);
            e.Handled = action.Execute(set);
            action.Dispose();
        }
    }
}
