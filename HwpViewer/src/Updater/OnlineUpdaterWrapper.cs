/*
 * Sets the visibility of toolbar and menu widgets through updater classes that run when a widget
 * is shown. OnlineUpdater hides its widget when either of two framework options is set. The two
 * save updaters depend on block mode in the current viewer frame: one hides document buttons while
 * block mode is on, the other shows them only then. HwpUpdaterFactory lets the base factory
 * resolve names and falls back to a plain HwpUpdater for unknown names, so Create never returns
 * null.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hwp;

namespace Hwp.Updater
{
    class OnlineUpdater : HwpUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Returns false as soon as either option is set; OnVisible uses the result to choose
        /// Collapse or Show.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            // TFO에 있어서는 사라져야 할 항목이다
            if (widget.Engine.Framework.IsOption("DisableOnlineService") ||
                widget.Engine.Framework.IsOption("TFOffice"))
            {
                return false;
            }
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // Base handling runs first, and its visibility is then overwritten by the option
            // check.
            base.OnVisible(widget);

            if(IsVisible(widget) == false)
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }
    }
    
    public class HwpUpdaterFactory : UpdaterFactory //ControlEngine엔 있는 클래스라 상속을 시키는 방식을 사용한다.
    {
        public override IUpdater Create(string updaterName)
        {
            IUpdater work = base.Create(updaterName);
            if (work == null)
            {
                work = new HwpUpdater();
            }
            return work;
        }
    }

    class SaveAsDlgUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            // Widgets that are not buttons, and buttons outside a document container, are always
            // shown; only document buttons depend on block mode.
            if (widget is Button == false)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                return;
            }

            Button button = widget as Button;
            if (button.ContainerType != Talretec.Controls.ContainerType.Document)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                return;
            }


            // Block mode is read from the current viewer frame each time the widget is shown, and
            // a document button is hidden while it is on.
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.CheckBlockMode() == true)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
        }
    }
    class SaveBlockUpdater : HwpUpdater
    {
        /// <summary>
        /// Opposite of SaveAsDlgUpdater: document buttons are shown only while block mode is on,
        /// and every other widget is always shown.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (widget is Button == false)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                return;
            }

            Button button = widget as Button;
            if (button.ContainerType != Talretec.Controls.ContainerType.Document)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                return;
            }


            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.CheckBlockMode() == true)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
        }
    }
}
