/*
 * An icon-only combo that lists line styles and maps between list index and style number. Items
 * come either from a data source given to Create or, when none was given, from the
 * IDD_HwpDashStyleEx source filled in by InitializeData, which needs DataSourceManager set first.
 * m_HasNoLine shifts the mapping: with it, index 0 is the first source entry; without it, entry 0
 * of the source is skipped.
 */
using System.Collections.Generic;
using System.Windows;

namespace Hwp.XControl
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Frame;
	
    public sealed class XLineStyleCombo : Combo
    {
        #region Property

        public global::XControl.XControlDialogImpl XControlImpl { get; set; }

        public Talretec.Frame.DataSourceManager DataSourceManager { get; set; }

        #endregion

        #region Field
        private int m_Option = 0;
		private bool m_HasNoLine = false;
		private bool m_UseDataSource = false;
        #endregion

        #region Constructor
        private XLineStyleCombo(Engine engine, DataSource source = null) : base(engine, source) { }

		public static XLineStyleCombo Create(Engine engine, DataSource source = null)
		{
			XLineStyleCombo view = new XLineStyleCombo(engine, source);
			view.Init(source != null);
			return view;
		}

        private void Init(bool bUseDataSource)
        {
            base.Init();
			m_UseDataSource = bUseDataSource;
            m_Option = 0;
			m_HasNoLine = false;

			XControlImpl = null;
            Style = ComboItemStyle.IconOnly;
        }

		public void InitializeData(int option, bool hasNoLine)
		{
            // SOLID_DOUBLESLIM is ignored entirely, so the previous option and no-line flag stay
            // in effect.
            if (option == Native.SOLID_DOUBLESLIM)
				return;

			m_Option = option;
			m_HasNoLine = hasNoLine;

			// With a supplied data source only the mapping flags change and the items are left as
			// they are.
			if (m_UseDataSource == true)
				return;

			Clear();
			DataSource source = DataSourceManager.GetAt("IDD_HwpDashStyleEx");
			int count = source.Count;
			
			////// 선모양에 따라서 LineStyleCombo에 표시될 종류가 다를 수 있음
			if (m_Option == Native.NORMAL)
			{
				count -= 6; //삼중선과 가는선 종류 추가는 이중선이므로
			}
			else if (m_Option == Native.MULTILINE)
			{
				count -= 2; //삼중선과 가는선 종류 추가는 이중선이므로
			}
			else if (m_Option == Native.EXTENDED)
			{
				count = count;//딱히 변경할 건 없다.
			}
			
			// Example: a source of 20 entries with option NORMAL and no no-line entry lists
			// entries 1 to 13. Options other than the three named keep the full count.
			for (int i = m_HasNoLine ? 0 : 1; i < count; i++)
			{
				Data data = source.GetAt(i);
				Add(new ItemData(data.Caption, data.Image));
			}
		}
		
		public int GetCurStyle()		
		{
			if (base.SelectedIndex < 0)
				return -1;

			// The style number is the base constant plus the selected index, and no selection
			// gives -1.
			return (m_HasNoLine == true ? Native.HNCDR_LS_NULL : Native.HNCDR_LS_SOLID) + base.SelectedIndex;
		}

        public int SetCurStyle(int style)
        {
			int selIndex = base.SelectedIndex;
			// The style minus the offset becomes the index, where the offset is 0 with a no-line
			// entry and 1 without. A result below 0 leaves the selection alone, and the previous
			// index is returned either way. Example: without a no-line entry, style 3 selects
			// index 2.
			if (style - ((m_HasNoLine == true) ? 0 : 1) >= 0)
				base.SelectedIndex = style - ((m_HasNoLine == true) ? 0 : 1);
			return selIndex;
        }
		#endregion
	}

}
