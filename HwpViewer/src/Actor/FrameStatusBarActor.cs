/*
 * Handles commands from the viewer's status bar and its context menu. Most click handlers follow
 * one pattern: bind an HwpAction to the engine action manager singleton, pair it with an
 * HwpActionContext through CreateAction, fill a TalretecParameterSet with GetDefault, overwrite
 * one or two items, then show the engine dialog or call Execute directly, and finally dispose the
 * set, action and context. The zoom handlers work out a zoom type or ratio from the active view or
 * from the engine defaults before they execute the view-zoom action. Every context-menu handler
 * derives from HwpStatusBarCtxActor and only shows or hides one named status-bar item, based on
 * the check state of the menu entry. State shared across handlers is limited to the current
 * HwpViewerFrame from HwpBaseFrameManager and the HwpActionManager singleton.
 */
namespace Hwp.Actor
{
    using Talretec.Controls;
    using static Talretec.Controls.Views.FrameWindow;
    using Talretec.Foundation.Interface;
    using HwpEngineWrapper;
    using BriraTor;
    using Hwp.Actor.Parameter;
    using Talretec.Office.Util;
    using Talretec.Controls.Widgets;
    using Talretec.Base;
    using Talretec.Base.Type;
    using System;

    // 페이지 쪽
    class StatusBarPageInfoActor : HwpFrameActor
    {
        /// <summary>
        /// Opens the engine number dialog on its page-info tab and executes only if the user
        /// confirms with OK.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // The action is created against the manager singleton, and CreateAction then links it
            // to the go-to context; GetDefault, PopupDlg and Execute below all receive that same
            // context.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_GOTO);
            HwpActionManager.GetInstance().CreateAction(action, context);

            // The set holds InsertNumber items. The dialog reads InsertNumber_Code from it to pick
            // its tab, and the same set object is then handed to Execute on OK.
            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            // Stays false when the dialog ends with any result other than Ok, so a cancelled
            // dialog reports the command as not done.
            bool result = false;

            action.GetDefault(context, set);
            // Set after GetDefault so that the code chosen here overrides the engine default.
            set.SetInt(ParameterItemID.InsertNumber_Code, (int)ParameterType.Type_Code, (int)InsertNumberFormatCode.PageInfoPageCodeValue);
            if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
            {
                result = action.Execute(context, set);
            }

            // Disposal runs on both the OK and the cancel paths, in the order set, action,
            // context.
            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }
            // True only when the user pressed OK and the engine's Execute also reported success.
            return result;
        }
    }

    // 줄 번호 및 단 번호
    class StatusBarColumnNoActor : HwpFrameActor
    {
        /// <summary>
        /// Uses the same page-info code as StatusBarPageInfoActor, so both open the same dialog
        /// tab.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Follows the same sequence as StatusBarPageInfoActor line for line. Editing the code
            // value below changes only this status-bar item's tab, not the page-info item's.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_GOTO);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            bool result = false;

            action.GetDefault(context, set);
            // Written after GetDefault, so PageInfoPageCodeValue replaces whatever code the engine
            // defaults held, exactly as in the page-info actor.
            set.SetInt(ParameterItemID.InsertNumber_Code, (int)ParameterType.Type_Code, (int)InsertNumberFormatCode.PageInfoPageCodeValue);
            if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
            {
                result = action.Execute(context, set);
            }

            // Released in the same order as the other dialog actors: set first, then action, then
            // context.
            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }
            // False on cancel; otherwise the value returned by Execute.
            return result;
        }
    }

    // 줄 및 간격 정보
    class StatusBarLineInfoActor : HwpFrameActor
    {
        /// <summary>
        /// Same dialog as the page-info actors, selected by code 3 instead of a named value.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Same go-to context and InsertNumber set as the other number-dialog actors; only the
            // code value written below differs.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_GOTO);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            bool result = false;

            action.GetDefault(context, set);
            // The literal 3 is passed to the engine as it stands, not through an
            // InsertNumberFormatCode member, so a search for the enum names will not find this
            // call.
            set.SetInt(ParameterItemID.InsertNumber_Code, (int)ParameterType.Type_Code, 3);
            if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
            {
                result = action.Execute(context, set);
            }

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }
            // True only after OK and a successful Execute.
            return result;
        }
    }

    //글자 단위
    class StatusBarCharUnitActor : HwpFrameActor
    {
        /// <summary>
        /// Same request as StatusBarLineInfoActor, including code 3.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Builds exactly the same request as StatusBarLineInfoActor, so the two status-bar
            // items open the dialog in the same state.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_GOTO);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            bool result = false;

            action.GetDefault(context, set);
            // Shares the literal 3 with StatusBarLineInfoActor; changing it in one handler leaves
            // the other unchanged.
            set.SetInt(ParameterItemID.InsertNumber_Code, (int)ParameterType.Type_Code, 3);
            if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
            {
                result = action.Execute(context, set);
            }

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }
            // False on cancel; otherwise the engine's Execute result.
            return result;
        }
    }

    // 문자표 정보
    class StatusBarCharacterInfoActor : HwpFrameActor
    {
        /// <summary>
        /// Unlike the number-dialog actors, this checks CreateAction's result; if it is 0, nothing
        /// is shown and false is returned.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            // The context is built from the literal action id 32848 instead of a named HwpAID
            // constant, and the set created below is a CharShape set, not an InsertNumber one.
            HwpActionContext context = new HwpActionContext(32848);

            // The CreateAction result decides whether any parameter set is built or any dialog is
            // shown.
            var created = HwpActionManager.GetInstance().CreateAction(action, context);
            var result = false;
            if (created)
            {
                // The set exists only inside this branch. When creation fails there is nothing to
                // dispose besides the action and context.
                TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.CharShape);
                // Show type is set before GetDefault, so the defaults are read with the char-info
                // view already selected.
                set.SetUInt(ParameterItemID.CharShape_ShowType, 9, (int)CharShapeDlgShowType.CharShapeDlgShowType_CharInfo);
                action.GetDefault(context, set);
                // PopupDlg and Execute reuse the set just filled, so the dialog opens from the
                // defaults read above with the char-info view selected.
                if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
                {
                    result = action.Execute(context, set);
                }

                set.Dispose();
                set = null;
            }

            // The action and context are released on both the created path and the failed path.
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }

            // False when creation failed or the dialog was not confirmed with OK.
            return result;
        }
    }

    // 컨트롤 정보
    class StatusBarControlInfoActor : HwpFrameActor
    {
        /// <summary>
        /// Same dialog flow, opened on the control-info tab.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Same go-to dialog flow as the page-info actors, with its own tab code.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_GOTO);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            bool result = false;

            action.GetDefault(context, set);
            // PageInfoControlCodeValue takes the place of the page code used by the page-info
            // actors; every other step matches them.
            set.SetInt(ParameterItemID.InsertNumber_Code, (int)ParameterType.Type_Code, (int)InsertNumberFormatCode.PageInfoControlCodeValue);
            if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
            {
                result = action.Execute(context, set);
            }

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }
            // True only after OK and a successful Execute.
            return result;
        }
    }

    // 보기 모드
    class StatusBarViewTypeActor : HwpFrameActor
    {
        /// <summary>
        /// Same dialog flow, opened on the view-type tab.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Same go-to dialog flow; only the code value written below selects a different tab.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_GOTO);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.InsertNumber);
            bool result = false;

            action.GetDefault(context, set);
            // PageInfoViewTypeCodeValue is written after GetDefault, so it overwrites the default
            // code like in the other dialog actors.
            set.SetInt(ParameterItemID.InsertNumber_Code, (int)ParameterType.Type_Code, (int)InsertNumberFormatCode.PageInfoViewTypeCodeValue);
            if (action.PopupDlg(context, set) == (int)DlgPopupResult.Ok)
            {
                result = action.Execute(context, set);
            }

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }
            // False on cancel; otherwise the engine's Execute result.
            return result;
        }
    }

    // 삽입/겹쳐쓰기
    class StatusBarOverActor : HwpFrameActor
    {
        /// <summary>
        /// Executes with no parameter set and no dialog; the engine action itself switches between
        /// insert and overwrite.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            // HWPAID_EDIT_TOGGLE_OVERWRITE is run without a parameter set, so no GetDefault or
            // dialog step appears here.
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_EDIT_TOGGLE_OVERWRITE);

            var created = HwpActionManager.GetInstance().CreateAction(action, context);
            var result = false;
            // Execute runs only when CreateAction succeeded; otherwise the result stays false.
            if (created)
            {
                result = action.Execute(context, null);
            }

            // Here the context is disposed before the action, the reverse of the order used by the
            // other actors in this namespace.
            if (context != null)
            {
                context.Dispose();
            }

            action.Dispose();

            // False when creation failed; otherwise whatever Execute reported.
            return result;
        }
    }

    // 변경 내용 추적
    class StatusBarTrackChangeActor : HwpActionImplFrameActor
    {
    }

    // 전체 화면 보기
    class StatusBarFullScreenActor : HwpFrameActor
    {
        /// <summary>
        /// Toggles the current viewer frame's window state; always returns true.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Takes whichever viewer frame the manager currently reports; the engine action
            // manager is not involved in this command.
            var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            // The window itself performs the state change, so there is no engine action, parameter
            // set or dialog to dispose.
            mainFrame.FrameWindow.ToggleWindowState();

            return true;
        }
    }

    // 레이아웃
    class StatusBarLayoutActor : HwpActor
    {
    }

    // 너비에 맞춤-정책
    class StatusBarFitWidthActor : HwpFrameActor
    {
        /// <summary>
        /// Stays within the zoom family in use: custom or constrained zoom maps to
        /// width-with-constraints, anything else to width-with-scrollbar.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // The frame is fetched first because its LayoutManager supplies the active view whose
            // zoom type drives the mapping below.
            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_VIEW_ZOOM);
            HwpActionManager.GetInstance().CreateAction(action, context);

            // GetDefault fills ViewOptions with the engine's current values, so every item except
            // ZoomType goes back to Execute as read.
            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.ViewOptions);
            action.GetDefault(context, set);

            var view = frame.LayoutManager.ActiveView;
            // Read from the active view rather than the engine defaults, so the mapping follows
            // what is on screen.
            var type = view.GetZoomType();
            // For example, a view at M_ZOOM_CUSTOM gives M_ZOOM_PAGE_WIDTH_CONSTRAINTS, one
            // already at M_ZOOM_PAGE_WIDTH_CONSTRAINTS keeps it, and one at M_ZOOM_PAGE_SCROLLBAR
            // gives M_ZOOM_PAGE_WIDTH_SCROLLBAR. Repeated clicks therefore settle on the same
            // type.
            type = (type == (uint)HwpView.HwpViewZoom.M_ZOOM_CUSTOM ||
                type == (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_CONSTRAINTS ||
                type == (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_CONSTRAINTS)
                ? (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_CONSTRAINTS
                : (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_SCROLLBAR;

            // The computed type is tagged as Type_Code and cast to int for SetUInt.
            set.SetUInt(ParameterItemID.ViewOptions_ZoomType, (int)ParameterType.Type_Code, (int)type);

            // No dialog is shown; the zoom is applied at once and the engine's Execute result is
            // returned.
            var result = action.Execute(context, set);

            // Disposal covers the set, the action and then the context, the same resources created
            // above.
            set.Dispose();
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }

            // Reports the engine's result for the zoom change.
            return result;
        }
    }

    // 페이지 맞춤-정책
    class StatusBarFitPageActor : HwpFrameActor
    {
        /// <summary>
        /// Same mapping as fit-width, but targets the page variants: constrained maps to
        /// page-constraints, anything else to page-scrollbar.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Same structure as the fit-width actor; only the two target zoom types differ.
            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_VIEW_ZOOM);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.ViewOptions);
            // Defaults are read first so that only ZoomType differs from the engine's current view
            // options.
            action.GetDefault(context, set);

            var view = frame.LayoutManager.ActiveView;
            var type = view.GetZoomType();
            // For example, M_ZOOM_PAGE_WIDTH_CONSTRAINTS gives M_ZOOM_PAGE_CONSTRAINTS,
            // M_ZOOM_PAGE_CONSTRAINTS is kept, and M_ZOOM_PAGE_WIDTH_SCROLLBAR gives
            // M_ZOOM_PAGE_SCROLLBAR.
            type = (type == (uint)HwpView.HwpViewZoom.M_ZOOM_CUSTOM ||
                type == (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_CONSTRAINTS ||
                type == (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_CONSTRAINTS)
                ? (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_CONSTRAINTS
                : (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_SCROLLBAR;

            // Tagged as Type_Code, as in fit-width, so the engine reads it as a zoom-type code and
            // not as a ratio.
            set.SetUInt(ParameterItemID.ViewOptions_ZoomType, (int)ParameterType.Type_Code, (int)type);

            var result = action.Execute(context, set);

            set.Dispose();
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }

            // Reports the engine's result for the zoom change.
            return result;
        }
    }

    // slider
    class StatusBarSliderActor : HwpFrameActor
    {
        /// <summary>
        /// Applies the slider value as the zoom ratio. A custom or constrained zoom type becomes
        /// custom; any other becomes 0.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Uses the same view-zoom action as the fit actors but changes both the zoom type and
            // the zoom ratio.
            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_VIEW_ZOOM);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.ViewOptions);
            action.GetDefault(context, set);
            // Unlike the fit actors, the current type comes from the engine defaults rather than
            // the view.
            var type = set.GetUInt(ParameterItemID.ViewOptions_ZoomType);
            type = (type == (uint)HwpView.HwpViewZoom.M_ZOOM_CUSTOM
                || type == (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_CONSTRAINTS
                || type == (uint)HwpView.HwpViewZoom.M_ZOOM_PAGE_WIDTH_CONSTRAINTS)
                ? (int)HwpView.HwpViewZoom.M_ZOOM_CUSTOM
                : 0;

            // Written before the ratio, so both items reach Execute together in one set.
            set.SetUInt(ParameterItemID.ViewOptions_ZoomType, (int)ParameterType.Type_Code, type);

            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            // Expects the sender to be a Slider; the value is cut to an integer, so 87.6 becomes
            // 87.
            var slider = args.Sender as Slider;
            set.SetUInt(ParameterItemID.ViewOptions_ZoomRatio, (int)ParameterType.Type_UInt32, (int)slider.Value);

            // Only the zoom type and the ratio differ from the defaults read above.
            var result = action.Execute(context, set);

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }

            // Reports the engine's result for the new ratio.
            return result;
        }
    }

    // 확대
    class StatusBarZoomIncActor : HwpFrameActor
    {
        /// <summary>
        /// Moves to the next multiple of 5 (10 from context menus), even from an exact multiple,
        /// then clamps to 10..500.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            // An invalid active view ends the command before any engine object is created, so
            // nothing needs disposing on this path.
            if (!frame.ActiveView.IsValid())
            {
                return false;
            }

            // Taken from the native HwpView behind the active view; the stepping below uses
            // integer arithmetic on this value.
            var curZoomRatio = frame.ActiveView.GetNative().GetHwpView().GetZoomRatio();
            // Any command type other than Ctx or CtxMenu takes the 5-step branch.
            if (args.CommandType != CommandType.Ctx && args.CommandType != CommandType.CtxMenu)
            {
                // Integer division floors: 103 gives (20+1)*5 = 105, and 105 gives 110.
                curZoomRatio = ((curZoomRatio / 5) + 1) * 5;
            }
            else
            {
                // Context menus step by 10: 103 gives (10+1)*10 = 110.
                curZoomRatio = ((curZoomRatio / 10) + 1) * 10;
            }

            // Clamping after rounding keeps the result in 10..500; for example, 498 rounds to 500.
            curZoomRatio = (int)MathUtil.Max(10, curZoomRatio);
            // Min is applied after Max. For example, 500 steps to (100+1)*5 = 505 and is capped
            // back to 500, so repeated clicks stay at the limit.
            curZoomRatio = (int)MathUtil.Min(500, curZoomRatio);

            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_VIEW_ZOOM);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.ViewOptions);
            action.GetDefault(context, set);
            // Only the ratio is overwritten; ZoomType keeps its engine default, unlike in the
            // slider and fit actors.
            set.SetUInt(ParameterItemID.ViewOptions_ZoomRatio, (int)ParameterType.Type_UInt32, (int)curZoomRatio);

            // No dialog is shown; the new ratio is applied at once.
            var result = action.Execute(context, set);

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }

            // False was already returned for an invalid view; otherwise this is the engine's
            // Execute result.
            return result;
        }
    }

    // 축소
    class StatusBarZoomDecActor : HwpFrameActor
    {
        /// <summary>
        /// Moves to the previous multiple below the floored one (5, or 10 from context menus), then
        /// clamps to 10..500.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Mirrors the zoom-in actor, with the step subtracted instead of added.
            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (!frame.ActiveView.IsValid())
            {
                return false;
            }

            // Read from the native HwpView behind the active view, as in zoom-in.
            var curZoomRatio = frame.ActiveView.GetNative().GetHwpView().GetZoomRatio();
            if (args.CommandType != CommandType.Ctx && args.CommandType != CommandType.CtxMenu)
            {
                // 103 gives (20-1)*5 = 95; 105 gives 100.
                curZoomRatio = ((curZoomRatio / 5) - 1) * 5;
            }
            else
            {
                // 12 gives (1-1)*10 = 0, which the clamp raises to 10.
                curZoomRatio = ((curZoomRatio / 10) - 1) * 10;
            }

            // For example, from 10 the 5-step branch gives (2-1)*5 = 5 and Max lifts it back to
            // 10; from 700 it gives 695, which the Min below lowers to 500.
            curZoomRatio = (int)MathUtil.Max(10, curZoomRatio);
            curZoomRatio = (int)MathUtil.Min(500, curZoomRatio);

            HwpAction action = new HwpAction(HwpActionManager.GetInstance());
            HwpActionContext context = new HwpActionContext(Hwp.Dlg.HwpAID.HWPAID_VIEW_ZOOM);
            HwpActionManager.GetInstance().CreateAction(action, context);

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetID.ViewOptions);
            action.GetDefault(context, set);
            // The clamped value replaces the engine's current ratio; the other view options stay
            // as GetDefault read them.
            set.SetUInt(ParameterItemID.ViewOptions_ZoomRatio, (int)ParameterType.Type_UInt32, (int)curZoomRatio);

            var result = action.Execute(context, set);

            set.Dispose();
            set = null;
            action.Dispose();
            if (context != null)
            {
                context.Dispose();
            }

            // Reports the engine's result for the reduced ratio.
            return result;
        }
    }

    // 자동 문장 첫글자 대문자
    class StatusBarCapslockActor : HwpFrameActor
    {
        /// <summary>
        /// Accepts the command without doing anything.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // No engine action or frame state is touched, yet the command reports success.
            return true;
        }
    }

    /// <summary>
    /// Shared base for status-bar context-menu items, all reporting Normal update priority.
    /// </summary>
    class HwpStatusBarCtxActor : HwpFrameActor
    {
        /// <summary>
        /// Every context-menu actor below inherits this override and so returns
        /// UpdatePriority.Loaded.
        /// </summary>
        protected override UpdatePriority OnGetUpdatePriority()
        {
            return UpdatePriority.Loaded;
        }
    }

    // 쪽 가장 아래 - 상태 표시줄
    // 쪽
    class StatusBarPageInfoCtxActor : HwpStatusBarCtxActor
    {
        /// <summary>
        /// The item is shown when the menu entry was unchecked or indeterminate and hidden when it
        /// was checked. A sender that is not checkable changes nothing, yet true is still returned.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // The as cast yields null for a sender that does not implement ITalretecCheckable,
            // which skips the whole block.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                // Worked values: true gives !(true && true) = false, so the item is hidden; null
                // has HasValue false, which gives true, so the item is shown.
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                // The string must match the status-bar item key; the same pattern repeats below
                // with other keys.
                mainFrame.StatusbarManager.SetVisible("PageInfo", !(isChecked.HasValue && isChecked.Value));
            }
            // The return value does not reflect whether any visibility changed.
            return true;
        }
    }

    // 줄 번호 및 단 번호
    class StatusBarColumnNoCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Same check-state rule as the page-info context actor, applied to the "ColumnNo"
            // item.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                // An indeterminate entry (IsChecked null) shows the item, just like an unchecked
                // one.
                mainFrame.StatusbarManager.SetVisible("ColumnNo", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 줄 및 간격 정보
    class StatusBarLineInfoCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "LineInfo" item with the same checked-means-hide rule.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                // Only visibility changes; the line-info dialog is opened by
                // StatusBarLineInfoActor, not here.
                mainFrame.StatusbarManager.SetVisible("LineInfo", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 글자 단위
    class StatusBarCharUnitCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "CharUnit" item; a sender that is not checkable leaves it as it is.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("CharUnit", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 문자표 정보
    class StatusBarCharacterInfoCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "CharacterInfo" item; the char-info dialog belongs to
            // StatusBarCharacterInfoActor.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                // Checked hides the item; unchecked or null shows it.
                mainFrame.StatusbarManager.SetVisible("CharacterInfo", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 컨트롤 정보
    class StatusBarControlInfoCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "ControlInfo" item with the shared visibility rule.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("ControlInfo", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 보기 모드
    class StatusBarViewTypeCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "ViewType" item; no view setting is changed.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("ViewType", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 삽입/겹쳐쓰기
    class StatusBarOverCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // A non-checkable sender leaves the "Over" indicator as it is and still returns true.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                // Only hides or shows the indicator; insert/overwrite mode is toggled by
                // StatusBarOverActor.
                mainFrame.StatusbarManager.SetVisible("Over", !(isChecked.HasValue && isChecked.Value));
            }

            return true;
        }
    }

    // 자동 문장 첫 글자 대문자
    class StatusBarCapslockCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "Caps" item; StatusBarCapslockActor, which only returns true, is
            // separate from this.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                // Checked hides "Caps"; unchecked or indeterminate shows it.
                mainFrame.StatusbarManager.SetVisible("Caps", !(isChecked.HasValue && isChecked.Value));
            }

            return true;
        }
    }

    // 변경 내용 추적
    class StatusBarTrackChangeCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Hides or shows the "TrackChange" item only; track-changes state itself is not
            // touched here.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("TrackChange", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 빠르기 보기
    class StatusBarTypingSpeedCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "TypingSpeed" item with the same checked-means-hide rule.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("TypingSpeed", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 매크로 녹화 일시 정지
    class StatusBarMacroPauseCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Only the "MacroPause" item's visibility changes; nothing here acts on a recording.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("MacroPause", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 매크로 녹화 중지
    class StatusBarMacroStopCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Only the "MacroStop" item's visibility changes; nothing here acts on a recording.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("MacroStop", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 보기 모드
    class StatusBarViewModeCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "ViewMode" item, a different key from the "ViewType" item handled
            // above.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("ViewMode", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 폭 조절하기
    class StatusBarZoomSliderCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Hiding the "ZoomSlider" item leaves the current zoom ratio as it is.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("ZoomSlider", !(isChecked.HasValue && isChecked.Value));
            }
            return true;
        }
    }

    // 확대/축소
    class StatusBarZoomInfoCtxActor : HwpStatusBarCtxActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Controls the "ZoomInfo" item with the shared rule: checked hides it, unchecked or
            // null shows it.
            var checkable = args.Sender as ITalretecCheckable;
            if (checkable != null)
            {
                var isChecked = checkable.IsChecked;
                var mainFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
                mainFrame.StatusbarManager.SetVisible("ZoomInfo", !(isChecked.HasValue && isChecked.Value));
            }

            // Returns true whether or not the sender was checkable.
            return true;
        }
    }
}
