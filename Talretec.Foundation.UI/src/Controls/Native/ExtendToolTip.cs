/*
 * A tooltip whose content is drawn through a generated data template: a vertical stack with a bold
 * title line above a presenter for the ordinary tooltip content. The title text and its visibility
 * both bind to the Title dependency property of the nearest ExtendToolTip ancestor. A private
 * converter collapses the title line when Title is null or empty. Dispose closes the tooltip and
 * drops its placement target and content, and does so only once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 굵은 제목(Title)을 내용 위에 보이는 풍선 도움말
    /// </summary>
    public class ExtendToolTip : ToolTip, IDisposable
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ExtendToolTip),
            new PropertyMetadata(null));

        private bool disposed = false;

        public ExtendToolTip()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));

            FrameworkElementFactory title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            // FindAncestor at level 1 finds this tooltip from inside its own template, so the
            // template needs no reference to the instance.
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ExtendToolTip), 1) });
            title.SetBinding(UIElement.VisibilityProperty, new Binding("Title")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ExtendToolTip), 1),
                Converter = new TitleVisibilityConverter()
            });
            panel.AppendChild(title);

            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            // An empty Binding hands the template's data context, which is the tooltip's Content,
            // to the presenter.
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            panel.AppendChild(content);

            this.ContentTemplate = new DataTemplate { VisualTree = panel };
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public void Dispose()
        {
            // Repeated calls return at once; only this method sets the flag, and nothing clears
            // it.
            if (this.disposed)
                return;
            this.disposed = true;
            this.IsOpen = false;
            this.PlacementTarget = null;
            this.Content = null;
        }

        /// <summary>
        /// 제목이 비면 제목 줄을 접는다.
        /// </summary>
        private sealed class TitleVisibilityConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return string.IsNullOrEmpty(value as string) ? Visibility.Collapsed : Visibility.Visible;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
