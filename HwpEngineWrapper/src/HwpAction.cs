using System;
using BriraTor;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    /// <summary>
    /// CHwpAction의 Wrapping Class: one engine action, made by HwpActionManager.CreateAction,
    /// run with its arguments in a parameter set.
    /// </summary>
    public class HwpAction : IDisposable
    {
        /// <summary>
        /// Engine action ids the app names.
        /// </summary>
        public static class HwpActionId
        {
            public const int TALRETEC_kSplitMemoSetCmd = 35140;
            public const int TALRETEC_kSplitMemoCancleCmd = 35141;
        }

        public static class HwpActions
        {
            public const int TALRETEC_kAutoMarginChange = 34600;
        }

        /// <summary>
        /// The print option parameter set and its items.
        /// </summary>
        public static class HwpPrmSetPrintOption
        {
            public const int TalretecParameterSetId = 0x8031;
            public const int PrintType = 1;
            public const int MarginOption = 2;
            public const int TwoPageTypeOption = 3;
            public const int ViewOption = 4;
        }

        HwpActionManager m_Manager;
        unsafe CHwpAction* m_Native;

        public HwpAction(HwpActionManager manager)
        {
            m_Manager = manager;
        }

        internal unsafe bool Attach(CHwpAction* native)
        {
            m_Native = native;
            return native != null;
        }

        public unsafe int GetSetId()
        {
            ActionState state = NativeHeap.State<ActionState>(m_Native);
            return state == null ? 0 : state.SetId;
        }

        /// <summary>
        /// Makes the arguments of the action for context: a parameter set of the action's set id.
        /// </summary>
        public TalretecParameterSet CreateArgument(HwpActionContext context)
        {
            return new TalretecParameterSet(GetSetId());
        }

        /// <summary>
        /// Fills set (of the action's set id) with the values the action holds.
        /// </summary>
        public unsafe bool GetDefault(HwpActionContext context, TalretecParameterSet set)
        {
            if (m_Native == null || set == null || set.GetSetID() != GetSetId())
                return false;
            return HwpEngine.ActionGetDefault(NativeHeap.State<ActionState>(m_Native).ActionId, set.GetNative());
        }

        public unsafe bool Execute(HwpActionContext context, TalretecParameterSet set)
        {
            if (m_Native == null)
                return false;
            return HwpEngine.ActionExecute(m_Native, context == null ? null : context.GetNative(), set == null ? null : set.GetNative());
        }

        /// <summary>
        /// Shows the engine's dialog of the action; 1 (IDOK) when accepted.
        /// </summary>
        public unsafe int PopupDlg(HwpActionContext context, TalretecParameterSet set)
        {
            if (m_Native == null)
                return 0;
            return HwpEngine.ActionPopupDlg(m_Native, context == null ? null : context.GetNative(), set == null ? null : set.GetNative());
        }

        ~HwpAction()
        {
            Dispose(false);
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_Native != null)
                NativeHeap.Delete(m_Native);
            m_Native = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
