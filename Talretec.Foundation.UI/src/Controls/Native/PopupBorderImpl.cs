/*
 * The content shown inside a TourPopupImpl: a templated box with a title, a description, one
 * action button and an optional OK button. When the template is applied, both buttons are found by
 * part name and wired to click handlers. The action button runs ButtonCommand through the Engine's
 * ActorManager when it is non-empty. Either button then closes the popup if this control's Parent
 * is a TourPopupImpl. Dispose detaches the click handlers once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public sealed class PopupBorderImpl : ContentControl, IDisposable
    {
        public Engine Engine { get; set; }

        private Button partButton = null;
        private Button partOkButton = null;

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(PopupBorderImpl), new PropertyMetadata(null));

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public static readonly DependencyProperty DescProperty = DependencyProperty.Register("Desc", typeof(string), typeof(PopupBorderImpl), new PropertyMetadata(null));

        public string Desc
        {
            get
            {
                return (string)GetValue(DescProperty);
            }
            set
            {
                SetValue(DescProperty, value);
            }
        }

        public static readonly DependencyProperty ButtonCaptionProperty = DependencyProperty.Register("ButtonCaption", typeof(string), typeof(PopupBorderImpl), new PropertyMetadata(null));

        public string ButtonCaption
        {
            get
            {
                return (string)GetValue(ButtonCaptionProperty);
            }
            set
            {
                SetValue(ButtonCaptionProperty, value);
            }
        }

        /// <summary>
        /// A command name passed to ActorManager.Run with a null argument. Null or empty means the
        /// button only closes the popup.
        /// </summary>
        public string ButtonCommand { get; set; }
        static PopupBorderImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupBorderImpl), new FrameworkPropertyMetadata(typeof(PopupBorderImpl)));
        }

        /// <summary>
        /// Engine supplies the OK caption and runs ButtonCommand, so it must be non-null before a
        /// template with PART_OkButton is applied.
        /// </summary>
        public PopupBorderImpl(Engine engine)
        {
            Engine = engine;
        }

        #region IDisposable


        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The buttons are only unhooked and forgotten; they belong to the template and are not
        /// disposed here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (partButton != null)
                {
                    partButton.Click -= PartButton_Click;
                    partButton = null;
                }

                if (partOkButton != null)
                {
                    partOkButton.Click -= PartOkButton_Click;
                    partOkButton = null;
                }

            }

            disposed = true;
        }
        #endregion IDisposable
        

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply a Button named PART_Button, since it is used right after
            // lookup; PART_OkButton is optional.
            partButton = GetTemplateChild("PART_Button") as Button;
            partButton.Click += PartButton_Click;

            partOkButton = GetTemplateChild("PART_OkButton") as Button;
            if (partOkButton != null)
            {
                // The OK caption comes from the IDS_Ok string and replaces any content the
                // template gave the button.
                partOkButton.Content = Engine.StringManager.GetString("IDS_Ok", false);
                partOkButton.Click += PartOkButton_Click;
            }
        }

        private void PartButton_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(ButtonCommand))
            {
                // The command runs before the popup closes.
                Engine.ActorManager.Run(ButtonCommand, null);
            }

            // TourPopupImpl sets this control as its Child, which makes the popup its logical
            // Parent; hosted anywhere else, the click closes nothing.
            TourPopupImpl tour = Parent as TourPopupImpl;
            if (tour != null)
            {
                tour.IsOpen = false;
            }
        }

        private void PartOkButton_Click(object sender, RoutedEventArgs e)
        {
            TourPopupImpl tour = Parent as TourPopupImpl;
            if (tour != null)
            {
                tour.IsOpen = false;
            }
        }
    }
}
