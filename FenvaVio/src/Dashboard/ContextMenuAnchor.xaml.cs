/*
 * Shows an image that reacts to the mouse and raises a Clicked event. The NormalImage and
 * HoverImage setters load bitmaps from URIs. Entering the control shows the hover bitmap, or dims
 * the control to half opacity when there is none, and leaving restores the normal bitmap and full
 * opacity. Clicked fires on a left-button press, and also on mouse enter when HoverEnabled is
 * true; add and remove update its single delegate field atomically.
 */
#pragma warning disable 1591,1573,0114,0108,0169
namespace Dashboard {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;
    
    
    public sealed partial class ContextMenuAnchor : System.Windows.Controls.UserControl {
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.EventHandler clicked;
        
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool hoverEnabled;

        /// <summary>
        /// Bitmap restored on mouse leave; it is null until NormalImage is set, so leaving then
        /// clears the image.
        /// </summary>
        BitmapImage normalImage = null;
        BitmapImage hoverImage = null;


        public ContextMenuAnchor() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Lock-free add: combine onto a snapshot, then CompareExchange stores the result only if
        /// the field still holds that snapshot. If another thread changed the field meanwhile, the
        /// returned value differs and the loop retries with it, so no handler is lost. Delegates
        /// are immutable, so Combine builds a new list each time.
        /// </summary>
        private void AddClicked(System.EventHandler handler) {
            System.EventHandler current = this.clicked;
            System.EventHandler previous;
            do {
                previous = current;
                System.EventHandler combined = ((System.EventHandler)(System.Delegate.Combine(previous, handler)));
                current = System.Threading.Interlocked.CompareExchange(ref this.clicked, combined, previous);
            }
            while ((object.ReferenceEquals(current, previous) != true));
        }

        /// <summary>
        /// Same retry loop for removal; Delegate.Remove drops the last occurrence of the handler,
        /// leaves the list unchanged if the handler is absent, and yields null once the last
        /// handler is gone.
        /// </summary>
        private void RemoveClicked(System.EventHandler handler) {
            System.EventHandler current = this.clicked;
            System.EventHandler previous;
            do {
                previous = current;
                System.EventHandler remaining = ((System.EventHandler)(System.Delegate.Remove(previous, handler)));
                current = System.Threading.Interlocked.CompareExchange(ref this.clicked, remaining, previous);
            }
            while ((object.ReferenceEquals(current, previous) != true));
        }
        
        public string NormalImage {
            get {
                return string.Empty;
            }
            set {
                // RelativeOrAbsolute accepts both relative and absolute paths; the bitmap is kept
                // for restoring on leave and is shown at once.
                this.normalImage = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(value, System.UriKind.RelativeOrAbsolute));
                this.ImageView.Source = this.normalImage;
            }
        }

        public string HoverImage {
            get {
                return string.Empty;
            }
            set {
                // Only stored here; it is shown on mouse enter.
                this.hoverImage = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(value, System.UriKind.RelativeOrAbsolute));
            }
        }
        
        public bool HoverEnabled {
            get {
                return this.hoverEnabled;
            }
            set {
                this.hoverEnabled = value;
            }
        }
        
        public event System.EventHandler Clicked {
            add {
                this.AddClicked(value);
            }
            remove {
                this.RemoveClicked(value);
            }
        }
        
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e) {
            base.OnMouseEnter(e);
            // Without a hover bitmap, half opacity serves as the hover cue.
            if ((this.hoverImage != null)) {
                this.ImageView.Source = this.hoverImage;
            }
            else {
                this.Opacity = 0.5;
            }
            // Hover counts as a click when HoverEnabled is set, and the mouse event args are
            // passed on as the EventArgs.
            if (((this.HoverEnabled == true) 
                        && (this.clicked != null))) {
                this.clicked(this, e);
            }
        }
        
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e) {
            base.OnMouseLeave(e);
            this.ImageView.Source = this.normalImage;
            // Resets opacity in case the enter path dimmed it.
            if ((this.Opacity != 1)) {
                this.Opacity = 1;
            }
        }
        
        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e) {
            base.OnMouseDown(e);
            // Only the left button raises Clicked; right and middle presses fall through.
            if ((e.ChangedButton == System.Windows.Input.MouseButton.Left)) {
                if ((this.clicked != null)) {
                    this.clicked(this, e);
                }
            }
        }
    }
}

#pragma warning restore 1591,1573,0114,0108,0169
