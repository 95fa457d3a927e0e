using System.Collections.Generic;

using BriraTor;
using Talretec.Controls.Views;

using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    /// <summary>
    /// One binding of a control to an item of the dialog's parameter set, or of a subset of it:
    /// loads the item into the control and saves the control's value back.
    /// </summary>
    public abstract class BindItem
    {
        private readonly List<int> m_SubsetIds = new List<int>();

        /// <summary>
        /// The control's id (null when the item binds several controls).
        /// </summary>
        public string Id { get; private set; }

        public Dialog Dialog { get; private set; }

        /// <summary>
        /// The parameter set item the control is bound to.
        /// </summary>
        public int ItemId { get; private set; }

        /// <summary>
        /// The item's type as the parameter set stores it.
        /// </summary>
        public int ItemType { get; private set; }

        public void SetData(string id, Dialog dialog, int itemId, int itemType)
        {
            Id = id;
            Dialog = dialog;
            ItemId = itemId;
            ItemType = itemType;
        }

        /// <summary>
        /// The subset holding the item; ids are added from the innermost subset outward.
        /// </summary>
        public void AddSubsetId(int setId)
        {
            m_SubsetIds.Insert(0, setId);
        }

        /// <summary>
        /// The set the item lives in: the dialog's set, or the subset the binder was made for.
        /// A missing subset is added empty, so that saving fills it.
        /// </summary>
        protected TalretecParameterSet Set
        {
            get
            {
                TalretecParameterSet set = Dialog.Set;
                foreach (int setId in m_SubsetIds)
                {
                    TalretecParameterSet sub = set.GetItemSet(setId);
                    if (sub == null)
                    {
                        using (TalretecParameterSet created = new TalretecParameterSet(setId))
                        {
                            set.SetItemSet(setId, created);
                        }
                        sub = set.GetItemSet(setId);
                    }
                    set = sub;
                }
                return set;
            }
        }

        public virtual bool UpdateData(bool saveAndValidate)
        {
            View view = Dialog.Find(Id, true) as View;
            if (view == null)
                return false;
            return OnUpdateData(view, saveAndValidate);
        }

        protected abstract bool OnUpdateData(View view, bool saveAndValidate);
    }
}
