using System;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpActionManager의 Wrapping Class: makes the engine action of an action context.
    /// </summary>
    public class HwpActionManager
    {
        static HwpActionManager s_Instance = null;

        public static HwpActionManager GetInstance()
        {
            if (s_Instance == null)
                s_Instance = new HwpActionManager();
            return s_Instance;
        }

        unsafe CHwpActionManager* m_Native;

        private unsafe HwpActionManager()
        {
            m_Native = HwpEngine.GetActionManager();
        }

        /// <summary>
        /// The id of an engine action by its name; 0 for a name the engine does not know.
        /// </summary>
        public int ActionIDFromName(string name)
        {
            return HwpEngine.ActionIdFromName(name);
        }

        /// <summary>
        /// Binds action to the engine action of actionId (in the active view).
        /// </summary>
        public bool FindAction(HwpAction action, int actionId)
        {
            if (action == null)
                return false;
            using (HwpActionContext context = new HwpActionContext(actionId))
                return CreateAction(action, context);
        }

        /// <summary>
        /// Binds action to the engine action of context's id; false when the engine has none.
        /// </summary>
        public unsafe bool CreateAction(HwpAction action, HwpActionContext context)
        {
            if (action == null || context == null)
                return false;
            return action.Attach(HwpEngine.CreateAction(m_Native, context.GetNative()));
        }
    }
}
