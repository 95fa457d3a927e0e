/*
 * Shows the current keyboard layout's name in a Label. It reads the language and keyboard ids from
 * the shared EditExt instance and turns them into a localized string. The label is hidden whenever
 * no name is found, so an unsupported language or id never shows an empty caption.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

namespace Talretec.Frame.Updater
{
    internal sealed class KeyboardTypeUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label != null)
            {
                int lang = EditExt.Instance.GetHimLang();
                int id = EditExt.Instance.GetHimKeyboard();
                // The caption is set first and then tested, so the label's visibility always
                // matches the text it now shows.
                label.Caption = KeyboardToString(id, widget.Engine, lang);

                if (label.Caption != string.Empty)
                {
                    label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }
                else
                {
                    label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.None;
                }
            }
        }

        /// <summary>
        /// Maps ids only for language 1042 (ids 0 to 7) and 1033 (ids 0 and 1); every other pair
        /// falls through to an empty string. For example, lang 1033 with id 1 returns the
        /// IDS_KeybordDvorak string.
        /// </summary>
        private string KeyboardToString(int id, Engine engine, int lang)
        {
            if(lang == 1042)
            {
                switch (id)
                {
                    case 0://Dubeol_Standard
                        return engine.StringManager.GetString("IDS_KeybordDubeolStandard");
                    case 1://Dubeol_StandardKeyboard2
                        return engine.StringManager.GetString("IDS_KeybordDubeolStandard2");
                    case 2://Dubeol_NorthKorea
                        return engine.StringManager.GetString("IDS_KeybordDubeolNorthKorea");
                    case 3://Dubeol_Old
                        return engine.StringManager.GetString("IDS_KeybordDubeolOld");
                    case 4://Sebeol_390
                        return engine.StringManager.GetString("IDS_KeybordSebeol390");
                    case 5://Sebeol_Final
                        return engine.StringManager.GetString("IDS_KeybordSebeolFinal");
                    case 6://Sebeol_Old
                        return engine.StringManager.GetString("IDS_KeybordSebeolOld");
                    case 7://Sebeol_NoShift
                        return engine.StringManager.GetString("IDS_KeybordSebeolNoShift");
                    default:
                        break;
                }
            }
            else if (lang == 1033)
            {
                switch (id)
                {
                    case 0://Qwerty
                        return engine.StringManager.GetString("IDS_KeybordQwerty");
                    case 1://Dvorak
                        return engine.StringManager.GetString("IDS_KeybordDvorak");
                    default:
                        break;
                }
            }

            return string.Empty;
        }
    }
}
