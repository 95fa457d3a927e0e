/*
 * Hosts a set of property pages behind a tab control and forwards the dialog's lifecycle events to
 * the page whose tab is selected. Pages are registered with AddPage, and tabs are matched to pages
 * by id. During OnInitControls, tabs without a page are collapsed, the tab to select is chosen and
 * the pages are initialised; after that, tab changes switch the active page. A static map from
 * owner name to page id lets a sheet reopen on the page last used under that owner name, for the
 * life of the process.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using System.Collections.Generic;
using BriraTor;

namespace Hwp.Dlg
{
    public abstract class PropertySheet : DialogPage
    {
        public Tab Tab { protected get; set; }
        private List<PropertyPage> m_Pages = new List<PropertyPage>();
        /// <summary>
        /// Shared by all sheets; maps an owner dialog's name to the id of its last selected page.
        /// </summary>
        private static Dictionary<string, string> s_LastPages = new Dictionary<string, string>();
        private PropertyPage m_CurPage = null;
        private bool m_RememberLastPage = true;
        /// <summary>
        /// Tab index of the remembered page, or -1; set in PreparePages.
        /// </summary>
        private int m_LastPageIndex = -1;

        public PropertySheet()
            : base()
        {
            Tab = null;
        }

        /// <summary>
        /// Collapses tabs whose id has no page and clears the selection if it pointed at one of
        /// them. It then selects the remembered page, else keeps the current selection, else picks
        /// the first tab with a page. Example: tabs A, B, C with pages for B and C only, A selected
        /// and nothing remembered: A collapses, the selection is dropped, and tab 1 (B) is
        /// selected.
        /// </summary>
        private void PreparePages()
        {
            if (Tab == null) return;
            int selectedTabIdx = Tab.SelectedIndex;

            int firstIdx = -1;

            string lastId = m_RememberLastPage ? GetLastPageId() : null;
            for( int i = 0; i < Tab.Children.Count; i++ )
            {
                if( false == IsExistPage( Tab.Children[i].Id ) )
                {
                    Tab.Children[i].Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                    if (selectedTabIdx == i) selectedTabIdx = -1;
                    continue;
                }

                if (firstIdx == -1) firstIdx = i;
                if (lastId != null && lastId == Tab.Children[i].Id)
                    m_LastPageIndex = i;
            }

            if (m_LastPageIndex >= 0)
            {
                Tab.SelectedIndex = m_LastPageIndex;
                return;
            }

            if (selectedTabIdx == -1 && firstIdx >= 0)
                Tab.SelectedIndex = firstIdx;
        }

        /// <summary>
        /// Unless the tab delays measuring, every page other than the selected one is initialised
        /// first. The selected page is initialised last and stored as m_CurPage, so OnTab knows
        /// which page to deactivate. With delayed measuring, other pages are initialised only when
        /// OnTab selects them.
        /// </summary>
        private void InitPages()
        {
            if( Tab == null ) return;

            PropertyPage curPage = GetSelectedPage();

            if( false == Tab.IsDelayMeasure )
                foreach( PropertyPage page in m_Pages )
                    if( page != curPage )
                        page.InitPage();

            if( curPage != null )
            {
                curPage.InitPage();
                m_CurPage = curPage;
            }
        }

        protected override void OnInitControls( ControlEventManager eventManager )
        {
            base.OnInitControls( eventManager );

            // The selection must be settled before InitPages reads it, and the tab handler is
            // attached only afterwards.
            PreparePages();
            InitPages();

            if( Tab != null )
                Tab.Commanding += new System.EventHandler( OnTab );
        }

        protected override bool OnInitFocus()
        {
            PropertyPage page = GetSelectedPage();
            if( page != null )
                if( page.InitFocus() ) return false;

            return base.OnInitFocus();
        }

        protected override bool OnUpdateData( bool saveAndValidate )
        {
            if( false == base.OnUpdateData( saveAndValidate ) ) return false;
            PropertyPage page = GetSelectedPage();
            // Returns false when no page is selected, even if the base update succeeded.
            return page != null && page.UpdateData( saveAndValidate );
        }

        protected override void OnUpdateUI( string tag )
        {
            base.OnUpdateUI( tag );
            PropertyPage page = GetSelectedPage();
            if( page != null ) page.UpdateUI( tag );
        }

        protected override void OnUpdatePreview( string tag )
        {
            base.OnUpdatePreview( tag );
            PropertyPage page = GetSelectedPage();
            if( page != null ) page.UpdatePreview( tag );
        }

        protected override void OnSizeChanged()
        {
            PropertyPage page = GetSelectedPage();
            if( page != null ) page.SizeChanged();
            base.OnSizeChanged();
        }

        protected override bool OnCheckValidateValue()
        {
            PropertyPage page = GetSelectedPage();
            if( page != null ) if( false == page.CheckValidateValue() ) return false;
            return base.OnCheckValidateValue();
        }

        protected override void OnFiniPage()
        {
            // Records the selected page under the owner's name when remembering is on, then
            // finishes every page, whether initialised or not.
            if( m_RememberLastPage )
            {
                PropertyPage page = GetSelectedPage();
                if (page != null)
                    SetLastPageId(page.GetId());
            }

            foreach( PropertyPage page in m_Pages )
                page.FiniPage();

            base.OnFiniPage();
        }

        /// <summary>
        /// Disposes every page and drops the list; the sheet cannot be used afterwards.
        /// </summary>
        protected override void OnDispose()
        {
            foreach( PropertyPage page in m_Pages )
                page.Dispose();
            m_Pages = null;
            m_CurPage = null;
            base.OnDispose();
        }

        /// <summary>
        /// Only the selected page is asked to apply, and a refusal stops the OK. After the base
        /// accepts, each page flagged IsInit is notified that the changes were confirmed.
        /// </summary>
        public override bool OnOk()
        {
            PropertyPage page = GetSelectedPage();
            if( page != null ) if( false == page.OnApply() ) return false;

            if( true == ( base.OnOk() ) )
            {
                foreach( PropertyPage pg in m_Pages )
                    if( pg.IsInit ) pg.OnConfirmed();
                return true;
            }

            return false;
        }

        public override bool OnCancel()
        {
            PropertyPage page = GetSelectedPage();
            if( page != null ) if( false == page.OnCancel() ) return false;
            return base.OnCancel();
        }

        /// <summary>
        /// Deactivates the previous page, then initialises, focuses and activates the new one;
        /// InitPage runs again on every tab switch.
        /// </summary>
        private void OnTab( object sender, System.EventArgs e )
        {
            if( m_CurPage != null )
                m_CurPage.OnKillActive();
            
            m_CurPage = GetSelectedPage();
            m_CurPage.InitPage();
            m_CurPage.InitFocus();
            m_CurPage.OnSetActive();
        }

        /// <summary>
        /// Skips a page whose id is already registered. Each page gets its own event manager,
        /// control group and binder but shares the sheet's disposer, resources, native link, engine
        /// and owner.
        /// </summary>
        public void AddPage( PropertyPage page )
        {
            if( true == IsExistPage( page.GetId() ) ) return;

            ControlEventManager eventManager = ControlEventManager.CreateNew( page );
            page.ControlEventManager = eventManager;
            page.AbstractControlGroup = AbstractControlGroup.CreateNew( eventManager );
            page.ParameterSetBinder = ParameterSetBinder.CreateNew();
            page.Disposer = Disposer;
            page.Resource = Resource;
            page.Native = Native;
            page.Engine = Engine;
            page.Owner = Owner;
            m_Pages.Add( page );
        }

        /// <summary>
        /// The index is checked against the page count and then used as a tab index.
        /// </summary>
        public void SetSelectPageIndex(int index)
        {
            if (index < 0 || index >= m_Pages.Count)
                return;

            Tab.SelectedIndex = index;
        }

        protected PropertyPage GetPage( int index )
        {
            if( index < 0 || index >= m_Pages.Count ) return null;
            return m_Pages[index];
        }

        protected PropertyPage GetPage( string id )
        {
            foreach( PropertyPage page in m_Pages )
                if( page.GetId() == id ) return page;
            return null;
        }
 
        protected PropertyPage GetSelectedPage()
        {
            if( Tab == null || Tab.SelectedTabItem == null ) return null;
            
            return GetPage( Tab.SelectedTabItem.Id );
        }

        private bool IsExistPage( string id )
        {
            foreach( PropertyPage page in m_Pages )
                if( page.GetId() == id ) return true;
            return false;
        }

        /// <summary>
        /// Remove followed by Add replaces any earlier entry for this owner name; a null or empty
        /// id is ignored.
        /// </summary>
        private void SetLastPageId( string pageName )
        {
            if( pageName == null || pageName.Length == 0 ) return;
            
            string dlgName = Owner.GetName();
            s_LastPages.Remove( dlgName );
            s_LastPages.Add( dlgName, pageName );
        }

        private string GetLastPageId()
        {
            string dlgName = Owner.GetName();
            string pageName = null;
           
            if( false == s_LastPages.TryGetValue( dlgName, out pageName ) ) return null;
            return pageName;
        }

        public void SetRememberLastPage(bool b)
        {
            m_RememberLastPage = b;
        }

        /// <summary>
        /// Controls of the current page take precedence over the sheet's own controls that have the
        /// same id.
        /// </summary>
        public override AbstractControl GetAbstractControl( string id )
        {
            if( m_CurPage != null ) if( m_CurPage.AbstractControlGroup.IsExist( id ) )
                    return m_CurPage.AbstractControlGroup.Get( id );
            return base.GetAbstractControl( id );
        }
    }
}
