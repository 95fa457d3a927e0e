using System;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    /// <summary>
    /// Runs engine actions by id on the active frame, and answers whether an action is enabled and
    /// takes parameters.
    /// </summary>
    public class TalretecActionManager
    {
        static TalretecActionManager s_Instance = null;

        public static TalretecActionManager GetInstance()
        {
            if (s_Instance == null)
                s_Instance = new TalretecActionManager();
            return s_Instance;
        }

        private TalretecActionManager()
        {
        }

        public bool DoAction(int actionId)
        {
            return HwpEngine.DoAction(actionId);
        }

        public bool DoAction(uint actionId)
        {
            return HwpEngine.DoAction((int)actionId);
        }

        public bool IsEnabledAction(int actionId)
        {
            return HwpEngine.IsEnabledAction(actionId);
        }

        /// <summary>
        /// True when the action takes a parameter set.
        /// </summary>
        public unsafe bool HasParam(int actionId)
        {
            return NativeHeap.State<ActionManagerState>(HwpEngine.GetActionManager()).SetIds.ContainsKey(actionId);
        }
    }
}
