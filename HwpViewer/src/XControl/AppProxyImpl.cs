/*
 * Answers calls from the control layer: it stores an agent, handles one named invoke method by
 * selecting a toolbox tab in the current viewer frame, and matches window handles against the
 * frame manager's frames.
 */
using System;
using Talretec.Controls;

namespace Hwp.XControl
{

    internal class AppProxyImpl : AppProxy
    {
        Agent m_Agent;

        public override void SetAgent(Agent agent)
        {
            m_Agent = agent;
        }

        public override void Dispose()
        {
            m_Agent = null;
        }

        /// <summary>
        /// Only "SelectToolBoxTab" is recognized. It writes 1 or 0 into result and returns true;
        /// any other name returns false and leaves result untouched.
        /// </summary>
        public override bool Invoke(string method, ref BriraTor.TalretecParameterSet args,
            ref BriraTor.TalretecParameterSet result)
        {
            if (method == "SelectToolBoxTab")
            {
                int objType = args.GetInt((int)ServiceApi.SelectToolboxArg.ToolBoxServiceFocusType);
                bool bSucceeded = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.SelectToolBoxTab(objType);
                result.SetInt((int)Service.HwpResultParam.bSucceeded, (int)BriraTor.TalretecParameterItemType.Integer, bSucceeded ? 1 : 0);
                return true;
            }

            return false;
        }

        public override bool IsFrameHandle(IntPtr handle)
        {
            // Checks each frame's GetWindowHandle(true) in turn and stops at the first match.
            foreach (var iter in HwpApp.FrameManager.GetFrames())
            {
                if (iter.Value.GetWindowHandle(true) == handle)
                {
                    return true;
                }
            }
            return false;
        }

        public override IntPtr GetCurrentFrameHandle()
        {
            return HwpApp.FrameManager.CurrentFrame.GetWindowHandle(true);
        }
    }
}
