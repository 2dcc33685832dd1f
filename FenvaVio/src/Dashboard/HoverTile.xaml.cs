/*
 * A clickable tile whose frame background and swatch fill show hover and a lasting highlighted
 * state. The IsHighlighted setter paints both frame and swatch from resources. The hover handlers
 * only repaint the frame, and they do nothing while the tile is highlighted, so hovering never
 * overwrites a highlight. Clicks are raised through Clicked from a mouse-up handler that is
 * attached to the frame once the control has loaded.
 */
using Newtonsoft.Json.Linq;
using FenvaVio.Plug;
using FenvaVio.Plug.Model.Community;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FenvaVio.Plug.Model;

namespace Dashboard
{
    /// <summary>
    /// HoverTile.xaml 的交互逻辑
    /// </summary>
    public sealed partial class HoverTile : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Backing flag for IsHighlighted; while it is true the hover handlers leave the frame
        /// unchanged.
        /// </summary>
        bool highlighted=false;
        public HoverTile()
        {
            this.InitializeComponent();
        }
        public string Caption
        {
            get
            {
                return string.Empty;
            }
            set
            {
                this.swatch.Text = value;
            }
        }
        /// <summary>
        /// Sets the swatch fill directly; a later change to IsHighlighted replaces it with a
        /// resource brush.
        /// </summary>
        public void SetFill(Brush PathColorbrush1)
        {
            this.swatch.Fill = PathColorbrush1;
        }

        public Brush GetFill()
        {
            Brush re= this.swatch.Fill;
            return re;
        }


        public double SwatchWidth
        {
            get
            {
                double onlinewidth= this.swatch.Width;
                return onlinewidth;
            }
            set
            {
                this.swatch.Width = value;
            }
        }
        public double SwatchHeight
        {
            get
            {
                double onlineheight = this.swatch.Height;
                return onlineheight;
            }
            set
            {
                this.swatch.Height = value;
            }
        }

        public bool IsHighlighted
        {
            get
            {
                return this.highlighted;
            }
            set
            {
                // Both branches repaint the frame and the swatch, so setting the same value again
                // still resets any fill set through SetFill.
                highlighted = value;
                if (value)
                {
                    frame.Background = this.FindResource(Localizer.ut(-712830056)) as Brush;
                    swatch.Fill = this.FindResource(Localizer.ut(-712830080)) as Brush;
                }
                else
                {
                    frame.Background = Brushes.White;
                    swatch.Fill = this.FindResource(Localizer.ut(-712830040)) as Brush;
                }
            }
        }

        public event EventHandler Clicked;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The click comes from the frame's mouse-up, so a press that starts elsewhere and is
            // released over the frame also raises Clicked.
            frame.MouseUp -= new MouseButtonEventHandler(OnFrameMouseUp);
            frame.MouseUp += new MouseButtonEventHandler(OnFrameMouseUp);
        }
        private void OnFrameMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Marked handled so the mouse-up stops here and does not bubble further to the tile's
            // parents.
            e.Handled = true;
            if (Clicked != null)
            {
                Clicked(this, e);
            }
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            // A highlighted tile keeps its highlight colours, and hovering must not replace them.
            if (highlighted)
            {
                return;
            }
            frame.Background = this.FindResource(Localizer.ut(-712829998)) as Brush;
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (highlighted)
            {
                return;
            }
            // White matches the unhighlighted background that IsHighlighted sets, so leaving the
            // tile restores its idle look.
            frame.Background = Brushes.White;
        }
    }
}
