using System.Windows;

using HD = Hsl.Define.HslDef;

using Talretec.Controls.Widgets;

using HslAppModule;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 펜/형광펜 색상 업데이트 판단클래스
    /// </summary>
    internal class InkColorUpdater : HslColorPickerUpdater
    {
        /// <summary>생성자</summary>
        public InkColorUpdater()
            : base(ParameterType.HSLPET_ShowInkColor)
        {
        }
    }

    /// <summary>
    /// 펜/형광펜 버튼 UI Update
    /// </summary>
    internal class InkColorButtonUpdater : HslUpdater
    {
        /// <summary>
        /// 버튼 사용 가능 여부
        /// </summary>
        /// <returns>사용 가능 여부</returns>
        protected override bool OnIsEnabled()
        {
            // With no current frame the button is disabled.
            HslFrame frameUI = HslApp.Instance.Current;
            if (frameUI == null)
                return false;

            return frameUI.IsEnabledAction((int)HD.FrameActionID.SetShowInkColor,
                true);
        }

        protected override bool OnIsCheckLayout()
        {
            return false;
        }

    }
}
