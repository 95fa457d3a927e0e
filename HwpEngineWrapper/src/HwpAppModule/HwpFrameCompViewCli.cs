using System;

namespace HwpAppModule
{
    /// <summary>
    /// A view of the document compare (left, right or merged document): an app view created with
    /// its pane type.
    /// </summary>
    public class HwpFrameCompViewCli : HwpAppViewProxy
    {
        int m_Type;

        public HwpFrameCompViewCli(HwpAppDocProxy doc) : base(doc)
        {
        }

        public IntPtr Create(HwpFrameProxy frame, IntPtr parent, int type)
        {
            m_Type = type;
            return Create(frame, parent);
        }

        public int GetPaneType()
        {
            return m_Type;
        }

        public bool ChangeMemoListView(HwpFrameCompViewCli newView)
        {
            return base.ChangeMemoListView(newView);
        }
    }
}
