/*
 * Enables the script zoom-in button while the script editor's zoom ratio is below 500, refreshing
 * on flag -1 or 5; at 500 or above it is disabled.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace EqEditor
{
    public class EqScriptZoomInUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
        if (flag == 5 || flag == -1)
        {
            Button item = widget as Button;
            if (item == null) 
                return;
            item.IsEnabled = EqEditorApp.Instance.AppProxy.GetScriptEditZoomRatio() >= 500 ? false : true;
        }        
        }
    }
}
