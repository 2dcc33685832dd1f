/*
 * Labelled badge control whose border shape, background highlight and small count bubble are set
 * through three properties. Each setter stores its value and immediately restyles the named XAML
 * elements, so there is no separate refresh step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Views
{
    /// <summary>
    ///元素 容器
    /// </summary>
    public sealed partial class CountBadge : UserControl
    {



        #region 容器的圆角
        private int arch = 0;

        /// <summary>
        /// 0 rounds the left end, 1 is square and 2 rounds the right end. 0 and 1 leave the right
        /// edge undrawn, and only 2 draws all four sides. Any other value is stored but leaves the
        /// current look unchanged.
        /// </summary>
        public int CornerStyle
        {
            get { return arch; }
            set
            {
                arch = value;
                switch (value)
                {
                    case 0:
                        BadgeBorder.CornerRadius = new CornerRadius(10, 0, 0, 10);
                        BadgeBorder.BorderThickness = new Thickness(1, 1, 0, 1);
                        break;
                    case 1:
                        BadgeBorder.CornerRadius = new CornerRadius(0);
                        BadgeBorder.BorderThickness = new Thickness(1, 1, 0, 1);
                        break;
                    case 2:
                        BadgeBorder.CornerRadius = new CornerRadius(0, 10, 10, 0);
                        BadgeBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                        break;
                    default: break;
                }
            }
        }

        

        #endregion

        #region 容器的 数字显示
        public CountBadge()
        {
            InitializeComponent();
        }

        private int badge = 0;
        
        /// <summary>
        /// Values above 99 show as 99+, e.g. 150 gives 99+ while 42 gives 42. Zero or a negative
        /// value hides the bubble but leaves its old text in place.
        /// </summary>
        public int Count
        {
            get { return badge; }
            set
            {
                badge = value;
                if (value > 0)
                {
                    if (value > 99)
                    {
                        CountText.Text = "99+";
                    }
                    else
                    {
                        CountText.Text = value.ToString();
                    }

                    CountBorder.Visibility = System.Windows.Visibility.Visible;

                }
                else
                {
                    CountBorder.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        public void SetLabelText(string word)
        {
            LabelBlock.Text = word;
        }

        public string GetLabelText()
        {
            return LabelBlock.Text;
        }

        #endregion
        #region 容器的色彩
        private bool Active = false;

        /// <summary>
        /// True paints the AppThemeLight resource found through the control's resource lookup;
        /// false paints plain white.
        /// </summary>
        public bool Highlighted
        {
            get { return Active; }
            set
            {
                Active = value;
                if (value)
                {
                    BadgeBorder.Background = this.FindResource("AppThemeLight") as SolidColorBrush;

                }
                else
                {
                    BadgeBorder.Background = Brushes.White;
                }
            }
        }
        #endregion

    }
}
