namespace Talretec.Util
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Keyboard state and focus helpers.
    /// </summary>
    public static class KeyUtil
    {
        public static bool IsCtrlPressed
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Control) != 0; }
        }

        public static bool IsShiftPressed
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Shift) != 0; }
        }

        /// <summary>
        /// The element that an arrow key would move the focus to from the focused element; null for
        /// other keys or when nothing is focused.
        /// </summary>
        public static DependencyObject PredictFocus(Key key)
        {
            UIElement focused = Keyboard.FocusedElement as UIElement;
            if (focused == null)
            {
                return null;
            }

            switch (key)
            {
                case Key.Left:
                    return focused.PredictFocus(FocusNavigationDirection.Left);
                case Key.Right:
                    return focused.PredictFocus(FocusNavigationDirection.Right);
                case Key.Up:
                    return focused.PredictFocus(FocusNavigationDirection.Up);
                case Key.Down:
                    return focused.PredictFocus(FocusNavigationDirection.Down);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Raises a key down and key up of that key on the focused element.
        /// </summary>
        public static void SendKeyEvent(Key key)
        {
            UIElement target = Keyboard.FocusedElement as UIElement;
            PresentationSource source = target != null ? PresentationSource.FromVisual(target) : null;
            if (source == null)
            {
                return;
            }

            target.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.KeyDownEvent });
            target.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.KeyUpEvent });
        }
    }
}
