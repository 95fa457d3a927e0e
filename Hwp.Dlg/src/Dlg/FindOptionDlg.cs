/*
 * Edits the find options as nine check boxes bound to the dialog's inherited parameter set.
 * OnInitDialog attaches the default and check handlers, hides the in-picture text check when an
 * engine property reads zero, and then loads the boxes from the set with UpdateData(false).
 * UpdateData(true) runs only from OnOK, so the set changes only when the dialog is confirmed; the
 * default button and the exclusion rules in OnCheck change only the boxes. OnCheck keeps
 * ignore-spacing and wildcards exclusive, and keeps conditional expressions exclusive with five
 * other options.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using BriraTor;
using Talretec.Office.UI;
using Talretec.Foundation.UI;
using System.Windows;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    public class FindOptionDlg : ParameterSetDlg
    {
        #region 생성자, 소멸자
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="engine">엔진 객체</param>
        public FindOptionDlg(Engine engine) : base(engine, "hwp_ws_navigation_option_dlg.xml")
        {
        }
        #endregion 생성자

        #region 오버라이드 함수

        /// <summary>
        /// Init Dialog시 실행
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            var engine = HwpEngineSiteCli.GetInstance();
            // Starts at 0, so unless GetProperty writes a nonzero value the in-picture text check
            // ends up collapsed.
            int fig_find_enable = 0;
            (Find("IDC_Defualt") as DialogButton).Commanding += OnDefault;
            (Find("IDS_MatchCase") as Check).Commanding += OnCheck;
            (Find("IDC_WholeWordsOnly") as Check).Commanding += OnCheck;
            (Find("IDC_FindMultipleWords") as Check).Commanding += OnCheck;
            (Find("IDC_IgnoreSpacing") as Check).Commanding += OnCheck;
            (Find("IDC_WildeCards") as Check).Commanding += OnCheck;
            (Find("IDC_FindChineseUsingKorean") as Check).Commanding += OnCheck;
            (Find("IDC_FindKoreanAlphabetUnit") as Check).Commanding += OnCheck;
            (Find("IDC_UseConditionalExpression") as Check).Commanding += OnCheck;

            engine.GetProperty(156, ref fig_find_enable);

            // Collapsing only hides the check; UpdateData and OnDefault still read and write it,
            // so its stored value still round-trips through the set.
            if (fig_find_enable == 0)
            {
                (Find("IDC_FindTextInPicture") as Check).Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }

            // The direction is set to boxes; it runs after the handlers are attached above.
            UpdateData(false);
        }

        /// <summary>
        /// 데이타 갱신
        /// </summary>
        /// <param name="save">UI에서 파라미터 셋으로 저장 유무</param>
        protected void UpdateData(bool save)
        {
            // Every lookup uses "as Check" with no null test, so each id must exist in the layout
            // file as a Check, or the accesses below throw NullReferenceException.
            var matchCase = Find("IDS_MatchCase") as Check;
            var wholeWordonly = Find("IDC_WholeWordsOnly") as Check;
            var findMultipleWords = Find("IDC_FindMultipleWords") as Check;
            var ignorSpacing = Find("IDC_IgnoreSpacing") as Check;
            var wildeCards = Find("IDC_WildeCards") as Check;
            var findChineseUsingKorean = Find("IDC_FindChineseUsingKorean") as Check;
            var findKoreanAlphabetUnit = Find("IDC_FindKoreanAlphabetUnit") as Check;
            var useconditional = Find("IDC_UseConditionalExpression") as Check;
            var fieldsWithinSearch = Find("IDC_FindTextInPicture") as Check;

            if (save)//UI -> 파라미터셋
            {
                // Each option is stored as 1 or 0 under its own item id; comparing with true means
                // any state other than checked is stored as 0.
                base.Set.SetUInt(16387, 6, matchCase.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16391, 6, wholeWordonly.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16389, 6, findMultipleWords.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16388, 6, ignorSpacing.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16390, 6, wildeCards.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16403, 6, findChineseUsingKorean.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16404, 6, findKoreanAlphabetUnit.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16405, 6, useconditional.IsChecked == true ? 1 : 0);
                base.Set.SetUInt(16407, 6, fieldsWithinSearch.IsChecked == true ? 1 : 0);
            
            }
            else//파라미터셋 -> UI
            {
                // This is the reverse of the save branch: any nonzero value checks the box and 0
                // clears it. Each item id must pair with the same box as in the save branch.
                matchCase.SetCheckState(base.Set.GetUInt(16387) == 0 ? false : true);
                wholeWordonly.SetCheckState(base.Set.GetUInt(16391) == 0 ? false : true);
                findMultipleWords.SetCheckState(base.Set.GetUInt(16389) == 0 ? false : true);
                ignorSpacing.SetCheckState(base.Set.GetUInt(16388) == 0 ? false : true);
                wildeCards.SetCheckState(base.Set.GetUInt(16390) == 0 ? false : true);
                findChineseUsingKorean.SetCheckState(base.Set.GetUInt(16403) == 0 ? false : true);
                findKoreanAlphabetUnit.SetCheckState(base.Set.GetUInt(16404) == 0 ? false : true);
                useconditional.SetCheckState(base.Set.GetUInt(16405) == 0 ? false : true);
                fieldsWithinSearch.SetCheckState(base.Set.GetUInt(16407) == 0 ? false : true);
            }
        }

        /// <summary>
        /// Dialog Ok버튼 클릭시 실행
        /// </summary>
        protected override void OnOK()
        {
            // The boxes are copied into the set before the base OK handling, so the base sees the
            // edited values.
            UpdateData(true);
            base.OnOK();
        }

        /// <summary>
        /// 기본값 버튼 클릭시 실행
        /// </summary>
        /// <param name="sender">보낸객체</param>
        /// <param name="e">EventArgs정보</param>
        private void OnDefault(object sender, EventArgs e)
        {
            (Find("IDS_MatchCase") as Check).SetCheckState(false);
            (Find("IDC_WholeWordsOnly") as Check).SetCheckState(false);
            (Find("IDC_FindMultipleWords") as Check).SetCheckState(false);
            (Find("IDC_IgnoreSpacing") as Check).SetCheckState(false);
            (Find("IDC_WildeCards") as Check).SetCheckState(false);
            (Find("IDC_FindChineseUsingKorean") as Check).SetCheckState(false);
            (Find("IDC_FindKoreanAlphabetUnit") as Check).SetCheckState(false);
            (Find("IDC_UseConditionalExpression") as Check).SetCheckState(false);
            (Find("IDC_FindTextInPicture") as Check).SetCheckState(false);
        }

        /// <summary>
        /// 체크(옵션버튼) 상태 변경시 발생
        /// </summary>
        /// <param name="sender">보낸객체</param>
        /// <param name="e">이벤트정보</param>
        private void OnCheck(object sender, EventArgs e)
        {
            // Only a box being turned on applies a rule; clearing a box changes nothing else.
            Check ck = sender as Check;
            if (ck.IsChecked == false)
                return;
            // Ignore-spacing and wildcards exclude each other.
            if (ck.Id == "IDC_IgnoreSpacing")
                (Find("IDC_WildeCards") as Check).SetCheckState(false);
            if (ck.Id == "IDC_WildeCards")
                (Find("IDC_IgnoreSpacing") as Check).SetCheckState(false);
            // Turning on conditional expressions clears the five options that cannot be combined
            // with it; match case and whole words only are left as they are.
            if (ck.Id == "IDC_UseConditionalExpression")
            {
                (Find("IDC_FindMultipleWords") as Check).SetCheckState(false);
                (Find("IDC_IgnoreSpacing") as Check).SetCheckState(false);
                (Find("IDC_WildeCards") as Check).SetCheckState(false);
                (Find("IDC_FindChineseUsingKorean") as Check).SetCheckState(false);
                (Find("IDC_FindKoreanAlphabetUnit") as Check).SetCheckState(false);
            }

            // Turning on any of those five clears conditional expressions. For example, with
            // ignore-spacing and conditional expressions both on, checking wildcards clears
            // ignore-spacing here and conditional expressions in this step. The in-picture text
            // check has no handler, so no rule touches it.
            if (ck.Id == "IDC_FindMultipleWords" || ck.Id == "IDC_IgnoreSpacing" || ck.Id == "IDC_WildeCards" ||
                ck.Id == "IDC_FindChineseUsingKorean" || ck.Id == "IDC_FindKoreanAlphabetUnit")
            {
                (Find("IDC_UseConditionalExpression") as Check).SetCheckState(false);
            }
        }
        #endregion
    }
}
