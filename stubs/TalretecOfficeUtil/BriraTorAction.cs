// Stand-in for the native action objects of the office utility engine (TalretecOfficeUtil) behind
// BriraTor.TalretecAction: an action keeps its action id, the id of its parameter set and the
// values it last ran with, which it hands out as its defaults. An engine stand-in may register a
// handler that runs an action it created (ActionHandlers) and one that shows the action's own
// dialog (PopupHandlers).
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CTalretecAction
{
    public int m_ActionId;
    public int m_SetId;
    public CTalretecParameterSet* m_pValues;
}

namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        /// <summary>Actions an engine runs itself: the handler gets the action and the set it runs with.</summary>
        public static readonly System.Collections.Generic.Dictionary<IntPtr, Func<IntPtr, IntPtr, bool>> ActionHandlers =
            new System.Collections.Generic.Dictionary<IntPtr, Func<IntPtr, IntPtr, bool>>();

        /// <summary>Dialogs an engine shows itself: the handler gets the action and the set to fill, and answers the dialog's result (1: OK).</summary>
        public static readonly System.Collections.Generic.Dictionary<IntPtr, Func<IntPtr, IntPtr, int>> PopupHandlers =
            new System.Collections.Generic.Dictionary<IntPtr, Func<IntPtr, IntPtr, int>>();

        public static CTalretecAction* ActionCreate(int actionId, int setId)
        {
            CTalretecAction* action = Alloc<CTalretecAction>();
            action->m_ActionId = actionId;
            action->m_SetId = setId;
            action->m_pValues = ParameterSetCreate(setId);
            return action;
        }

        public static void ActionRelease(CTalretecAction* action)
        {
            ActionHandlers.Remove((IntPtr)action);
            PopupHandlers.Remove((IntPtr)action);
            ParameterRelease(action->m_pValues);
            delete(action, (uint)sizeof(CTalretecAction));
        }

        public static int ActionGetSetId(CTalretecAction* action) => action->m_SetId;

        public static bool ActionGetDefault(CTalretecAction* action, CTalretecParameterSet* set)
        {
            if (set != null) ParameterSetMerge(set, action->m_pValues);
            return true;
        }

        /// <summary>The dialog an engine registered for the action; an action without one accepts the values as they are (IDOK).</summary>
        public static int ActionPopupDlg(CTalretecAction* action, CTalretecParameterSet* set) =>
            PopupHandlers.TryGetValue((IntPtr)action, out Func<IntPtr, IntPtr, int> popup) ? popup((IntPtr)action, (IntPtr)set) : 1;

        /// <summary>Keeps the values it ran with; they are the defaults of the next run.</summary>
        public static bool ActionExecute(CTalretecAction* action, CTalretecParameterSet* set)
        {
            if (set != null) ParameterSetMerge(action->m_pValues, set);
            Func<IntPtr, IntPtr, bool> handler;
            if (ActionHandlers.TryGetValue((IntPtr)action, out handler)) return handler((IntPtr)action, (IntPtr)set);
            return true;
        }
    }
}
