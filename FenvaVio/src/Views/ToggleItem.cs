/*
 * A clickable box with a label and a check image that switches between a selected and an
 * unselected look. A mouse-down on the outer border flips the state through SetSelected and then
 * raises SelectionChanged. Calling SetSelected directly changes the look and the stored flag
 * without raising the event. IsSelected reads the flag that SetSelected keeps, not the visuals.
 */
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
    public sealed partial class ToggleItem : UserControl
    {
        /// <summary>
        /// Only SetSelected writes this field, and IsSelected returns it.
        /// </summary>
        private bool selected = false;

        public bool HasBorder
        {
            get
            {
                // Only the left edge is checked, so a thickness set elsewhere with a left of 1
                // reads as true whatever the other edges are.
                return OuterBorder.BorderThickness.Left == 1.0;
            }
            set
            {
                // True gives a uniform 1-unit border and false removes it on all sides.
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
            // The state is flipped before the event fires, so handlers that call IsSelected see
            // the new value. The mouse event args are passed on as the EventArgs.
            SetSelected(!IsSelected());
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        public void SetSelected(bool isChecked)
        {
            selected = isChecked;
            // When selected, the inner fill, both borders and the label share one colour string
            // and the check image shows. When unselected, the fill is transparent, both borders
            // take a second colour, the label turns black and the check is hidden. New brushes are
            // created on every call.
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
    }
}
