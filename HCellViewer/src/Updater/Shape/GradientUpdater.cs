/*
 * Sets the checked state of gradient-type buttons and the enabled state of gradation list buttons
 * from the gradient style of the current selection. GradientStyleUpdater holds a type and an IsPen
 * flag, which only the leaf constructors set. GetStyle turns that pair into a style number through
 * the current frame's UIHelper, and yields -1 when there is no frame or helper. Type updaters
 * compare that number with the number mapped from a button's id, while list-button updaters enable
 * themselves only for styles 0 through 2.
 */
using Talretec.Controls.Views;
using Talretec.Office.UI;
using HclAppModule;
using Hcl.Updater;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using BriraTor;
using HclEngineWrapper;
using Talretec.Office.Util;

namespace Hcl.Updater.Shape
{
	class GradientStyleUpdater : HclUpdater
	{
        /// <summary>
        /// Chooses which UIHelper query GetStyle makes; it keeps its default value unless a
        /// subclass constructor assigns it.
        /// </summary>
        protected ParameterType type { get; set; }
        protected bool IsPen = false;
        protected int GetStyle()
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            var helper = frame.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            // Starting at -1 means the MarkerLine and SeriesOutline cases, and any type without a
            // case, return -1, just like a missing frame or helper. IsPen is passed unchanged to
            // whichever query the case selects.
            int style = -1;
            switch(type)
            {
                case ParameterType.FillProperty:
                case ParameterType.OutlineProperty:
                    style = helper.GetGradientStyle(IsPen);
                    break;
                case ParameterType.TextProperty:
                case ParameterType.TextOutlineProperty:
                    style = helper.GetTextGradientStyle(IsPen);
                    break;
                case ParameterType.MarkerFill:
                case ParameterType.MarkerOutline:
                    style = helper.GetChartMarkerGradientStyle(IsPen);
                    break;
                case ParameterType.MarkerLine:
                    break;
                case ParameterType.SeriesOutline:
                    break;
            }

            return style;
        }
	}

	class GradientTypeUpdater : GradientStyleUpdater
	{
        protected override void OnUpdate(Widget widget, int flag)
        {
            var button = widget as Button;
            if (button == null)
                return;

            int style = GetStyle();
            // A button is checked only when its id maps to the number GetStyle reports. For
            // example, with a style of 1 the IDC_Gradient_Radar button is checked and the other
            // three are cleared.
            button.IsChecked = (GetButtonStyle(button.Id) == style) ? true : false;
        }

        /// <summary>
        /// Maps the four gradient button ids to 0 through 3 in the order listed; any other id, null
        /// included, maps to -1.
        /// </summary>
        protected int GetButtonStyle(string id)
        {
            int style = -1;
            switch(id)
            {
                case "IDC_Gradient_Linear":
                    style = 0;
                    break;
                case "IDC_Gradient_Radar":
                    style = 1;
                    break;
                case "IDC_Gradient_Square":
                    style = 2;
                    break;
                case "IDC_Gradient_Path":
                    style = 3;
                    break;
            }
            return style;
        }
	}

	/// <summary>
	/// This and every other leaf class in the file only fixes the type and IsPen pair. The outline,
	/// text-outline and marker-outline variants set IsPen true, and the fill-side ones set it
	/// false.
	/// </summary>
	class FillGradientTypeUpdater : GradientTypeUpdater
	{
        public FillGradientTypeUpdater()
        {
            IsPen = false;
            type = ParameterType.FillProperty;
        }
	}

    class OutlineGradientTypeUpdater : GradientTypeUpdater
    {
        public OutlineGradientTypeUpdater()
        {
            IsPen = true;
            type = ParameterType.OutlineProperty;
        }
    }

    class TextGradientTypeUpdater : GradientTypeUpdater
    {
        public TextGradientTypeUpdater()
        {
            IsPen = false;
            type = ParameterType.TextProperty;
        }
    }

    class TextOutlineGradientTypeUpdater : GradientTypeUpdater
    {
        public TextOutlineGradientTypeUpdater()
        {
            IsPen = true;
            type = ParameterType.TextOutlineProperty;
        }
    }

    class MarkerFillGradientTypeUpdater : GradientTypeUpdater
    {
        public MarkerFillGradientTypeUpdater()
        {
            IsPen = false;
            type = ParameterType.MarkerFill;
        }
    }

    class MarkerOutlineGradientTypeUpdater : GradientTypeUpdater
    {
        public MarkerOutlineGradientTypeUpdater()
        {
            IsPen = true;
            type = ParameterType.MarkerOutline;
        }
    }    

    class GradationListButtonUpdater : GradientStyleUpdater
    {
        protected override bool OnIsEnabled()
        {
            var style = GetStyle();            
            // Enabled for styles 0, 1 and 2. A style of 3, which is the number IDC_Gradient_Path
            // maps to, disables the button, and so does -1 when the style can't be read.
            if (0 <= style && 2 >= style)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Reads the same fill-side type and IsPen pair as FillGradientTypeUpdater.
    /// </summary>
    class GradationDirectionListButtonUpdater : GradationListButtonUpdater
    {
        public GradationDirectionListButtonUpdater()
        {
            IsPen = false;
            type = ParameterType.FillProperty;
        }
    }

    class OutlineGradationListButtonUpdater : GradationListButtonUpdater
    {
        public OutlineGradationListButtonUpdater()
        {
            IsPen = true;
            type = ParameterType.OutlineProperty;
        }
    }

    class TextGradationListButtonUpdater : GradationListButtonUpdater
    {
        public TextGradationListButtonUpdater()
        {
            IsPen = false;
            type = ParameterType.TextProperty;
        }
    }

    class TextOutlineGradationListButtonUpdater : GradationListButtonUpdater
    {
        public TextOutlineGradationListButtonUpdater()
        {
            IsPen = true;
            type = ParameterType.TextOutlineProperty;
        }
    }

    /// <summary>
    /// Uses the MarkerFill type, so its enabled state follows GetChartMarkerGradientStyle(false).
    /// </summary>
    class MarkerGradationListButtonUpdater : GradationListButtonUpdater
    {
        public MarkerGradationListButtonUpdater()
        {
            IsPen = false;
            type = ParameterType.MarkerFill;
        }
    }

    class MarkerOutlineGradationListButtonUpdater : GradationListButtonUpdater
    {
        public MarkerOutlineGradationListButtonUpdater()
        {
            IsPen = true;
            type = ParameterType.MarkerOutline;
        }
    }
}
