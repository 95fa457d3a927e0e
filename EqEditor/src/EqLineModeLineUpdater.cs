/*
 * Checks a button only when the line mode reported by the app proxy is 1, refreshing for flag -1
 * or 1; widgets that are not buttons are ignored.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace EqEditor
{
    public class EqLineModeLineUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        { 
            if (flag == -1 || flag == 1)
            {
                Button item = widget as Button;
                if (item == null)
                    return;

                int iType = EqEditorApp.Instance.AppProxy.OnLineModeButton();
                item.IsChecked = iType == 1 ? true : false;
            }
        }
    }
}
