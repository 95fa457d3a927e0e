using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HclAppModule;

namespace Hcl.Updater.Addon
{
    /// <summary>
    /// The frame side of widgets that an add-on module placed in the UI: such a widget carries a
    /// WidgetAutomationInfo naming its add-on action, takes its image from the engine's add-on
    /// action manager and its state from the current frame.
    /// </summary>
    static class FrameAutomationUtil
    {
        /// <summary>
        /// Only widgets of add-on actions are updated here.
        /// </summary>
        public static bool IsUpdateWiget(Widget widget)
        {
            return widget != null && widget.AutomationInfo is WidgetAutomationInfo;
        }

        /// <summary>
        /// Shows the engine's bitmap of the action at the widget's icon size (16 for small and
        /// submenu buttons, else 32); the widget keeps its image when the engine has none.
        /// </summary>
        public static void SetImage(Widget widget, int actionId)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            uint size = button.IsSmallImage || button.ContainerType == Talretec.Controls.ContainerType.Submenu ? 16u : 32u;
            IntPtr bitmap = HclAddonActionManagerProxy.GetImage(actionId, size);
            if (bitmap == IntPtr.Zero)
            {
                return;
            }

            button.Image = Talretec.Controls.Image.CreateFromHBitmap(button.Engine, bitmap);
        }

        /// <summary>
        /// Enables the widget when the current frame can run the action and checks a checkable one
        /// when the action is on.
        /// </summary>
        public static void UpdateUI(Widget widget, int actionId)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (widget == null || frame == null)
            {
                return;
            }

            widget.IsEnabled = frame.IsEnabledAction(actionId);

            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
            {
                checkable.IsChecked = frame.IsCheckedAction(actionId);
            }
        }
    }
}
