// Stand-in for GifImageLib (not served here): a plain control in the place of the animated GIF;
// the program only shows and hides it.
using System.Windows.Controls;

namespace GifImageLib
{
    public class GifImage : Image
    {
    }
}
