/*
 * Fills up to three Image elements from one string. LoadImage hands the string to ImageLoader.ako
 * with ShowImages as the callback. ShowImages assigns the returned entries to FirstImage,
 * SecondImage and ThirdImage in order, and leaves any slot with no entry unchanged.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard {
    public sealed partial class ImageStrip : UserControl {
        public ImageStrip() {
            InitializeComponent();
        }

        public void LoadImage(string s) {
            ImageLoader.ako(s, new ImageLoadedCallback(ShowImages));
        }

        private void ShowImages(string[] resultArray) {
            // Invoke runs the body on the control's dispatcher thread, where Source may be set,
            // and blocks the caller until it finishes.
            Dispatcher.Invoke(new ThreadStart(delegate
            {
                if (resultArray.Length > 0)
                {
                    // Only the first entry is cleaned: curly and straight double quotes are
                    // removed and "//" becomes "/", so “a//b” turns into a/b.
                    string t1 = resultArray[0].Replace("“", string.Empty).Replace("”", string.Empty).Replace("\"", string.Empty).Replace("//", "/");
                    AvatarLoader.LoadImageSource(this, t1, FirstImage, string.Empty);
                }

                if (resultArray.Length > 1)
                {
                    AvatarLoader.LoadImageSource(this, resultArray[1], SecondImage, string.Empty);
                }

                if (resultArray.Length > 2)
                {
                    AvatarLoader.LoadImageSource(this, resultArray[2], ThirdImage, string.Empty);
                }
            }));
        }
    }
}
