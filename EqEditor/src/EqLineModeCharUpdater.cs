/*
 * Checks a button when the app proxy reports line mode 0, refreshing only for flag -1 or 1;
 * widgets that are not buttons are ignored.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace EqEditor
{
    public class EqLineModeCharUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        { 
        if (flag == -1 || flag == 1)
        {
            Button item = widget as Button;
            if (item == null) 
                return;

            int iType = EqEditorApp.Instance.AppProxy.OnLineModeButton();
            item.IsChecked = iType == 0 ? true : false;
        }
        }
    }
}
