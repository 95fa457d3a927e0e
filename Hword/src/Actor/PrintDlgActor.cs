/*
 * Runs the print dialog with a hand-written converter that copies selected engine items into
 * dialog items and back. The copied items include a nested array of reviewers, each with its own
 * array of reviewed files. While the dialog is open, the actor checks the typed page range through
 * the active frame's Marker. It can also save the current settings and switch the frame into
 * preview mode. After a successful print run, content drawing on the active view is switched back
 * on.
 */
using System.Windows;
using BrineVo;
using HwordAppModule;
using System;

namespace Hword.Actor
{
    class PrintDlgActor : HwordDlgActor
    {

        #region protected function overrides

        /// <summary>
        /// The dialog's two events are attached while the converter is created, so if Dlg is not a
        /// PrintDlg_HWord, range checks and preview have no handler. The dialog-side set id is 0
        /// and the engine side uses SetId.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog asks the actor to check the pages text and to start the preview.
            var dlg = Dlg as Talretec.Office.Dlg.PrintDlg_HWord;
            if (dlg != null)
            {
                dlg.CheckPrintRange += PrintDlgActor_CheckPrintRange;
                dlg.ExecutePreview += PrintDlgActor_ExecutePreview;
            }
            return new PrintDlgParameterSetConvert(0, SetId);
        }

        #endregion
        #region events from print dialog

        private void PrintDlgActor_ExecutePreview(object sender, RoutedEventArgs e)
        {
            // Settings are converted from the live dialog set and serialized with a second
            // argument of true before the frame enters preview.
            var set = ParameterSetConverter.ToEngineSet(Dlg.Set);
            //保存打印配置参数
            HwordFrame.Instance.ActiveFrame.FrameProxy.GetUIHelper().SerializePrintSettingData(set, true);

            HwordFrame.Instance.ActiveFrame.StartPreviewFrameMode();
        }

        /// <summary>
        /// A null args is ignored. Otherwise, a range the Marker rejects shows a warning and sets
        /// result to false, and an accepted range sets it to true.
        /// </summary>
        private void PrintDlgActor_CheckPrintRange(Object sender, Talretec.Office.Dlg.PrintDlg_HWord.CheckPrintRangeEventArgs args)
        {
            if (args != null)
            {
                string rangeStr = args.rangeText;
                if (!HwordFrame.Instance.ActiveFrame.Marker.IsValidPrintRange(rangeStr))
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_INVALID_PRINT_RANGE_STRING");
                    args.result = false;
                    return;
                }
                args.result = true;
            }
        }

        /// <summary>
        /// Drawing is re-enabled only when the base run succeeds; otherwise the view's draw setting
        /// is left as it was.
        /// </summary>
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            bool bRet = base.OnExecute(set);
            if (bRet)
            {
                //将当前视图的渲染开关打开，最后一页无内容问题
                HwordFrame.Instance.ActiveFrame.ActiveView.GetViewProxy().SetDrawContent(true);
            }
            return bRet;
        }

        #endregion

        /// <summary>
        /// Copies items one by one, and an item is written only when it exists in the source set,
        /// so absent items stay absent instead of getting defaults.
        /// </summary>
        class PrintDlgParameterSetConvert : Talretec.Office.Dlg.IParameterSetConverter
        {
            /// <summary>
            /// These are the ids of the sets this converter creates: dlgSetId for ToDlgSet output
            /// and engineSetId for ToEngineSet output.
            /// </summary>
            int dlgSetId;
            int engineSetId;

            public PrintDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Builds a new dialog set. Engine items 512, 513, 521, 523 and 524 land in dialog
            /// items 0 to 4, and 525 lands in 15.
            /// </summary>
            public BriraTor.TalretecParameterSet ToDlgSet(BriraTor.TalretecParameterSet engineSet)
            {
                var dlgSet = new BriraTor.TalretecParameterSet(dlgSetId);

                if (engineSet.ItemExist(512))
                    dlgSet.SetUInt(0, BriraTor.Def.PIT_UI4, engineSet.GetUInt(512));

                if (engineSet.ItemExist(513))
                    dlgSet.SetString(1, engineSet.GetString(513));

                if (engineSet.ItemExist(521))
                    dlgSet.SetUInt(2, BriraTor.Def.PIT_UI, engineSet.GetUInt(521));

                if (engineSet.ItemExist(523))
                    dlgSet.SetInt(3, BriraTor.Def.PIT_I, engineSet.GetInt(523));

                if (engineSet.ItemExist(524))
                    dlgSet.SetInt(4, BriraTor.Def.PIT_I, engineSet.GetInt(524));

                if (engineSet.ItemExist(525))
                    dlgSet.SetInt(15, BriraTor.Def.PIT_I4, engineSet.GetInt(525));

                // Engine item 4 holds the reviewer array. Each entry becomes a set with id 6
                // holding the name in 7, the color in 8 and, when present, a file array in 9. The
                // whole array goes to dialog item 5.
                if (engineSet.ItemExist(4))
                {
                    var inArr = engineSet.GetItemArray(4); // 共享文档审阅者数组
                    BriraTor.TalretecParameterSet inSet = null;
                    // The output array is sized to match the input and filled at the same index,
                    // so reviewer i stays at index i.
                    var outArr = new BriraTor.TalretecParameterArray(inArr.GetCount());
                    for (int i = 0; i < inArr.GetCount(); i++)
                    {
                        var outSet = new BriraTor.TalretecParameterSet(6);
                        inSet = inArr.GetItemSet(i); // 共享文档审阅者
                        if (inSet.ItemExist(534))  // 审阅者姓名
                        {
                            var sAuthorName = inSet.GetString(534); // 审阅者姓名
                            outSet.SetString(7, sAuthorName);
                        }
                        if (inSet.ItemExist(535))
                        {
                            var authorColor = inSet.GetUInt(535); // 审阅者颜色
                            outSet.SetUInt(8, BriraTor.Def.PIT_UI, authorColor);
                        }
                        // Each reviewed-file entry becomes a set with id 10. Its items 536 to 539
                        // are read without ItemExist checks and written to 11 to 14.
                        if (inSet.ItemExist(6)) // 共享文档审阅文档数组
                        {
                            var inRwArr = inSet.GetItemArray(6);
                            BriraTor.TalretecParameterSet inRwSet = null;
                            var outRwArr = new BriraTor.TalretecParameterArray(inRwArr.GetCount());
                            for (int j = 0; j < inRwArr.GetCount(); j++)
                            {
                                inRwSet = inRwArr.GetItemSet(j);
                                var outRwSet = new BriraTor.TalretecParameterSet(10);
                                string sFileName = inRwSet.GetString(536);
                                outRwSet.SetString(11, sFileName);
                                var iMarkofList = inRwSet.GetUInt(537);
                                outRwSet.SetUInt(12, BriraTor.Def.PIT_UI, iMarkofList);
                                var iMarkofMod = inRwSet.GetUInt(538);
                                outRwSet.SetUInt(13, BriraTor.Def.PIT_UI, iMarkofMod);
                                var iMarkofEntry = inRwSet.GetUInt(539);
                                outRwSet.SetUInt(14, BriraTor.Def.PIT_UI, iMarkofEntry);
                                outRwArr.SetItemSet(j, outRwSet);
                                // Each temporary set or array is disposed right after it is stored
                                // in its parent and is not touched again.
                                outRwSet.Dispose();
                                outRwSet = null;
                            }
                            outSet.SetItemArray(9, outRwArr);
                            outRwArr.Dispose();
                            outRwArr = null;
                        }
                        outArr.SetItemSet(i, outSet);
                        outSet.Dispose();
                        outSet = null;
                    }
                    dlgSet.SetItemArray(5, outArr);
                    outArr.Dispose();
                    outArr = null;
                }

                // Engine items 530, 531, 522 and 532 map to dialog items 18 to 21. String items
                // 514, 516 and 517 map to 22, 26 and 27, and items 518 to 520 map to 28 to 30.
                if (engineSet.ItemExist(530))
                    dlgSet.SetUInt(18, BriraTor.Def.PIT_UI, engineSet.GetUInt(530));

                if (engineSet.ItemExist(531))
                    dlgSet.SetUInt(19, BriraTor.Def.PIT_UI, engineSet.GetUInt(531));

                if (engineSet.ItemExist(522))
                    dlgSet.SetUInt(20, BriraTor.Def.PIT_UI, engineSet.GetUInt(522));

                if (engineSet.ItemExist(532))
                    dlgSet.SetInt(21, BriraTor.Def.PIT_I4, engineSet.GetInt(532));

                if (engineSet.ItemExist(514))
                    dlgSet.SetString(22, engineSet.GetString(514));

                if (engineSet.ItemExist(516))
                    dlgSet.SetString(26, engineSet.GetString(516));

                if (engineSet.ItemExist(517))
                    dlgSet.SetString(27, engineSet.GetString(517));

                if (engineSet.ItemExist(518))
                    dlgSet.SetInt(28, BriraTor.Def.PIT_I4, engineSet.GetInt(518));

                if (engineSet.ItemExist(519))
                    dlgSet.SetInt(29, BriraTor.Def.PIT_I4, engineSet.GetInt(519));

                if (engineSet.ItemExist(520))
                    dlgSet.SetInt(30, BriraTor.Def.PIT_I4, engineSet.GetInt(520));

                // Engine item 515 is copied into both dialog item 31 and dialog item 32.
                if (engineSet.ItemExist(515))
                {
                    dlgSet.SetString(31, engineSet.GetString(515));
                }

                if (engineSet.ItemExist(515))
                {
                    dlgSet.SetString(32, engineSet.GetString(515));
                }

                //点击预览及再次点击文件标签打印置灰前后，活动标签未发生变化，执行打印命令
                //此时不允许退出预览状态，应该直接做返回处理
                //发现文档Viewer中如果浏览窗口为隐藏，点击预览将禁止进入预览状态
                //将活动文档有效放入对话框
                if (!HwordFrame.Instance.ActiveFrame.FrameWindow.IsVisible())
                    dlgSet.SetInt(33, BriraTor.Def.PIT_I4, 0);
                else
                {
                    // Item 33 is 1 only when the frame window is visible and the frame is not
                    // already in preview mode; otherwise it is 0.
                    dlgSet.SetInt(33, BriraTor.Def.PIT_I4, (HwordFrame.Instance.ActiveFrame.IsPreviewFrameMode()) ? 0 : 1);
                }
                return dlgSet;
            }

            /// <summary>
            /// Reverses ToDlgSet for the scalar items only; the reviewer arrays and item 33 are not
            /// copied back. Dialog items 23 to 25 go to engine items 527 to 529, which ToDlgSet
            /// does not read.
            /// </summary>
            public BriraTor.TalretecParameterSet ToEngineSet(BriraTor.TalretecParameterSet dlgSet)
            {
                var engineSet = new BriraTor.TalretecParameterSet(engineSetId);
                if (dlgSet.ItemExist(0))
                    engineSet.SetUInt(512, BriraTor.Def.PIT_UI4, dlgSet.GetUInt(0));

                if (dlgSet.ItemExist(1))
                    engineSet.SetString(513, dlgSet.GetString(1));

                if (dlgSet.ItemExist(2))
                    engineSet.SetUInt(521, BriraTor.Def.PIT_UI, dlgSet.GetUInt(2));

                if (dlgSet.ItemExist(3))
                    engineSet.SetInt(523, BriraTor.Def.PIT_I, dlgSet.GetInt(3));

                if (dlgSet.ItemExist(4))
                    engineSet.SetInt(524, BriraTor.Def.PIT_I, dlgSet.GetInt(4));

                if (dlgSet.ItemExist(15))
                    engineSet.SetInt(525, BriraTor.Def.PIT_I4, dlgSet.GetInt(15));

                if (dlgSet.ItemExist(18))
                    engineSet.SetUInt(530, BriraTor.Def.PIT_UI, dlgSet.GetUInt(18));

                if (dlgSet.ItemExist(19))
                    engineSet.SetUInt(531, BriraTor.Def.PIT_UI, dlgSet.GetUInt(19));

                if (dlgSet.ItemExist(20))
                    engineSet.SetUInt(522, BriraTor.Def.PIT_UI, dlgSet.GetUInt(20));

                if (dlgSet.ItemExist(21))
                    engineSet.SetInt(532, BriraTor.Def.PIT_I4, dlgSet.GetInt(21));

                if (dlgSet.ItemExist(22))
                    engineSet.SetString(514, dlgSet.GetString(22));

                if (dlgSet.ItemExist(23))
                    engineSet.SetInt(527, BriraTor.Def.PIT_I1, dlgSet.GetUInt(23));

                if (dlgSet.ItemExist(24))
                    engineSet.SetInt(528, BriraTor.Def.PIT_I1, dlgSet.GetUInt(24));

                if (dlgSet.ItemExist(25))
                    engineSet.SetInt(529, BriraTor.Def.PIT_I1, dlgSet.GetUInt(25));

                if (dlgSet.ItemExist(26))
                    engineSet.SetString(516, dlgSet.GetString(26));

                if (dlgSet.ItemExist(27))
                    engineSet.SetString(517, dlgSet.GetString(27));

                if (dlgSet.ItemExist(28))
                    engineSet.SetInt(518, BriraTor.Def.PIT_I4, dlgSet.GetInt(28));

                if (dlgSet.ItemExist(29))
                    engineSet.SetInt(519, BriraTor.Def.PIT_I4, dlgSet.GetInt(29));

                if (dlgSet.ItemExist(30))
                    engineSet.SetInt(520, BriraTor.Def.PIT_I4, dlgSet.GetInt(30));

                if (dlgSet.ItemExist(31))
                {
                    engineSet.SetString(515, dlgSet.GetString(31));
                }

                if (dlgSet.ItemExist(32))
                {
                    engineSet.SetString(515, dlgSet.GetString(32));
                }

                // Items absent from the dialog set are left out of the engine set rather than
                // written with defaults.
                return engineSet;
            }

        }

    }
}
