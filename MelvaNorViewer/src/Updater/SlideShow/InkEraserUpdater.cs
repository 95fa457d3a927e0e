/*
 * Menu updater for the eraser cursor that enables its item only when the current frame's show
 * marker reports ink that can be erased.
 */
using System.Windows;

using HD = Hsl.Define.HslDef;

using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using HslAppModule;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 잉크 지우개 사용가능여부를 알려주는 클래스
    /// </summary>
    internal class InkEraserUpdater : CursorBaseUpdater
    {
        public InkEraserUpdater()
        {
            this.CursorType = HD.HslSlideShowCursorType.CursorEraser;
        }
        
        protected override void OnUpdate(Widget widget, int flag)
        {
            MenuItemBase menuItem = widget as MenuItemBase;
            if (menuItem == null)
                return;

            // Disabled first, so every early return (no frame or no marker) leaves the item
            // disabled.
            menuItem.IsEnabled = false;

            HslFrame frameUI = HslApp.Instance.Current;
            if (frameUI == null)
                return;

            HslShowMarker marker = frameUI.GetShowMarker();
            if (marker == null)
                return;

            bool bEnabled = marker.IsExistEnableEraseInk();
            if (bEnabled == true)
                menuItem.IsEnabled = true;
        }
    }
}
