/*
 * Shows a titled tile whose look follows an integer state. ApplyState records the state and, for
 * 0, 1 or 2, sets the border brush from a resource looked up by key and sets the title colour. For
 * 1 and 2 it also shows exactly one of the two icon shapes. GetState returns the last value passed
 * in, and Title reads and writes the text block directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dashboard
{
    public sealed partial class ThemeToggleView : UserControl
    {
        public ThemeToggleView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any value other than 0, 1 or 2 is still stored, so GetState returns it, but nothing on
        /// screen changes. FindResource searches this control and its ancestors and throws if the
        /// key is found nowhere.
        /// </summary>
        public void ApplyState(int mode)
        {
            state = mode;
            bool isNormal = mode == 0;
            if (isNormal)
            {
                this.BackgroundBorder.Background = (System.Windows.Media.Brush)this.FindResource(Localizer.ut(-712834163));
                this.TitleText.Foreground = System.Windows.Media.Brushes.Black;
            }
            else
            {
                bool isPrimary = mode == 1;
                // States 1 and 2 mirror each other: each sets white text, makes its own panel
                // visible and collapses the other one, so only one icon shows after either call.
                if (isPrimary)
                {
                    this.BackgroundBorder.Background = (System.Windows.Media.Brush)this.FindResource(Localizer.ut(-712826386));
                    this.TitleText.Foreground = System.Windows.Media.Brushes.White;
                    this.SecondaryPanel.Visibility = Visibility.Collapsed;
                    this.PrimaryPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    bool isSecondary = mode == 2;
                    if (isSecondary)
                    {
                        this.BackgroundBorder.Background = (System.Windows.Media.Brush)this.FindResource(Localizer.ut(-712826593));
                        this.TitleText.Foreground = System.Windows.Media.Brushes.White;
                        this.SecondaryPanel.Visibility = Visibility.Visible;
                        this.PrimaryPanel.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        public int GetState()
        {
            int result = this.state;
            return result;
        }

        public string Title
        {
            get
            {
                string text = this.TitleText.Text;
                return text;
            }
            set
            {
                this.TitleText.Text = value;
            }
        }

        /// <summary>
        /// Starts at 0, so GetState reports 0 before ApplyState is ever called, even though no
        /// brush has been applied yet.
        /// </summary>
        private int state = 0;
    }
}
