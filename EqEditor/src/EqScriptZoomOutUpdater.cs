/*
 * Enables the script zoom-out button only while the zoom ratio is above 100, refreshing on flag -1
 * or 5; at 100 or below it is disabled.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace EqEditor
{
    public class EqScriptZoomOutUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        { 
        if (flag == 5 || flag == -1)
        {
            Button item = widget as Button;
            if (item == null) 
                return;
            item.IsEnabled = EqEditorApp.Instance.AppProxy.GetScriptEditZoomRatio() <= 100 ? false : true;
        }        
        }
    }
}
