/*
 * Decides for each widget whether its command should be enabled, then applies the enabled state,
 * visibility and content refresh through virtual hooks that subclasses override. Update reads the
 * widget's HslCommand, if it has one, filters on the update flag and asks IsEnabled. IsEnabled
 * runs, in order, a layout check against the current frame, a DRM check, the OnIsEnabled hook and
 * the command's own IsEnabled. ActionId is instance state that Update sets, and OnIsDRMEnabled
 * reads it during that same call.
 */
using System;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Util;


using Hsl.Define;
using Hsl.Util;
using Microsoft.Win32;

namespace Hsl.Updater
{
    class HslUpdater : IUpdater
    {
        /// <summary>
        /// Updated at each Update call and read by OnIsDRMEnabled: a value above zero selects the
        /// numeric action check, otherwise the command name is used.
        /// </summary>
        protected int ActionId { get; private set; }

        public virtual void Update(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslCommand cmd = null;
            ActionId = 0;
            // A widget whose CommandRef is not an HslCommand skips the flag filter and is
            // evaluated with a null command.
            if (widget.CommandRef is HslCommand) 
            {
                cmd = widget.CommandRef as HslCommand;
                // ActionId is stored before the flag test, so it holds the latest HslCommand even
                // when the update is skipped. A widget without an HslCommand resets it to zero.
                ActionId = cmd.ActionId;
                if (!IsUpdaterRun(flag, cmd.UpdateFlag))
                    return;
            }

            if (IsEnabled(cmd) == false)
            {
                widget.IsEnabled = false;
                // Visibility and deselection run on the disabled path too, so a disabled list
                // widget also loses its selection.
                OnVisible(widget);
                UnselectWidget(widget);
                if (IsDisableUpdate() == true)
                    OnUpdate(widget, flag);
            }
            else
            {
                widget.IsEnabled = true;
                OnVisible(widget);
                OnUpdate(widget, flag);
            }
        }

        protected virtual Boolean OnIsEnabled() { return true; }
        protected virtual void OnVisible(Widget widget) { }
        protected virtual void OnUpdate(Widget widget, int flag) { }
        protected virtual Boolean IsDisableUpdate() { return false; }
        protected virtual Boolean OnIsCheckLayout() { return true; }
        /// <summary>
        /// With no current frame this returns false, so under the default hook every widget is
        /// disabled until a frame exists.
        /// </summary>
        protected virtual Boolean OnIsDRMEnabled(string drmCommandName)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            
            if (ActionId > 0)
                return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionEnable(ActionId, frame.FrameWindow.GetWindowHandle(true));
            else
                return HslAppModule.HslDRMManagerProxy.GetInstance().CheckActionEnable(drmCommandName, frame.FrameWindow.GetWindowHandle(true));
        }

        protected virtual String GetDRMCommandName()
        {
            return string.Empty;
        }

        /// <summary>
        /// The checks stop at the first failure. With a null command, only OnIsCheckLayout decides
        /// the layout check, the DRM name comes from GetDRMCommandName, and the final step returns
        /// true.
        /// </summary>
        Boolean IsEnabled(HslCommand command)
        {
            Boolean layoutCheck = OnIsCheckLayout();
            if (layoutCheck)
            {
                if (command != null)
                    layoutCheck = command.IsCheckLayout;
                if (layoutCheck && IsNullLayout()) return false;
            }

            string drmCommandName = GetDRMCommandName();
            if (command != null)
                drmCommandName = command.Name;
            if (OnIsDRMEnabled(drmCommandName) == false)
                return false;

            if (OnIsEnabled() == false)
                return false;

            return command == null ? true : command.IsEnabled;
        }

        /// <summary>
        /// Any missing stage counts as "no layout": no frame, a frame not yet loaded, no layout
        /// manager, or the null layout type.
        /// </summary>
        Boolean IsNullLayout()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return true;
            if (!frame.IsLoaded) return true;
            if (frame.LayoutManager == null) return true;
            if (frame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutNull) return true;
            return false;
        }

        void UnselectWidget(Widget widget)
        {
            if (widget == null) return;

            // Only List widgets are cleared here; an index of -1 removes the selection, and other
            // widget types are left as they are.
            if (widget is List)
            {
                (widget as List).SelectedIndex = -1;
            }
        }

        /// <summary>
        /// When the flag equals HslUpdaterFlag.All, every updater runs whatever its command's
        /// UpdateFlag is. Otherwise HslUpdaterFlag.IsContain must find checkFlag within flag.
        /// </summary>
        Boolean IsUpdaterRun(int flag, int checkFlag)
        {
            if (HslUpdaterFlag.IsEqual(flag, HslUpdaterFlag.All))
                return true;

            if (HslUpdaterFlag.IsContain(flag, checkFlag))
                return true;

            return false;
        }
    }
}     
