/*
 * A clickable caption control with three looks chosen by Level. Level 0 is plain, level 1 is blue
 * with a pause icon, and level 2 is red with a delete icon. It also carries an integer id through
 * SetTag and GetTag. Callers subscribe through AddStateChangedHandler, and every mouse press
 * raises the subscribed handlers with the control as sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Views
{
    /// <summary>
    /// TitleButton.xaml 的交互逻辑
    /// </summary>
    public partial class ProficiencyIndicator : UserControl
    {
        /// <summary>
        /// Backing value for Level. Values other than 0, 1 or 2 are stored as they are, but the
        /// control keeps its current look.
        /// </summary>
        int _State = 0;
        /// <summary>
        /// Kept apart from FrameworkElement.Tag and reached only through SetTag and GetTag.
        /// </summary>
        int _ID;

        /// <summary>
        /// A private event, so outside code reaches it only through the Add and Remove methods. It
        /// fires on mouse presses, and setting Level does not raise it.
        /// </summary>
        event EventHandler MyClick;

        public ProficiencyIndicator()
        {
            InitializeComponent();
        }

        public string Caption
        {
            set
            {
                this.StatusText.Text = value;
            }
            get
            {
                return this.StatusText.Text;
            }
        }

        public int Level
        {
            set
            {
                _State = value;

                if (value == 0)
                {
                    // Returning to level 0 collapses the icon, so the icon source and width left
                    // from level 1 or 2 don't show.
                    this.BackgroundBorder.Background = Brushes.Transparent;
                    this.StatusIcon.Visibility = Visibility.Collapsed;
                    this.StatusText.Foreground = Brushes.Black;
                }
                else if (value == 1)
                {                    
                    this.BackgroundBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF4283DA"));
                    this.StatusIcon.Visibility = Visibility.Visible;
                    // Each time this branch runs, a new image is loaded from the assembly's
                    // resources through a pack URI.
                    this.StatusIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Fenvavio;component/Resources/暂停white.png", UriKind.RelativeOrAbsolute));
                    // The pause icon is 30 wide, while the delete icon in level 2 is 15.
                    this.StatusIcon.Width = 30;
                    this.StatusText.Foreground = Brushes.White;
                }
                else if (value == 2)
                {
                    this.BackgroundBorder.Background = (Brushes.Red);
                    this.StatusIcon.Visibility = Visibility.Visible;
                    this.StatusIcon.Source = new BitmapImage(new Uri("pack://application:,,,/Fenvavio;component/Resources/删除white.png", UriKind.RelativeOrAbsolute));
                    this.StatusIcon.Width = 15;
                    this.StatusText.Foreground = Brushes.White;
                }
            }
            get
            {                
                return _State;
            }
        }

        public void SetTag( int id)
        {
            _ID = id;
        }

        public int  GetTag()
        {
            return _ID;
        }


        public void AddStateChangedHandler( EventHandler t)
        {
            MyClick += t;
        }

        public void RemoveStateChangedHandler(EventHandler t)
        {
            MyClick -= t;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler before adding it keeps a single subscription when Loaded fires
            // more than once, for example after the control is re-added to the visual tree. That
            // way one press raises MyClick only once.
            this.MouseDown -= UserControl_MouseDown;
            this.MouseDown += UserControl_MouseDown;
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // The check is needed because no handler may be subscribed. Handlers receive the
            // original mouse arguments.
            if (MyClick != null)
            {
                MyClick(this, e);
            }

        
        }
    }
}
