/*
 * Fills a color picker's recent-colors list from the app's recent manager, looked up by the app
 * name and the picker's command name.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace EqEditor
{
    public class EqFontColorListUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
        if (widget is ColorPicker)
        {
            ColorPicker lp = (ColorPicker)widget;

            string commandName = lp.Id;
            // An empty Id falls back to the command reference's name; if both are empty,
            // RecentColors is left unchanged.
            if (commandName.Length == 0)
            {
                commandName = lp.CommandRef.Name;
            }
            if (commandName.Length != 0)
            {	
                lp.RecentColors = EqEditorApp.Instance.RecentManager.GetColors(
                    EqEditorApp.Instance.Engine.ControlEngine.PathManager.AppName, commandName);
            }
        }
        }
    }
}
