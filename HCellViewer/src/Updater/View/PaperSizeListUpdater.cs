/*
 * Fills the paper size gallery from the paper infos reported by the current frame's UI helper.
 * Each item shows the paper name and its width by height in centimetres to two decimals, with an
 * icon from the "IDD_PaperSize" data source. HclPageDef.PaperNumberList is filled in the same
 * order, so a list position maps back to a paper number. After filling, the item whose number
 * equals the current paper number is selected.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;

using HclEngine;
using HclAppModule;


namespace Hcl.Updater.View
{
    using Data = Talretec.Controls.Data;
    using Math = System.Math;
    class PaperSizeListUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HclFrame frame = HclApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            if (widget == null || !(widget is List))
            {
                return;
            }

            List list = widget as List;
            bool isMainDocument = false;
            int curPaperNumber = 0;

            List<PaperInfo> paperInfoList = uiHelper.GetPaperInfos(ref isMainDocument, ref curPaperNumber);
            if (paperInfoList == null)
            {
                return;
            }

            // The items are rebuilt only when the list is empty or the helper reports the main
            // document; otherwise the existing items stay and only the selection below is updated.
            if (list.Count == 0 || isMainDocument)
            {
                list.Clear();
                // The list and PaperNumberList are cleared together so that their indices stay
                // aligned.
                Hcl.Define.HclPageDef.PaperNumberList.list.Clear();

                // 이미지 리스트 준비가 안되어있으면 return 합니다.
                DataSource ds = HclApp.Instance.FrameEngine.DataSourceManager.GetAt("IDD_PaperSize");
                // Returning here leaves the list empty, so the next update takes the rebuild
                // branch again once the images are ready.
                if (ds == null || ds.Count == 0)
                {
                    return;
                }

                StringBuilder sb = new StringBuilder();
                string paperSize;
                float paperWidth;
                float paperHeight = 0.0f;

                for (int idx = 0; idx < paperInfoList.Count; ++idx)
                {
                    sb.Clear();

                    // Both sides are converted with the same factor, then rounded and formatted
                    // with F2, so a width of 21 cm appears as "21.00".
                    paperWidth = UnitConverter.LogicalToCm(Convert.ToSingle(paperInfoList[idx].size.Width), 7200);
                    paperHeight = UnitConverter.LogicalToCm(Convert.ToSingle(paperInfoList[idx].size.Height), 7200);
                    sb.AppendFormat("{0}\n{1} cm x {2} cm", paperInfoList[idx].name, string.Format("{0:F2}", Math.Round(paperWidth, 2)),
                                    string.Format("{0:F2}", Math.Round(paperHeight, 2)));

                    paperSize = sb.ToString();
                    list.Add(new Data(paperSize, ds.GetAt(Hcl.Define.HclPageDef.PaperSizeImageUtil.GetPaperSizeImageIndex(paperInfoList[idx].number)).Image));

                    // 테이블 만들기
                    Hcl.Define.HclPageDef.PaperNumberList.list.Add(paperInfoList[idx].number);
                }
            }

            int index = -1;
            // Positions come from paperInfoList, which matches the list items only because both
            // were filled in the same order. If several entries match, the last one wins; if none
            // match, -1 clears the selection.
            for (int idx = 0; idx < paperInfoList.Count; ++idx)
            {
                if (paperInfoList[idx].number == curPaperNumber)
                {
                    index = idx;
                }
            }

            list.SelectedIndex = index;
        }
    }
}
