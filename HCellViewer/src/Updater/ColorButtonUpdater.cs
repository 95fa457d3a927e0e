/*
 * Two abstract updaters copy an application color property onto a ColorButton widget. Both stop
 * quietly when the widget, the current frame or its UI helper is missing, or when the widget is
 * not a ColorButton. HclColorButtonUpdater reads a uint property by numeric id and converts it to
 * a color. ColorButtonUpdater first consults OnIsEnabled, then reads a parameter set by key and
 * converts that.
 */
namespace Hcl.Updater
{
    using Hclap = Hcl.Define;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Office.Util;
    using BriraTor;

    /// <summary>
    /// 부분 문자열의 색상을 담당하는 ColorButton의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal abstract class HclColorButtonUpdater : HclUpdater
    {
        /// <summary>
        /// Property id passed to AppProperty.GetProperty on every update; fixed at construction.
        /// </summary>
        private uint propertyId;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="propertyId"></param> 
        public HclColorButtonUpdater(uint propertyId)
        {
            this.propertyId = propertyId;
        }

        /// <summary>
        /// 상태를 변경한다.(abstract)
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            ColorButton btn = null;
            if (widget is ColorButton)
            {
                btn = widget as ColorButton;
            }
            if (btn == null)
                return;

            // Starts at 0, so 0 is the value converted if GetProperty leaves it untouched.
            uint propertyValue = 0;
            HclApp.Instance.AppProperty.GetProperty(propertyId, ref propertyValue);
            var colorInfo = new ColorInfo(Hclap.HclUtil.IntToColor(propertyValue));
            btn.ColorInfo = colorInfo;
        }
    }

    /// <summary>
    /// 색상 버튼의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal abstract class ColorButtonUpdater : HclUpdater
    {
        /// <summary>
        /// Key of the global color parameter set that is read on every update.
        /// </summary>
        private HclAppProperty.Key globalColorKey;

        public ColorButtonUpdater(HclAppProperty.Key globalColorKey)
        {
            this.globalColorKey = globalColorKey;
        }

        /// <summary>
        /// 상태를 변경한다.(abstract)
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            ColorButton btn = null;
            if (widget is ColorButton)
            {
                btn = widget as ColorButton;
            }
            if (btn == null)
                return;

            // When disabled, the widget is switched off and its color is left as it was; this
            // method never sets IsEnabled back to true.
            if (!OnIsEnabled())
            {
                widget.IsEnabled = false;
                return;
            }

            // The property is cast with as, so a value of another type reaches ToColorInfo as
            // null.
            var param = HclApp.Instance.AppProperty.GetProperty(globalColorKey) as TalretecParameterSet;
            var colorInfo = ParameterSetUtil.ToColorInfo(param);
            btn.ColorInfo = colorInfo;
        }
    }
}
