using System;

namespace HwpEngineWrapper
{
    /// <summary>
    /// The AI edit button shown beside the selection of the active view: whether it exists, is
    /// hidden, and whether the view it sits on has been created.
    /// </summary>
    public class HwpAIEditViewButtonManagerCli
    {
        static HwpAIEditViewButtonManagerCli s_Instance = null;

        public static HwpAIEditViewButtonManagerCli Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new HwpAIEditViewButtonManagerCli();
                return s_Instance;
            }
        }

        bool m_Created;
        bool m_IsHide = true;
        bool m_ViewCreated;
        bool m_ViewReleased;
        IntPtr m_View;

        private HwpAIEditViewButtonManagerCli()
        {
        }

        /// <summary>
        /// Creates the button on the active view; it starts hidden until a selection shows it.
        /// </summary>
        public void CreateButton()
        {
            m_View = HwpEngineSiteCli.GetInstance().GetActiveFrameWindowHandle();
            m_Created = m_View != IntPtr.Zero;
            m_IsHide = true;
        }

        public void RemoveButton()
        {
            m_Created = false;
            m_View = IntPtr.Zero;
            m_IsHide = true;
        }

        /// <summary>
        /// Moves the button to the active view when the view changed.
        /// </summary>
        public void UpdatePosition()
        {
            if (m_Created)
                m_View = HwpEngineSiteCli.GetInstance().GetActiveFrameWindowHandle();
        }

        /// <summary>
        /// Hides the button when the active view has no selected text.
        /// </summary>
        public void SetIsHideForSelectionCheck()
        {
            HwpViewProxy view = HwpEngineSiteCli.GetInstance().GetActiveView();
            HwpMarker marker = view == null ? null : view.GetMarker();
            m_IsHide = marker == null || string.IsNullOrEmpty(marker.GetSelectedText());
        }

        public bool GetIsHide()
        {
            return !m_Created || m_IsHide;
        }

        public void SetIsHide(bool isHide)
        {
            m_IsHide = isHide;
        }

        public bool GetHwpViewReleasedFlag()
        {
            return m_ViewReleased;
        }

        public void SetHwpViewReleasedFlag(bool flag)
        {
            m_ViewReleased = flag;
        }

        public bool GetHwpViewCreatedFlag()
        {
            return m_ViewCreated;
        }

        public void SetHwpViewCreatedFlag(bool flag)
        {
            m_ViewCreated = flag;
        }
    }
}
