namespace Hwp.Dlg
{
    using global::Talretec.Foundation.Interface;
    using global::Hwp.XControl;

    /// <summary>
    /// 단추 그룹 바인딩 아이템
    /// </summary>
    public sealed class GroupItems : BindItem
    {
        /// <summary>
        /// Id 데이터를 배열로 지정합니다.
        /// </summary>
        /// <param name="idArray">컨트롤 ID 배열입니다.</param>
        /// <param name="dialog">다이얼로그입니다.</param>
        /// <param name="itemId">매핑하려는 파라미터셋 아이템 ID입니다.</param>
        public void SetData(string[] idArray, Dialog dialog, int itemId)
        {
            // The base receives a null id because this item maps several controls; the ids are
            // kept in IdArray instead.
            this.SetData(null, dialog, itemId, (int)BriraTor.TalretecParameterItemType.Integer);
            // A null or empty array leaves IdArray null, so any later UpdateData on this item
            // would throw when it enumerates or indexes IdArray.
            if (idArray != null && idArray.Length > 0)
            {
                // The ids are copied element by element, so later changes to the caller's array do
                // not affect this binding.
                this.IdArray = new string[idArray.Length];
                for (int i = 0; i < idArray.Length; ++i)
                {
                    this.IdArray[i] = idArray[i];
                }
            }
        }

        /// <summary>
        /// 컨트롤의 값을 파라미터셋을 갱신합니다.
        /// </summary>
        /// <param name="saveAndValidate">true이면 컨트롤의 값을 파라미터셋에 저장하고, false이면 파라미터셋의 값을 컨트롤에 설정합니다.</param>
        /// <returns>성공하면 true가 반환됩니다.</returns>
        public override bool UpdateData(bool saveAndValidate)
        {
            // A null view makes the controls get looked up by the ids in IdArray.
            return this.OnUpdateData(null, saveAndValidate);
        }

        /// <summary>
        /// 컨트롤의 값을 파라미터셋을 갱신합니다.
        /// </summary>
        /// <param name="view">매핑하려는 컨트롤입니다. null이면 Id를 참조합니다.</param>
        /// <param name="saveAndValidate">true이면 컨트롤의 값을 파라미터셋에 저장하고, false이면 파라미터셋의 값을 컨트롤에 설정합니다.</param>
        /// <returns>성공하면 true가 반환됩니다.</returns>
        protected override bool OnUpdateData(global::Talretec.Controls.Views.View view, bool saveAndValidate)
        {
            if (saveAndValidate)
            {
                // The checked position is stored as an integer item; when nothing is checked, 0 is
                // stored, the same as when the first button is checked.
                int index = this.GetCheckedIndexFromGroup();
                this.Set.SetInt(this.ItemId, (int)BriraTor.TalretecParameterItemType.Integer, index);
            }
            else
            {
                // A missing parameter item falls back to index 0, which checks the first button.
                int index = 0;
                if (this.Set.ItemExist(this.ItemId))
                {
                    index = this.Set.GetInt(this.ItemId);
                }

                this.SetCheckedIndexToGroup(index);
            }

            // Always reports success, so this item never becomes the binder's TroubleItem.
            return true;
        }

        /// <summary>
        /// Returns the position of the first checked control in IdArray. A null IsChecked counts as
        /// unchecked. An id that resolves to neither a checkable nor a Button ends the scan and
        /// yields 0.
        /// </summary>
        private int GetCheckedIndexFromGroup()
        {
            int index = 0;
            foreach (string id in this.IdArray)
            {
                ITalretecView view = this.Dialog.Find(id, true);
                if (view is ITalretecCheckable checkable)
                {
                    if (checkable.IsChecked != null)
                    {
                        if ((bool)checkable.IsChecked)
                        {
                            return index;
                        }
                    }
                }
                else if (view is global::Talretec.Controls.Widgets.Button button)
                {
                    if (button.IsChecked != null)
                    {
                        if ((bool)button.IsChecked)
                        {
                            return index;
                        }
                    }
                }
                else
                {
                    // 잘못된 아이디를 넘기는 케이스
                    break;
                }

                // The index advances only past controls that were recognised, so it always matches
                // the position in IdArray.
                index += 1;
            }

            return 0;
        }

        /// <summary>
        /// Checks only the control at index. Others are not cleared here, so exclusivity relies on
        /// the controls themselves. Out-of-range indexes, including negatives from the parameter
        /// set, are ignored.
        /// </summary>
        private void SetCheckedIndexToGroup(int index)
        {
            if (index < 0 || index >= this.IdArray.Length)
            {
                return;
            }

            ITalretecView view = this.Dialog.Find(this.IdArray[index], true);
            if (view is ITalretecCheckable checkable)
            {
                checkable.IsChecked = true;
                // Only the ITalretecCheckable branch moves focus to the checked control; the Button
                // branch does not.
                view.Focus();
            }
            else if (view is global::Talretec.Controls.Widgets.Button button)
            {
                button.IsChecked = true;
            }
        }

        /// <summary>
        /// 라디오 라디오 버튼 컨트롤의 Id 배열
        /// </summary>
        private string[] IdArray { get; set; }
    }
}
