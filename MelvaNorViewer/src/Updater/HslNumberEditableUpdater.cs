/*
 * Shows a numeric value on number-editable widgets. OnGetValue returns a pair whose Key says
 * whether a value exists and whose Value holds the number.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Collections.Generic;

namespace Hsl.Updater
{
    internal class HslNumberEditableUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecNumberEditable))
            {
                return;
            }

            var numberEditable = widget as ITalretecNumberEditable;

            var result = OnGetValue();
            // When Key is false, Value is not assigned and the widget is put into its don't-care
            // state instead.
            if (result.Key)
            {
                numberEditable.Value = result.Value;
                return;
            }

            numberEditable.IsDontCare = true;
        }

        /// <summary>
        /// By default asks the UI helper for ActionId's value. No frame or no helper yields (false,
        /// 0), which displays as don't-care.
        /// </summary>
        protected virtual KeyValuePair<bool, float> OnGetValue()
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return new KeyValuePair<bool, float>(false, 0f);
            }

            var uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return new KeyValuePair<bool, float>(false, 0f);
            }

            return uiHelper.GetValue(ActionId);
        }
    }
}
