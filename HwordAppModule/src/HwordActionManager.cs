using BriraTor;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// Creates the engine's actions by id for a marker, view and document, and answers whether an
    /// action exists, takes parameters, and is enabled or checked.
    /// </summary>
    public class HwordActionManager
    {
        private static HwordActionManager s_Instance;

        public static HwordActionManager GetInstance()
        {
            if (s_Instance == null)
                s_Instance = new HwordActionManager();
            return s_Instance;
        }

        /// <summary>
        /// Engine action ids are positive.
        /// </summary>
        public bool IsExitsAction(int actionId)
        {
            return actionId > 0;
        }

        /// <summary>
        /// Each engine action takes the parameter set with its own id.
        /// </summary>
        public bool HasParam(int actionId)
        {
            return IsExitsAction(actionId);
        }

        /// <summary>
        /// An action runs on a document: without one it is disabled.
        /// </summary>
        public bool IsEnabledAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, int actionId)
        {
            return IsExitsAction(actionId) && doc != null;
        }

        /// <summary>
        /// Whether the action is enabled, and whether the engine shows it checked on the marker,
        /// view and document (a toggle that is on).
        /// </summary>
        public unsafe bool UpdateAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, int actionId, out bool isEnable, out bool isCheck)
        {
            isEnable = IsEnabledAction(marker, view, doc, actionId);
            isCheck = IsExitsAction(actionId) && HwordEngineApi.ActionIsChecked(marker == null ? null : marker.GetNativeMarker(),
                view == null ? null : view.GetNativeAppView(), doc == null ? null : doc.GetNativeDoc(), actionId);
            return IsExitsAction(actionId);
        }

        /// <summary>
        /// The engine's flags of an action (ui: how it updates, uiEx: when it is enabled), which the
        /// app ORs into its own command flags.
        /// </summary>
        public void GetActionFlag(int actionId, out uint ui, out uint uiEx)
        {
            HwordEngineApi.ActionGetFlags(actionId, out ui, out uiEx);
        }

        /// <summary>
        /// Runs an action that takes no parameters; a disabled or unknown action does not run.
        /// </summary>
        public bool ExecuteAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, uint actionId)
        {
            if (!IsEnabledAction(marker, view, doc, (int)actionId))
                return false;

            TalretecAction action = CreateAction(marker, view, doc, actionId);
            if (action == null)
                return false;

            bool result = action.Execute(null);
            action.Dispose();
            return result;
        }

        /// <summary>
        /// A new engine action for actionId on the marker, view and document, whose parameter set has
        /// the same id; null for an unknown id.
        /// </summary>
        public unsafe TalretecAction CreateAction(HwordMarkerProxy marker, HwordViewProxy view, HwordDocProxy doc, uint actionId)
        {
            if (!IsExitsAction((int)actionId))
                return null;
            return new TalretecAction(HwordEngineApi.ActionCreate(marker == null ? null : marker.GetNativeMarker(),
                view == null ? null : view.GetNativeAppView(), doc == null ? null : doc.GetNativeDoc(), (int)actionId));
        }
    }
}
