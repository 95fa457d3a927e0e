namespace EqAppModule
{
    /// <summary>
    /// The native frame site handed to the engine; each call goes on to the managed frame site.
    /// </summary>
    internal sealed class EqFrameSiteProxy : IEqFrameSite
    {
        /// <summary>
        /// The managed frame site
        /// </summary>
        IEqFrameSiteCli m_Site;

        public EqFrameSiteProxy(IEqFrameSiteCli site)
        {
            this.m_Site = site;
        }

        public override void OnChangedScriptZoom()
        {
            if (m_Site != null)
                m_Site.OnChangedScriptZoom();
        }

        public override void OnChangedEditMode()
        {
            if (m_Site != null)
                m_Site.OnChangedEditMode();
        }

        public override void SetFocus2ScriptCombo()
        {
            if (m_Site != null)
                m_Site.SetFocus2ScriptCombo();
        }

        /// <summary>
        /// Without a frame site the engine sees autocomplete as off.
        /// </summary>
        public override bool IsCheckedAutoComplete()
        {
            return m_Site != null && m_Site.IsCheckedAutoComplete();
        }

        public override void ExitFrame()
        {
            if (m_Site != null)
                m_Site.ExitFrame();
        }
    }
}
