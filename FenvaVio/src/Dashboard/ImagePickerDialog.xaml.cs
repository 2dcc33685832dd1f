/*
 * Shows a grid of images as a modal pick list: clicking an image stores its Source and closes the
 * dialog with DialogResult true, while a right click or the pointer leaving the window closes it
 * with false.
 */
namespace Dashboard
{
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    public sealed partial class ImagePickerDialog : BaseWindow
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ImageSource selectedImage;

        public ImagePickerDialog()
        {
            this.InitializeComponent();
        }

        public void SetSelectedImage(ImageSource image)
        {
            this.selectedImage = image;
        }

        public ImageSource GetSelectedImage()
        {
            return this.selectedImage;
        }

        private void Window_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog; on a window not shown
            // modally WPF throws InvalidOperationException.
            base.DialogResult = false;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Only Image children present at Loaded get the click handler, and any non-Image child
            // would make the cast throw.
            foreach (Image image in this.ImageGrid.Children)
            {
                image.MouseDown += new MouseButtonEventHandler(this.Image_MouseDown);
            }
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image image = sender as Image;
            this.SetSelectedImage(image.Source);
            // Any mouse button picks the image. The source is stored before DialogResult closes
            // the window, so GetSelectedImage returns it once ShowDialog returns.
            base.DialogResult = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            base.DialogResult = false;
        }
    }
}
