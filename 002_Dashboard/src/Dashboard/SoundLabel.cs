/*
 * The picture element of a card or summary layout: shows the picture at a file path or web
 * address.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dashboard
{
    public sealed class SoundLabel : Image
    {
        public SoundLabel()
        {
            Stretch = System.Windows.Media.Stretch.Uniform;
        }

        public void SetSource(string path)
        {
            Source = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }

        public void SetSound(string path) { SetSource(path); }

        public void ApplyValue(string path) { SetSource(path); }
    }
}
