/*
 * The day's progress as a bar: Value is the share done, from 0 to 1.
 */
using System.Windows.Controls;

namespace Views
{
    public class DailyProgressControl : UserControl
    {
        private readonly ProgressBar bar = new ProgressBar { Maximum = 1.0, Height = 8.0 };

        public DailyProgressControl()
        {
            Content = bar;
        }

        public double Value
        {
            set { bar.Value = value; }
        }
    }
}
