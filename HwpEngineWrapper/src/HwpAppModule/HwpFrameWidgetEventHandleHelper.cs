using System;
using Talretec.Controls.Widgets;

namespace HwpAppModule
{
    /// <summary>
    /// Runs the action of a frame widget (combo, spin, list, color, slider) with the value the user
    /// chose; the engine keeps the value, so the widget's updater shows it back.
    /// </summary>
    public static class HwpFrameWidgetEventHandleHelper
    {
        /// <summary>
        /// Fills a combo from the action's list items before it drops down.
        /// </summary>
        public static void OnDropDownFrameCombo(HwpFrameProxy frame, Combo combo, int actionId)
        {
            if (frame == null || combo == null)
                return;
            frame.SetActive();
            int index = HwpEngine.UISelectedIndex(actionId, 0);
            if (index >= 0 && index < combo.Count)
                combo.SelectedIndex = index;
        }

        public static bool OnComboBoxSelChange(HwpFrameProxy frame, Combo combo, int actionId)
        {
            if (frame == null || combo == null)
                return false;
            frame.SetActive();
            string text = combo.Text;
            int index = combo.SelectedIndex;
            return HwpEngine.RunWidgetAction(actionId, ui => { ui.Text = text; ui.Index = index; });
        }

        public static bool OnSpinComboSelChange(HwpFrameProxy frame, SpinCombo spinCombo, int actionId)
        {
            return OnSpinComboSelChange(frame, spinCombo, actionId, 0);
        }

        /// <summary>
        /// A spin combo's new text, or one step up (1) or down (-1) from its value.
        /// </summary>
        public static bool OnSpinComboSelChange(HwpFrameProxy frame, SpinCombo spinCombo, int actionId, int dir)
        {
            if (frame == null || spinCombo == null)
                return false;
            frame.SetActive();
            string text = spinCombo.Text;
            double value;
            if (dir != 0 && double.TryParse(text, out value))
                text = (value + Math.Sign(dir)).ToString();
            return HwpEngine.RunWidgetAction(actionId, ui => { ui.Text = text; ui.Index = spinCombo.SelectedIndex; });
        }

        public static bool OnSpinChange(HwpFrameProxy frame, Spin spin, int actionId)
        {
            return OnSpinChange(frame, spin, actionId, 0);
        }

        public static bool OnSpinChange(HwpFrameProxy frame, Spin spin, int actionId, int dir)
        {
            if (frame == null || spin == null)
                return false;
            frame.SetActive();
            double value = spin.Value + Math.Sign(dir);
            return HwpEngine.RunWidgetAction(actionId, ui => ui.Value = value);
        }

        public static bool OnListChange(HwpFrameProxy frame, int index, int actionId)
        {
            if (frame == null)
                return false;
            frame.SetActive();
            return HwpEngine.RunWidgetAction(actionId, ui => ui.Index = index);
        }

        /// <summary>
        /// A null color applies "no color".
        /// </summary>
        public static bool OnColorChange(HwpFrameProxy frame, System.Windows.Media.Color? color, int actionId)
        {
            if (frame == null)
                return false;
            frame.SetActive();
            return HwpEngine.RunWidgetAction(actionId, ui =>
            {
                ui.HasColor = color.HasValue;
                ui.Color = color.HasValue ? ((uint)color.Value.A << 24) | ((uint)color.Value.R << 16) | ((uint)color.Value.G << 8) | color.Value.B : 0;
            });
        }

        public static bool OnTranparencyChange(HwpFrameProxy frame, int value, int actionId)
        {
            if (frame == null)
                return false;
            frame.SetActive();
            return HwpEngine.RunWidgetAction(actionId, ui => ui.Value = value);
        }
    }
}
