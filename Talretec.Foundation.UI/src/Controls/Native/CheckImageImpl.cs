/*
 * A check box holding one image for the unchecked state and one for the checked state as
 * dependency properties. Both setters follow the same ownership rule. Dispose relies on that rule
 * by assigning null to each property, so the held images are disposed through the setters.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class CheckImageImpl : CheckBox
    {
        /// <summary>
        /// The ownership steps live only in the CLR wrapper; SetValue or a binding writing this
        /// property directly skips the Dispose and RefCount handling.
        /// </summary>
        public static readonly DependencyProperty UnCheckedImageProperty =
           DependencyProperty.Register("UnCheckedImage", typeof(Image), typeof(CheckImageImpl), new PropertyMetadata(null));

        public Image UnCheckedImage
        {
            get
            {
                return (Image)GetValue(UnCheckedImageProperty);
            }
            set
            {
                // Example: holding image A and assigning B calls A.Dispose, stores B and raises
                // B's RefCount by one. Assigning A while A is held changes nothing, and assigning
                // null just disposes the held image.
                if (UnCheckedImage != value)
                {
                    if (UnCheckedImage != null)
                    {
                        UnCheckedImage.Dispose();
                    }

                    SetValue(UnCheckedImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount += 1;
                    }

                }
            }
        }

        public static readonly DependencyProperty CheckedImageProperty =
           DependencyProperty.Register("CheckedImage", typeof(Image), typeof(CheckImageImpl), new PropertyMetadata(null));

        public Image CheckedImage
        {
            get
            {
                return (Image)GetValue(CheckedImageProperty);
            }
            set
            {
                if (CheckedImage != value)
                {
                    if (CheckedImage != null)
                    {
                        CheckedImage.Dispose();
                    }

                    // Assigning the image already held does nothing; otherwise the value is stored
                    // and gains one RefCount, after disposing whatever image was held.
                    SetValue(CheckedImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount += 1;
                    }
                }
            }
        }

        static CheckImageImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckImageImpl), new FrameworkPropertyMetadata(typeof(CheckImageImpl)));
        }
        #region IDisposable


        /// <summary>
        /// Guards Dispose so the images are released only on the first call.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Going through the setters rather than ClearValue is what disposes each held
                // image.
                UnCheckedImage = null;
                CheckedImage = null;
            }

            disposed = true;
        }
        #endregion IDisposable

    }
}
