/*
 * A Run with two extra boolean flags, IsHilighted and IsDeepColor, both false by default and
 * stored as dependency properties so styles and triggers can react to them. The static constructor
 * sets the default style key to RunExt, so a style keyed to this type applies instead of the plain
 * Run style.
 */
using System.Windows;
using System.Windows.Documents;

namespace Talretec.Controls.Native
{
    public class RunExt : Run
    {
        public static readonly DependencyProperty IsHilightedProperty = DependencyProperty.Register("IsHilighted", typeof(bool), typeof(RunExt), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDeepColorProperty = DependencyProperty.Register("IsDeepColor", typeof(bool), typeof(RunExt), new PropertyMetadata(false));

        
        public bool IsHilighted
        {
            get { return (bool)GetValue(IsHilightedProperty); }
            set { SetValue(IsHilightedProperty, value); }
        }

        
        public bool IsDeepColor
        {
            get { return (bool)GetValue(IsDeepColorProperty); }
            set { SetValue(IsDeepColorProperty, value); }
        }

        static RunExt()
        {
            FrameworkContentElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RunExt), new FrameworkPropertyMetadata(typeof(RunExt)));
        }

        public RunExt(string text) : base(text) { }
        
        public RunExt(string text, TextPointer insertionPosition) : base(text, insertionPosition) { }
    }
}
