using FenvaVio.Plug;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Views
{
    public sealed class ToggleItem : UserControl, IComponentConnector
    {
        internal Border OuterBorder;
        internal Border InnerBorder;
        internal Image CheckImage;
        internal TextBlock LabelText;
        private bool contentLoaded;
        private bool selected = false;

        public bool HasBorder
        {
            get
            {
                return OuterBorder.BorderThickness.Left == 1.0;
            }
            set
            {
                if (value)
                {
                    OuterBorder.BorderThickness = new Thickness(1.0);
                }
                else
                {
                    OuterBorder.BorderThickness = new Thickness(0.0);
                }
            }
        }

        public string Label
        {
            get
            {
                return LabelText.Text;
            }

            set
            {
                LabelText.Text = value;
            }
        }

        public event EventHandler SelectionChanged;

        public ToggleItem()
        {
            InitializeComponent();
        }

        private void OuterBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetSelected(!IsSelected());
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        public void SetSelected(bool isChecked)
        {
            selected = isChecked;
            if (isChecked)
            {
                InnerBorder.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#342894"));
                OuterBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#342894"));
                InnerBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#342894"));
                CheckImage.Visibility = Visibility.Visible;
                LabelText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#342894"));
            }
            else
            {
                InnerBorder.Background = Brushes.Transparent;
                OuterBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B2B2B2"));
                InnerBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#B2B2B2"));
                LabelText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("Black"));
                CheckImage.Visibility = Visibility.Hidden;
            }
        }

        public bool IsSelected()
        {
            return selected;
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (!contentLoaded)
            {
                contentLoaded = true;
                Uri resourceLocator = new Uri("/FenvaVio;component/mxzhk/l1li1ili1l1iI.xaml", UriKind.Relative);
                Application.LoadComponent(this, resourceLocator);
            }
        }

        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    OuterBorder = (Border)target;
                    OuterBorder.MouseDown += OuterBorder_MouseDown;
                    break;
                case 2:
                    InnerBorder = (Border)target;
                    break;
                case 3:
                    CheckImage = (Image)target;
                    break;
                case 4:
                    LabelText = (TextBlock)target;
                    break;
                default:
                    contentLoaded = true;
                    break;
            }
        }
    }
}
