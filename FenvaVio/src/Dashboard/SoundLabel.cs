/*
 * The picture element of a card or summary layout: shows the picture at a file path or web
 * address, and gives that path back.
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

        /// <summary>The path or address last given to SetSource; empty before.</summary>
        public string GetSource()
        {
            BitmapImage image = Source as BitmapImage;
            return image == null ? string.Empty : image.UriSource.OriginalString;
        }

        public void SetSound(string path) { SetSource(path); }

        public void ApplyValue(string path) { SetSource(path); }
    }
}
