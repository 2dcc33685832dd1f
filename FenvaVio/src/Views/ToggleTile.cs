/*
 * A clickable tile with a label, an icon and a selected state. Selection shows highlightRectangle
 * and fills the background with hoverBrush; while the tile is not selected, hovering applies the
 * same background temporarily. Left-button presses invoke a delegate whose subscribers are added
 * and removed through AddClick and RemoveClick, each using a compare-and-swap loop on the click
 * field.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace Views
{
    public sealed partial class ToggleTile : UserControl
    {
        /// <summary>
        /// Read by the hover handlers so that leaving the tile does not clear a selected tile's
        /// background.
        /// </summary>
        private bool isSelected = false;
        public Brush hoverBrush = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.EventHandler click = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string key;

        public ToggleTile()
        {
            // Looked up before InitializeComponent; FindResource throws if no resource with this
            // key can be reached.
            hoverBrush = (Brush)FindResource(StringTable.ut(-712827678));
            InitializeComponent();
        }

        public void SetSelected(bool selected)
        {
            bool value = selected;
            if (value)
            {
                highlightRectangle.Opacity = 1.0;
                Background = hoverBrush;
            }
            else
            {
                highlightRectangle.Opacity = 0.0;
                Background = Brushes.Transparent;
            }
            isSelected = selected;
        }

        public bool GetSelected()
        {
            bool result = isSelected;
            return result;
        }

        /// <summary>
        /// Builds the combined delegate from the value just read and stores it only if click still
        /// holds that value; if another thread changed it in the meantime, CompareExchange returns
        /// the newer value and the loop retries, so neither subscription is lost.
        /// </summary>
        private void SubscribeClick(System.EventHandler handler)
        {
            System.EventHandler current = click;
            System.EventHandler expected;
            do
            {
                expected = current;
                System.EventHandler combined = (System.EventHandler)Delegate.Combine(expected, handler);
                current = Interlocked.CompareExchange(ref click, combined, expected);
            }
            while (current != expected);
        }

        /// <summary>
        /// Same retry loop as SubscribeClick; Delegate.Remove drops the last matching occurrence of
        /// handler, and removing an absent handler leaves the list unchanged.
        /// </summary>
        private void UnsubscribeClick(System.EventHandler handler)
        {
            System.EventHandler current = click;
            System.EventHandler expected;
            do
            {
                expected = current;
                System.EventHandler remaining = (System.EventHandler)Delegate.Remove(expected, handler);
                current = Interlocked.CompareExchange(ref click, remaining, expected);
            }
            while (current != expected);
        }

        public void AddClick(System.EventHandler handler)
        {
            SubscribeClick(handler);
        }

        public void RemoveClick(System.EventHandler handler)
        {
            UnsubscribeClick(handler);
        }

        public string Label
        {
            get
            {
                return this.labelText.Text;
            }
            set
            {
                this.labelText.Text = value;
            }
        }

        public string Icon
        {
            get
            {
                // The getter returns an empty string whatever image was set; only the setter has
                // an effect, loading the image from a relative URI.
                return string.Empty;
            }
            set
            {
                iconImage.Source = new BitmapImage(new System.Uri(value, UriKind.Relative));
            }
        }

        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        private   void OnLoaded(object sender, RoutedEventArgs args)
        {
            // Detaching before attaching keeps each handler wired only once even when Loaded fires
            // again, as it can when the tile is re-added to the tree; removing a handler that is
            // not attached does nothing.
            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;
            MouseDown -= new MouseButtonEventHandler(OnMouseDown);
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
            MouseDown += new MouseButtonEventHandler(OnMouseDown);
        }

        private   void OnMouseDown(object sender, MouseButtonEventArgs args)
        {
            // Only the left button invokes click, and the mouse args are passed on as the
            // EventArgs.
            bool isLeft = args.ChangedButton == MouseButton.Left;
            if (isLeft)
            {
                bool hasHandlers = click != null;
                if (hasHandlers)
                {
                    click(this, args);
                }
            }
        }

        private   void OnMouseLeave(object sender, MouseEventArgs args)
        {
            // A selected tile keeps hoverBrush after the pointer leaves; only unselected tiles go
            // back to transparent.
            bool notSelected = !GetSelected();
            if (notSelected)
            {
                Background = Brushes.Transparent;
            }
        }

        private   void OnMouseEnter(object sender, MouseEventArgs args)
        {
            bool notSelected = !GetSelected();
            if (notSelected)
            {
                Background = hoverBrush;
            }
        }
    }
}
