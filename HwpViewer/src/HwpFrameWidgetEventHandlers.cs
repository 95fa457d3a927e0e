/*
 * Static event handlers that frame widgets call. Each checks the sender's type and passes the work
 * to the engine helper, the app proxy or the context menu manager. The combo handlers take the
 * action ID from the combo's HwpCommand and pass it, with the current frame's proxy, to
 * HwpFrameWidgetEventHandleHelper. The clipboard handlers register and unregister the widget as a
 * clipboard site, as a pair. The context menu handlers open a menu anchored to the sender or, when
 * the event carries ViewEventArgs, to the first added data item.
 */
using System;
using System.Collections.Generic;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using HwpAppModule;
using HwpEngineWrapper;

using Hwp.Updater;

namespace Hwp
{
	public class HwpFrameWidgetEventHandlers
	{
		/// <summary>
		/// Returns the current viewer frame as an HwpFrame. The combo handlers read FrameProxy on
		/// the result directly, so they need a current frame.
		/// </summary>
		private static HwpFrame HwpFrame()
		{
			HwpViewerFrame hwpVFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			HwpFrame activeFrame = hwpVFrame;
            return activeFrame;
		}

        public static void DropDownOpened(object sender,EventArgs e)
        {
            // A sender that is not a Combo, or a combo without an HwpCommand, is ignored.
            Combo combo = sender as Combo;
            if (combo == null)
                return;
            HwpCommand cmdRef = combo.CommandRef as HwpCommand;
            if (cmdRef == null)
                return;
            // The action ID tells the engine helper which command's list to fill.
            HwpAppModule.HwpFrameWidgetEventHandleHelper.OnDropDownFrameCombo(HwpFrame().FrameProxy,combo,cmdRef.ActionId);
        }

        public static void ComboBoxSelChange(object sender, EventArgs eventArgs)
        {
            Combo combo = sender as Combo;
            if (combo == null)
                return;
			HwpCommand cmdRef = combo.CommandRef as HwpCommand;
			if (cmdRef == null)
				return;
            HwpAppModule.HwpFrameWidgetEventHandleHelper.
                OnComboBoxSelChange(HwpFrame().FrameProxy, combo, cmdRef.ActionId);
        }

        /// <summary>
        /// The font list is refilled each time it drops down.
        /// </summary>
        public static void fontNameCombo_DropDownOpened(object sender, EventArgs eventArgs)
        {
            // Any widget sender is accepted, and the full update flag refills every part of it,
            // not only the list.
            Widget widget = sender as Widget;
            if (widget != null)
                widget.Update(UpdateFlag.All);
        }

        /// <summary>
        /// The office clipboard list came on the screen: the engine fills it as a clipboard site.
        /// </summary>
        public static void clipboard_Initialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (clipboard != null)
                HwpAppProxy.GetInstance().RegisterClipboardSite(clipboard);
        }

        /// <summary>
        /// Mirrors clipboard_Initialized, so a site registered there is removed when the widget
        /// goes away.
        /// </summary>
        public static void clipboard_Uninitialized(object sender, EventArgs eventArgs)
        {
            Talretec.Office.Controls.Widgets.Clipboard clipboard = sender as Talretec.Office.Controls.Widgets.Clipboard;
            if (clipboard != null)
                HwpAppProxy.GetInstance().UnregisterClipboardSite(clipboard);
        }

        #region 상황별 메뉴 표시

        /// <summary>
        /// With ViewEventArgs the second anchor is AddedDatas[0] cast to Widget, which is null if
        /// that item is not a widget. Without them, the sender is used for both anchors.
        /// </summary>
        public static void InsertShapeList_ExecuteContextMenu(object sender, EventArgs eventArgs)
		{
			Widget target = sender as Widget;
            ViewEventArgs eventArg = eventArgs as ViewEventArgs;
			if (eventArg != null)
            {
                HwpApp.ContextMenuManager.Open("IDR_MENU_INSERTSHAPE", target, eventArg.AddedDatas[0] as Widget, false);
			}
			else
            {
                HwpApp.ContextMenuManager.Open("IDR_MENU_INSERTSHAPE", target, target, false);
			}
		}

        public static void FormatStyleList_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            // The style list is either found inside a ToolBoxGallery under "IDC_FormatStyle" or is
            // the sender itself.
            List list = null;
            Widget target = sender as Widget;

            if (sender is ToolBoxGallery)
            {
                View tempTarget = (sender as ToolBoxGallery).Find("IDC_FormatStyle", false) as View;
                list = tempTarget as List;
            }
            else
            {
                list = sender as List;
            }

            // Clearing the character style is enabled only when ApplyStyle(true, -1) returns 1 and
            // the list's executed index equals the marker's current style, both above 0. Example:
            // ExecuteIndex 3 with style 3 enables it; index 0 never does.
            bool enable = false;

            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame != null)
            {
                HwpEngineWrapper.HwpMarker marker = frame.ActiveView.GetNative().GetMarker();
                int applyResult = marker.ApplyStyle(true, -1);
                if (applyResult == 1)
                {
                    if (list.ExecuteIndex > 0)
                    {
                        int styleIndex = marker.GetStyle();

                        if (styleIndex > 0)
                        {
                            if (list.ExecuteIndex == styleIndex)
                                enable = true;
                        }
                    }
                }
            }

            // The menu is loaded and its items are set before Open, so the item states are in
            // place when it appears.
            ContextMenu contextMenu = HwpApp.ContextMenuManager.Load("IDR_STYLE_CTRL_MENU",false);

            contextMenu.EnableCommandItem("StyleClearCharStyle", enable);
            // Delete is offered only for index 1 and above; the entry at index 0 can never be
            // deleted from this menu.
            contextMenu.EnableCommandItem("StyleWSDeleteContext", (list.ExecuteIndex >= 1));


            ViewEventArgs eventArg = eventArgs as ViewEventArgs;
            if (eventArg != null)
            {
                HwpApp.ContextMenuManager.Open(contextMenu, target, eventArg.AddedDatas[0] as Widget);
            }
            else
            {
                HwpApp.ContextMenuManager.Open(contextMenu, target, target);
            }
        }
        #endregion 상황별 메뉴 표시

	}
}
