/*
 * Runs the document information dialog, mapping dialog items to engine statistics items through a
 * ParameterSetConverter. Before display it fills dialog-only fields such as the file path and
 * default author names. After a successful run it stores the whole-document switch on the active
 * frame. While the dialog is open, its GetDocStatistics event sends the current dialog values to
 * the document, fetches fresh statistics and merges them into the dialog set. Dialog item 36 and
 * engine item 547 carry that switch through both the initial fill and the final read.
 */
using HwordAppModule;
using System.IO;
using System.Windows;

namespace Hword.Actor
{
    class DocInfoDlgActor : HwordDlgActor
    {
        /// <summary>
        /// Every mapping names the dialog item first and copies both ways. Items 5 to 19 use type 1
        /// on both sides, the revision counts 20 to 35 use type 4, and the whole-document switch 36
        /// uses type 6. Keep each dialog type equal to its engine type, or the converted value will
        /// not match what the dialog reads back.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog-side set id is 0 and the engine side uses the actor's SetId. The
            // statistics refresh handler is attached only when Dlg is a DocInfoDlgBase; for any
            // other dialog the whole-document switch triggers no refresh.
            var converter = new Talretec.Office.Dlg.ParameterSetConverter(0, SetId);
            // The whole-document check asks for the statistics again.
            var dlg = Dlg as Talretec.Office.Dlg.DocInfoDlgBase;
            if (dlg != null)
                dlg.GetDocStatistics += DocInfoDlgActor_GetDocStatistics;

            //文件信息
            converter.Add(2, 1, 514, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);

            //统计信息
            //包含脚注和尾注
            converter.Add(5, 1, 527, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //文本框
            converter.Add(7, 1, 526, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //批注
            converter.Add(8, 1, 525, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //起草人
            converter.Add(9, 1, 516, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //创建人
            converter.Add(10, 1, 523, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //最后更新人
            converter.Add(11, 1, 518, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //最后修改人
            converter.Add(12, 1, 517, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //总编辑时间
            converter.Add(13, 1, 521, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //修订次数
            converter.Add(14, 1, 519, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //页数
            converter.Add(15, 1, 520, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //段落数
            converter.Add(16, 1, 530, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //行数
            converter.Add(17, 1, 529, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //总字符数 (有空格)
            converter.Add(19, 1, 528, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //文档大小
            converter.Add(18, 1, 522, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);

            //已修订统计信息
            //脚注数
            converter.Add(20, 4, 533, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //文本框
            converter.Add(21, 4, 534, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //批注数
            converter.Add(22, 4, 532, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //增删改次数
            converter.Add(23, 4, 537, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //增删改字数
            converter.Add(24, 4, 538, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //词数
            converter.Add(25, 4, 536, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //尾注数
            converter.Add(26, 4, 535, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //编辑数
            converter.Add(27, 4, 531, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //插入批注数
            converter.Add(28, 4, 541, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //插入字数
            converter.Add(29, 4, 542, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //插入次数
            converter.Add(30, 4, 540, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //删除批注数
            converter.Add(31, 4, 545, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //删除字数
            converter.Add(32, 4, 546, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //删除次数
            converter.Add(33, 4, 544, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //修订次数
            converter.Add(34, 4, 543, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //总编辑数
            converter.Add(35, 4, 539, 4, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);
            //整篇统计信息
            converter.Add(36, 6, 547, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgSetToEngineSet);

            // Items 4, 6 and 37, which OnUpdateDlgSet writes, have no entry in this converter, so
            // they are not turned into engine items.
            return converter;
        }

        /// <summary>
        /// Fills the dialog set before display. When no UI helper is available it returns before
        /// writing anything, so none of the fields below are set.
        /// </summary>
        protected override void OnUpdateDlgSet(BriraTor.TalretecParameterSet dlgSet)
        {
            HwordUIHelper uiHelper = Hword.HwordFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            // The local path is shown in item 4 and is also reused for the PDF test on item 17
            // below.
            string filePath = HwordFrame.Instance.ActiveFrame.Document.GetLocalFilePath();
            dlgSet.SetString(4 , filePath);

            // Only the fourth product entry, index 3, is used here, and it goes into item 6.
            string[] productInfo = uiHelper.GetProductInfo();
            dlgSet.SetString(6, productInfo[3]);

            // Items 9 and 10 fall back to the user name, and item 11 to the security id, but only
            // when the item exists and is empty. For example, item 9 holding an empty string
            // becomes the current user name, while a non-empty value is kept.
            if (dlgSet.ItemExist(9))
            {
                var strAuthor = dlgSet.GetString(9);
                if (strAuthor.Length == 0)
                {
                    strAuthor = uiHelper.GetUserInfo(UserInfo.USER_NAME);
                    dlgSet.SetString(9, strAuthor);
                }
            }
            if (dlgSet.ItemExist(10))
            {
                var strAuthor = dlgSet.GetString(10);
                if (strAuthor.Length == 0)
                {
                    strAuthor = uiHelper.GetUserInfo(UserInfo.USER_NAME);
                    dlgSet.SetString(10, strAuthor);
                }
            }
            if (dlgSet.ItemExist(11))
            {
                var strAuthor = dlgSet.GetString(11);
                if (strAuthor.Length == 0)
                {
                    strAuthor = uiHelper.GetUserInfo(UserInfo.SECURITY_ID);
                    dlgSet.SetString(11, strAuthor);
                }
            }

            // Item 16 holds a stored value that is replaced in place by the UI helper's date
            // formatting; items 17 and 19 are handled the same way below.
            if (dlgSet.ItemExist(16))
            {
                var strDate = uiHelper.GetDateString(dlgSet.GetString(16));
                dlgSet.SetString(16, strDate);
            }
            
            // 通过获取的文件路径判断，PDF格式不支持最后修改时间的设置和更新
            if (dlgSet.ItemExist(17))
            {
                string strDate = string.Empty;
                // The extension test is an exact string comparison, so only a path ending in
                // lowercase ".pdf" leaves item 17 empty. Any other path has its value formatted
                // like items 16 and 19.
                if (Path.GetExtension(filePath) != ".pdf")
                {
                    strDate = uiHelper.GetDateString(dlgSet.GetString(17));
                }
                dlgSet.SetString(17, strDate);
            }
            
            if (dlgSet.ItemExist(19))
            {
                var strDate = uiHelper.GetDateString(dlgSet.GetString(19));
                dlgSet.SetString(19, strDate);
            }

            // Item 37 is reset to 0 on every fill.
            dlgSet.SetInt(37, BriraTor.Def.PIT_I4, 0);

            // 将整篇文件统计初始值传入对话框
            dlgSet.SetUInt(36, BriraTor.Def.PIT_UI1, HwordFrame.Instance.ActiveFrame.IsShowTotalDocStatistics? 1 : 0);
        }

        /// <summary>
        /// Runs the base execution first. The frame's whole-document flag changes only when that
        /// run succeeds, so a cancelled or failed run keeps the old setting.
        /// </summary>
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            bool iRet = base.OnExecute(set);
            if (iRet)
            {
                // 将整篇文件统计取值写入当前窗口
                int eachStatisticsType = set.GetUInt(547);
                // Engine item 547 is paired with dialog item 36 in the converter. A value of 1
                // turns the flag on and any other value turns it off, matching the 1 or 0 written
                // in OnUpdateDlgSet.
                HwordFrame.Instance.ActiveFrame.IsShowTotalDocStatistics = eachStatisticsType == 1;
            }
            return iRet;
        }

        /// <summary>
        /// 响应"整篇文件统计"复选框事件，在此方法中，对于"整篇文件统计信息"必选项给值，所有值通过参数集返回
        /// </summary>
        private void DocInfoDlgActor_GetDocStatistics(object sender, RoutedEventArgs e)
        {
            // 使用了ParameterSetConverter转换
            var set = ParameterSetConverter.ToEngineSet(Dlg.Set);

            // The wait cursor covers only the statistics query; the conversions and the merge run
            // with the normal cursor.
            var docProxy = HwordFrame.Instance.ActiveFrame.Document;
            HwordFrame.Instance.ActiveFrame.FrameWindow.WaitCursor();
            // 得到整篇文件统计信息
            var resultSet = docProxy.GetStatisticInfo(set);
            HwordFrame.Instance.ActiveFrame.FrameWindow.RestoreCursor();

            // The outgoing engine set is disposed once the query has produced its own result set.
            // Each intermediate set below is likewise disposed right after its last use.
            set.Dispose();
            set = null;

            // 提取所需的“字段参数集“传到界面上
            var dlgSet = ParameterSetConverter.ToDlgSet(resultSet);

            resultSet.Dispose();
            resultSet = null;

            // Only the converted result is merged into Dlg.Set; the temporary dlgSet is disposed
            // straight afterwards.
            Dlg.Set.Merge(dlgSet);

            dlgSet.Dispose();
            dlgSet = null;
        }
    }
}
