/*
 * A progress gauge for a fraction from 0 to 1 (a learning plan's share of its day goal).
 */
using System.Windows.Controls;

namespace Views
{
    public partial class DailyProgressControl : UserControl
    {
        public DailyProgressControl()
        {
            InitializeComponent();
        }

        public double Value
        {
            set { valueBar.Value = value; }
        }
    }
}
