using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Collections.Generic;
using Talretec.Frame.UxXml;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Builds a Slider from its XML element, applying only the attributes that are present so the
    /// control keeps its own defaults for the rest.
    /// </summary>
    internal sealed class SliderLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public SliderLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 Slider를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // The slider is created before any attribute is read, so a malformed attribute still
            // leaves a control to return.
            Slider slider = new Slider(this.FrameEngine.ControlEngine);
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            // Caption 설정.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, cmd);
            // Min 설정.
            double? min = Loader.ConvertDouble(node.Attributes[AttributeName.Min]);
            // Max 설정.
            double? max = Loader.ConvertDouble(node.Attributes[AttributeName.Max]);
            // Cur 설정.
            double? cur = Loader.ConvertDouble(node.Attributes[AttributeName.Cur]);
            // Mid 설정.
            double? mid = Loader.ConvertDouble(node.Attributes[AttributeName.Mid]);
            // Ticks 설정.
            DoubleCollection ticks = Loader.ConvertDoubleCollection(node.Attributes[AttributeName.Ticks]);
            // Has tooltip 설정.
            bool? hasTooltip = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasTooltip]);

            // WidgetView attributes 설정.
            SetWidgetAttrs(slider, node);
            slider.CommandRef = cmd;
            SetHelpToolTip(slider, containerType);                      // Help, ToolTip 설정.
            slider.ContainerType = containerType;

            // Each value is applied only when its attribute parsed, so an absent Min or Max never
            // overwrites the slider's default with zero.
            if (caption != null) slider.Caption = caption;
            if (min != null) slider.Min = min.Value;
            if (max != null) slider.Max = max.Value;
            if (cur != null) slider.Cur = cur.Value;
            if (mid != null) slider.Mid = mid.Value;
            // An empty Ticks list is treated like a missing one and the slider keeps its own
            // ticks.
            if (ticks != null && ticks.Count > 0) slider.Ticks = ticks;
            if (hasTooltip != null) slider.HasToolTip = hasTooltip.Value;

            // Slider에 snap을 설정.
            // Snap XML / Dictionary<double,string> Snaps
            // value / Key
            // tooltip / Value
            Dictionary<double, string> snaps = new Dictionary<double, string>();

            // Each Snap child adds one entry keyed by its value, with its tooltip as the entry's
            // text; the tooltip may be null.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == ElementName.Snap)
                {
                    double? value = Loader.ConvertDouble(childNode.Attributes[AttributeName.Value]);
                    string tooltip = Loader.ConvertString(childNode.Attributes[AttributeName.Tooltip]);

                    // A Snap without a parsable value is skipped instead of failing the whole
                    // slider.
                    if (value != null)
                    {
                        // Dictionary.Add throws on a duplicate key, so two Snap children with the
                        // same value stop the load.
                        snaps.Add(value.Value, tooltip);
                    }
                }
            }
            // Snaps are assigned only when at least one was found, so a slider without Snap
            // children keeps its default snaps.
            if (0 < snaps.Count)
            {
                slider.Snaps = snaps;
            }

            return slider;
        }
    }

    /// <summary>
    /// Reads only the command and the common widget attributes; captions, help and tooltips are not
    /// applied to this control.
    /// </summary>
    internal sealed class GradationSliderLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public GradationSliderLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 GradationSlider를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            GradationSlider gradationSlider = new GradationSlider(this.FrameEngine.ControlEngine);
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));

            // WidgetView attributes 설정.
            SetWidgetAttrs(gradationSlider, node);
            gradationSlider.CommandRef = cmd;

            return gradationSlider;
        }
    }
}
