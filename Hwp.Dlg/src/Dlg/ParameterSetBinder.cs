namespace Hwp.Dlg
{
    using System.Collections.Generic;
    using global::Talretec.Controls.Widgets;
    using global::Hwp.XControl;

    /// <summary>
    /// 파라미터셋과 컨트롤을 자동으로 구성합니다.
    /// </summary>
    public sealed class ParameterSetBinder : DialogObject
    {
        public ParameterSetBinder(Dialog dialog)
            : base(dialog)
        {
        }

        /// <summary>
        /// 같은 다이얼로그에 대한 새 바인더를 만듭니다.
        /// </summary>
        /// <returns>새 바인더가 반환됩니다.</returns>
        public ParameterSetBinder CreateNew()
        {
            return new ParameterSetBinder(this.Dialog);
        }

        /// <summary>
        /// 컨트롤의 값을 파라미터셋을 갱신합니다.
        /// </summary>
        /// <param name="saveAndValidate">true이면 컨트롤의 값을 파라미터셋에 저장하고, false이면 파라미터셋의 값을 컨트롤에 설정합니다.</param>
        /// <returns>성공하면 true가 반환됩니다.</returns>
        public bool UpdateData(bool saveAndValidate)
        {
            // Only the root binder runs updates. Subset binders return false because their items
            // were registered on the root by AddItem.
            if (this.m_Parent != null)
            {
                return false;
            }

            // Clearing the previous failure first means TroubleItem only ever reflects this run.
            if (this.TroubleItem != null)
            {
                this.TroubleItem = null; // 빌드 시 문제가 생기는 바인딩 아이템을 기록하기 위해 초기화
            }

            // Items run in registration order, and the first failure stops the loop, so later
            // items are neither loaded nor saved.
            foreach (BindItem item in this.m_BindItems)
            {
                if (!item.UpdateData(saveAndValidate))
                {
                    this.TroubleItem = item; // 빌드 시 문제가 생기는 바인딩 아이템을 기록
                    return false;
                }
            }

            return true;
        }

        #region 특정 아이템을 바인딩합니다.

        public void BindCheckable(AbstractControl ctrl, int itemId)
        {
            this.BindCheckable(ctrl.Id, itemId);
        }

        public void BindCheckable(string id, int itemId)
        {
            var item = new CheckableItem();
            item.SetData(id, this.Dialog, itemId, (int)BriraTor.TalretecParameterItemType.Integer);
            this.AddItem(item);
        }

        public void BindSelectable(AbstractControl ctrl, int itemId)
        {
            this.BindSelectable(ctrl.Id, itemId);
        }

        public void BindSelectable(string id, int itemId)
        {
            var item = new SelectableItem();
            item.SetData(id, this.Dialog, itemId, (int)BriraTor.TalretecParameterItemType.Integer);
            this.AddItem(item);
        }

        public void BindRangeable(AbstractControl ctrl, int itemId, int itemType = (int)BriraTor.TalretecParameterItemType.Integer)
        {
            this.BindRangeable(ctrl.Id, itemId, itemType);
        }

        public void BindRangeable(string id, int itemId, int itemType = (int)BriraTor.TalretecParameterItemType.Integer)
        {
            var item = new RangeableItem();
            item.SetData(id, this.Dialog, itemId, itemType);
            this.AddItem(item);
        }

        public void BindGroupButtons(string[] idArray, int itemId)
        {
            var item = new GroupItems();
            item.SetData(idArray, this.Dialog, itemId);
            this.AddItem(item);
        }

        #endregion

        /// <summary>
        /// 갱신에 문제가 생긴 바인딩 아이템입니다. 디버깅용입니다.
        /// </summary>
        public BindItem TroubleItem { get; private set; }

        /// <summary>
        /// 파라미터셋을 읽고 씁니다.
        /// </summary>
        public BriraTor.TalretecParameterSet Set => this.Dialog.Set;

        /// <summary>
        /// 하위 파라미터셋에 바인딩하는 바인더를 반환합니다.
        /// </summary>
        /// <param name="setId">하위 파라미터셋 ID입니다.</param>
        /// <returns>하위 바인더가 반환됩니다.</returns>
        public ParameterSetBinder GetSubsetBinder(int setId)
        {
            // The child shares the dialog and links back to its parent. Its items land on the
            // root, tagged with setId.
            return new ParameterSetBinder(this.Dialog) { m_Parent = this, m_SetId = setId };
        }

        /// <summary>
        /// Walks up to the root, adding each level's set id to the item from the innermost outward.
        /// For example, root→A(3)→B(5) adds 5 and then 3.
        /// </summary>
        private void AddItem(BindItem item)
        {
            ParameterSetBinder binder = this;
            while (binder.m_Parent != null)
            {
                item.AddSubsetId(binder.m_SetId);
                binder = binder.m_Parent;
            }

            binder.m_BindItems.Add(item);
        }

        private ParameterSetBinder m_Parent;
        private int m_SetId;
        private List<BindItem> m_BindItems = new List<BindItem>();
    }
}
