/*
 * The roller band on the roller areas page (DictRangePage): czo(start, end) lays it over that
 * share of the height of the canvas that holds it, as the page does for its range borders.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Views
{
    public class DictRoller : Border
    {
        public DictRoller()
        {
            Background = Brushes.LightGray;
        }

        public void czo(double start, double end)
        {
            double height = Parent is Canvas canvas ? canvas.ActualHeight : 0;
            Canvas.SetTop(this, height * start);
            Height = height * end - height * start;
        }
    }
}
